/*
 * Tests of client view rules: IAP list paging, small-game cost and chest layout and rollback, the
 * cloud's show/hide queue, path walking order and facing, weather kept per day, collect-effect
 * badges, and the GDS load callback. Each test builds its objects on the engine stubs, registers
 * the proxies it needs with Reg, and advances time with EngineHost.Frame or Run before asserting
 * on visible state. The constructor clears shared singletons and Dispose resets EngineHost and
 * VersionSystem, so scene objects, queued callbacks and version data do not leak from one test
 * into the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GKClient;
using GKServer;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;
using static Game.Tests.TestKit;
using IT = IAPTypeConstants;
using MT = PathMoving3D.PathMoveType;

namespace Game.Tests
{
	public class ViewRuleTests : IDisposable
	{
		/// <summary>
		/// GKNet.CloseAll leaves the tests with no connection, which the chest rollback test relies
		/// on to get a refused open.
		/// </summary>
		public ViewRuleTests()
		{
			Clean();
			GKNet.Instance.CloseAll();
			NetIndicatorManager.Instance.Clear();
		}

		public void Dispose()
		{
			EngineHost.Reset();
			VersionSystem.Instance.Clear();
		}

		/// <summary>
		/// Id, iap_id and the name "p&lt;id&gt;" match, so a page title can be checked against the
		/// pack id.
		/// </summary>
		static IapVO Pack(int id, IT type)
		{
			return new IapVO { Id = id, Name = "p" + id, IapGDS = new IapGDS { iap_id = id, iap_type = (int)type } };
		}

		// As IAPViewMediator opens the list.
		static string[] Open(IAPView v, IAPViewTypeConstants type)
		{
			// Returns one string per page in ItemIndex order, each the comma-joined Ids of that
			// page's packs, e.g. {"1","2","3,4"}.
			v.clearData();
			v.initData(type);
			return v.listView.gameObject.GetComponentsInChildren<IAPItem>().OrderBy(i => i.ItemIndex)
				.Select(i => string.Join(",", ((IAPItemData)i.Data).voList.Select(p => p.Id))).ToArray();
		}

		/// <summary>
		/// Only the focused page's point has its "off" child hidden; the other points show it.
		/// </summary>
		static void AtPage(IAPView v, int page, string title)
		{
			Assert.Equal(page, v.listView.FocusedItemIndex);
			Assert.Equal(title, v.lblTitle.text);
			Assert.False(v.pagePointsParent.Find(page + "/off").gameObject.activeSelf);
		}

		[Fact]
		// Pages of 1 special, 2 advance or 6 other packs, a point each 38 apart; QUEUE opens on its page; clicks wait for
		// a move to settle; reopening rebuilds.
		public void IapViewPaging()
		{
			PaymentProxy pay = new PaymentProxy();
			Reg(pay);
			int q = (int)IAPIDConstants.QUEUE;
			pay.iapList.AddRange(new[] { Pack(1, IT.SPECIAL), Pack(2, IT.SPECIAL),
				Pack(3, IT.ADVANCE), Pack(4, IT.ADVANCE), Pack(q, IT.ADVANCE) });
			for (int i = 10; i < 17; i++)
				pay.iapList.Add(Pack(i, IT.NORMAL));
			GKPlatform.Instance.RegisterPlatform();
			GKWindow window = new GameObject("iapview_dialog").AddComponent<GKWindow>();
			IAPView view = (IAPView)GKFrame.CreateContent("iapview", window.transform, window);
			EngineHost.Frame();

			view.SetJumpPage(q);
			// Specials 1 and 2 get a page each, advance packs 3 and 4 share one, q is left alone,
			// and the seven normal packs split 6 + 1, giving six pages with q's page at index 3.
			Assert.Equal(new[] { "1", "2", "3,4", q.ToString(), "10,11,12,13,14,15", "16" }, Open(view, IAPViewTypeConstants.ANY));
			Assert.Equal(6, view.pagePointsParent.childCount);
			for (int i = 0; i < 6; i++)
				Assert.Equal((i - 2.5f) * 38, view.pagePointsParent.Find(i.ToString()).localPosition.x, 3);
			AtPage(view, 3, "p" + q);
			Assert.True(view.pagePointsParent.Find("0/off").gameObject.activeSelf);

			view.OnClickRightArrow();
			Run(0.3f);
			view.OnClickRightArrow();
			Run(1f);
			// Ends on page 4, not 5: the second click, made 0.3 s into the first move, has no
			// effect.
			AtPage(view, 4, "p10");
			Assert.True(view.pagePointsParent.Find("3/off").gameObject.activeSelf);

			// GIFT drops the normal packs, leaving four pages, and the jump page still lands on
			// q's page.
			Assert.Equal(new[] { "1", "2", "3,4", q.ToString() }, Open(view, IAPViewTypeConstants.GIFT));
			Assert.Equal(4, view.pagePointsParent.childCount);
			AtPage(view, 3, "p" + q);
		}

		// Pairs of slot_id, item_id.
		static ApiCaveMonsterVO Cave(int mode, int freeLeft, int canClaim, params int[] slotItems)
		{
			// mode 0 is normal and 1 advanced; freeLeft 0 makes the game free.
			ApiCaveMonsterVO vo = new ApiCaveMonsterVO { mon_type_id = 1, mon_hp = 250, attack_mode = mode, swords = 100,
				free_left_seconds = freeLeft, can_claim = canClaim, rewards = new List<Dictionary<string, int>>() };
			// i steps by 2, so "no" is 0, 2, 4, …, and an odd trailing value is ignored by the i +
			// 1 < Length bound.
			for (int i = 0; i + 1 < slotItems.Length; i += 2)
				vo.rewards.Add(new Dictionary<string, int> { { "no", i }, { "slot_id", slotItems[i] }, { "item_id", slotItems[i + 1] }, { "item_num", 2 } });
			return vo;
		}

		// As a server reply does.
		static void Refresh(ApiCaveMonsterVO vo)
		{
			SmallGameProxy.Instance.SeedMonsterInfo(vo);
			Facade.Instance.SendNotification(new DefaultNotication("update_cave_monster_info"));
		}

		static SmallGame OpenSmallGame(ApiCaveMonsterVO vo)
		{
			GDSManager gds = new GDSManager();
			// Monster type 1 costs CONSUME 5, which is the base the cost assertions scale from.
			gds.monsterGameGDS = new List<MonsterGameGDS> { new MonsterGameGDS { ID = 1, HP = 1000, CONSUME = 5 } };
			gds.itemGDS = new Dictionary<int, ItemGDS>();
			Reg(gds, new SmallGameProxy(), new MonsterProxy(), new NetProxy(), new ItemProxy(), new GKFrameManager());
			SmallGame sg = (SmallGame)GKFrame.CreateContent("small_game_content", null, null);
			SmallGameProxy.Instance.SeedMonsterInfo(vo);
			sg.Open(null);
			EngineHost.Frame();
			return sg;
		}

		static void Shows(SmallGameChest[] chests, int[] items, bool[] collected)
		{
			Assert.Equal(items, chests.Select(c => c.itemID));
			Assert.Equal(collected, chests.Select(c => c.collected.activeSelf));
			// An item id of 0 is how an unshown reward appears, so exactly those chests must show
			// closed.
			Assert.Equal(items.Select(i => i == 0), chests.Select(c => c.closed.activeSelf));
		}

		[Fact]
		// Cost: CONSUME, 10x in advanced mode, 0 if free. Opened rewards sit in chest slot_id-1, unopened ones fill the
		// free chests in order (normal: skips only the opened one), shown if claimable, else closed.
		public void SmallGameCostAndChests()
		{
			SmallGame sg = OpenSmallGame(Cave(0, 100, 0));
			Assert.Equal("5", sg.lblCostVale.text);
			Refresh(Cave(1, 100, 0));
			Assert.Equal("50", sg.lblCostVale.text);
			Refresh(Cave(1, 0, 0));
			Assert.Equal("0", sg.lblCostVale.text);

			// 101 is opened with slot_id 2, so it sits in chest 1; 102 and 103 fill the free
			// chests 0 and 2, giving {102, 101, 103} with only chest 1 collected.
			Refresh(Cave(0, 100, 1, 2, 101, 0, 102, 0, 103));
			Shows(sg.normalSmallGameChests, new[] { 102, 101, 103 }, new[] { false, true, false });
			Assert.True(sg.goNormalRewards.activeSelf);
			Assert.False(sg.contentGroup.activeSelf);
			Assert.True(sg.lblNormalAccept.transform.parent.gameObject.activeSelf);

			// 201 (slot 3) goes to chest 2 and 202 (slot 1) to chest 0; 203, 204 and -1 fill
			// chests 1, 3 and 4 in order.
			Refresh(Cave(1, 100, 1, 3, 201, 1, 202, 0, 203, 0, 204, 0, -1));
			Shows(sg.advanceSmallGameChests, new[] { 202, 203, 201, 204, -1 }, new[] { true, false, true, false, false });
			Assert.False(sg.goNormalRewards.activeSelf);
			// Same rewards with can_claim 0: the opened ones stay, and the unopened ones read 0
			// and show closed.
			Refresh(Cave(1, 100, 0, 3, 201, 1, 202, 0, 203, 0, 204, 0, -1));
			Shows(sg.advanceSmallGameChests, new[] { 202, 0, 201, 0, 0 }, new[] { true, false, true, false, false });
			Assert.False(sg.lblAdvanceAccept.transform.parent.gameObject.activeSelf);
		}

		[Fact]
		// A refused (not connected) chest open rolls back slot_id and can_claim (advanced: only for the -1 reward), the
		// chest closes and takes clicks again; the refusal is shown.
		public void SmallGameChestRollback()
		{
			Catch alerts = Listen(ShowFrameNotication.NAME);
			SmallGame sg = OpenSmallGame(Cave(0, 100, 0, 0, 101, 0, 102, 0, 103));
			ApiCaveMonsterVO api = SmallGameProxy.Instance.CaveInfo.api;
			// Clicking chest 2 with no connection must leave every slot_id at 0, can_claim at 0
			// and the chest clickable, and raise one alert.
			sg.normalSmallGameChests[2].OnClick();
			Assert.Equal(new[] { 0, 0, 0 }, api.rewards.Select(r => r["slot_id"]));
			Assert.Equal(0, api.can_claim);
			Assert.True(sg.normalSmallGameChests[2].button.isEnabled);
			Assert.True(sg.normalSmallGameChests[2].closed.activeSelf);
			Assert.IsType<AlertInfo>(((ShowFrameNotication)Assert.Single(alerts.got)).data);

			Refresh(Cave(1, 100, 0, 1, 201, 0, -1, 0, 203));
			api = SmallGameProxy.Instance.CaveInfo.api;
			sg.advanceSmallGameChests[3].OnClick();
			// Only the -1 reward, which the click had taken, gets its slot_id back to 0; 201 keeps
			// slot 1.
			Assert.Equal(new[] { 1, 0, 0 }, api.rewards.Select(r => r["slot_id"]));
			Assert.Equal(0, api.can_claim);
			Assert.Equal(2, alerts.got.Count);
		}

		[Fact]
		// Hide before Show: nothing; a 2nd pending Show: ignored; a Show during a Hide waits; a Hide during a Show drops
		// its callback and plays after it.
		public void CloudQueuesShowAndHide()
		{
			global::Program.BuildMain();
			Cloud cloud = MainGame.Instance.cloud;
			Transform piece = cloud.rightBottomTween.transform;
			Vector3 start = piece.localPosition;
			List<string> calls = new List<string>();
			cloud.Hide();
			Run(1f);
			Assert.Equal(start, piece.localPosition);
			// Two Shows in a row: only the first callback runs, and the piece ends at zero, the
			// covering position.
			cloud.Show(() => calls.Add("a"));
			cloud.Show(() => calls.Add("b"));
			Run(1f);
			Assert.Equal(new[] { "a" }, calls);
			Assert.Equal(Vector3.zero, piece.localPosition);
			cloud.Hide();
			Run(0.3f);
			// This Show comes 0.3 s into a Hide, so "c" is still missing after 0.5 s and arrives
			// only after the Hide plays out.
			cloud.Show(() => calls.Add("c"));
			Run(0.5f);
			Assert.Equal(new[] { "a" }, calls);
			Run(1f);
			Assert.Equal(new[] { "a", "c" }, calls);
			cloud.Hide();
			Run(1f);
			cloud.Show(() => calls.Add("d"));
			Run(0.3f);
			// Hiding 0.3 s into Show "d" drops "d" for good, and the cloud still ends back at its
			// start position.
			cloud.Hide();
			Run(2f);
			Assert.Equal(new[] { "a", "c" }, calls);
			Assert.Equal(start, piece.localPosition);
		}

		// A segment per 0.033 s tick; the first n labels seen.
		static List<string> Walk<T>(MT type, int hide, int n, Func<T, string> label, params Vector3[] nodes) where T : PathMoving3D
		{
			GameObject path = new GameObject("path");
			for (int i = 0; i < nodes.Length; i++)
				Kid(path, i == hide ? "n_hide" : "n").transform.position = nodes[i];
			T w = Asleep<T>();
			w.moveType = type;
			w.path = path;
			w.moveObject = Obj("walker", typeof(Animator), typeof(SpriteRenderer)).transform;
			w.speed = 200;
			PathMoving2D w2 = w as PathMoving2D;
			if (w2 != null) {
				w2.animator = w.moveObject.GetComponent<Animator>();
				w2.Init();
			} else
				w.Init();
			// The walker is activated only after the path, move object, speed and Init are set.
			w.gameObject.SetActive(true);
			List<string> seen = new List<string> { label(w) };
			// 80 ticks of 0.033 s is about 2.6 s; a label is recorded only when it differs from
			// the last, so repeats collapse.
			for (int i = 0; i < 80; i++) {
				EngineHost.Frame(0.033f);
				if (label(w) != seen[seen.Count - 1])
					seen.Add(label(w));
			}
			return seen.Take(n).ToList();
		}

		[Fact]
		// Loop jumps from last to first node; ping-pong turns without repeating ends; hidden heading to *hide. 2D: the
		// heading's quadrant picks the flip, no rotation.
		public void PathWalkOrderAndFacing()
		{
			Vector3[] nodes = { Vector3.zero, new Vector3(0, 0, 4), new Vector3(4, 0, 4) };
			// The label is the index of the node the walker stands on (-1 between nodes), plus "h"
			// while it is hidden; at speed 200 a tick covers 6.6, more than each 4-unit segment,
			// matching one segment per tick.
			Func<PathMoving3D, string> at = w => Array.FindIndex(nodes, p => (p - w.moveObject.position).magnitude < 1e-3f) + (w.moveObject.gameObject.activeSelf ? "" : "h");
			Assert.Equal(new[] { "0", "1h", "0", "1h", "0" }, Walk(MT.LOOP, 2, 5, at, nodes));
			Assert.Equal(new[] { "0", "1h", "2", "1", "0", "1h", "2" }, Walk(MT.PINGPANG, 2, 7, at, nodes));
			// In 2D the label is "f" for flipX, with "r" added for any rotation, so this list
			// proves the flip toggles and no rotation ever appears.
			Assert.Equal(new[] { "-", "f", "-", "f", "-" }, Walk<PathMoving2D>(MT.LOOP, -1, 5,
				w => (w.moveObject.GetComponent<SpriteRenderer>().flipX ? "f" : "-") + (w.moveObject.rotation == Quaternion.identity ? "" : "r"),
				Vector3.zero, new Vector3(1, 0, 1), new Vector3(2, 0, 0), new Vector3(1, 0, -1), Vector3.zero));
		}

		[Fact]
		// A day's first weather is stored and shown all that day: 0 snow, else none.
		public void SkyWeatherKeptPerDay()
		{
			const string key = "GKGame_Weather_Day";
			int day = DateTime.Now.Day;
			SkyLayer sky = NewSky();
			sky.gameObject.SetActive(true);
			// day + 40 is above any day of the month, so the stored day never equals today at the
			// start.
			PlayerPrefs.SetInt(key, day + 40);
			// -1 stores nothing and lets the sky pick 0 or 1 itself; 5 and 0 are stored first and
			// must then be kept and shown as is.
			foreach (int stored in new[] { -1, 5, 0 }) {
				if (stored >= 0)
					PlayerPrefs.SetInt(key + day, stored);
				sky.playParticles();
				Run(1.5f);
				int w = PlayerPrefs.GetInt(key + day, -1);
				Assert.Equal(day, PlayerPrefs.GetInt(key));
				Assert.True(stored < 0 ? w == 0 || w == 1 : w == stored);
				Assert.Equal(w == 0, sky.snow.gameObject.activeSelf);
				Assert.False(sky.rain.gameObject.activeSelf || sky.tree.gameObject.activeSelf);
			}
		}

		static bool On(Transform t, string child)
		{
			// Throws if the child is missing, so the test also requires those children to exist.
			return t.Find(child).gameObject.activeSelf;
		}

		[Fact]
		// Item flights badge "x<n>" unless n is -1; resource flights "+<n>" 42 below on a red sliced 16-wider backing,
		// item frames hidden.
		public void CollectEffectCountBadge()
		{
			LevelUpCollectEffect fx = new GameObject("fx").AddComponent<LevelUpCollectEffect>();
			Utils.collectionItems(Vector3.zero, Vector3.one, null, 0, 7f);
			Utils.collectionItems(Vector3.zero, Vector3.one, null, -1, 7f);
			fx.collectionResItems(Vector3.zero, Vector3.one, "gold", 25);
			// made[0] and made[1] come from the two Utils calls with counts 0 and -1, made[2] from
			// the gold flight.
			FlyIcon[] made = fx.gameObject.GetComponentsInChildren<FlyIcon>();
			Transform t0 = made[0].texture.transform, t1 = made[1].texture.transform, s = made[2].sprite.transform;
			Assert.Equal("x0", t0.Find("number").GetComponent<UILabel>().text);
			Assert.True(On(t0, "number") && On(t0, "number_bg"));
			Assert.False(On(t1, "number") || On(t1, "number_bg"));
			UILabel label = s.Find("number").GetComponent<UILabel>();
			UISprite bg = s.Find("number_bg").GetComponent<UISprite>();
			Assert.Equal("+25", label.text);
			Assert.True(On(s, "number") && On(s, "number_bg") && !On(s, "item_bg") && !On(s, "outside"));
			// One joined string checks the label and backing y of -42, the sliced red_small_bg
			// sprite, a width 16 over the label's, and a height of 32.
			Assert.Equal("-42 -42 Sliced red_small_bg " + (label.width + 16) + " 32", label.transform.localPosition.y + " " + bg.transform.localPosition.y
				+ " " + bg.type + " " + bg.spriteName + " " + bg.width + " " + bg.height);
		}

		[Fact]
		// The load yields a frame per long table, then calls back once.
		public void GdsCallbackAfterLastTable()
		{
			VersionSystem.Instance.Clear();
			GDSManager gds = new GDSManager();
			Reg(new StartUpProxy(), gds);
			new GameObject("coroutines").AddComponent<CoroutineSystem>();
			int calls = 0;
			// Adds 100 if merchantStationRewardGDS is still null, so a call made before that table
			// loads fails the final count of 1.
			gds.Load(delegate { calls += gds.merchantStationRewardGDS == null ? 100 : 1; });
			// One frame is expected per table that isLongTimeGDS accepts; the callback must not
			// run before the last of them.
			int longTables = VersionSystem.Instance.GetGDSAttr.Keys.Count(GDSManager.isLongTimeGDS);
			for (int f = 0; f < longTables; f++) {
				Assert.Equal(0, calls);
				EngineHost.Frame();
			}
			Assert.Equal(1, calls);
			// Half a second more must bring no second call.
			Run(0.5f);
			Assert.Equal(1, calls);
		}
	}
}
