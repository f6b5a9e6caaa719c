using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.gkg.mwoken.android;
using GameServer;
using GKClient;
using GKServer;
using GKView;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.TestKit;

namespace Game.Tests
{
	// One end-to-end check per job the game does, on the engine stand-in's frames and the server stand-in in-process.
	public class JobTests : IDisposable
	{
		readonly string oldData = Environment.GetEnvironmentVariable("GK_DATA_PATH");
		readonly string dataDir = Path.Combine(Path.GetTempPath(), "tjobs-" + Guid.NewGuid().ToString("N"));
		Server srv;
		Catch seen;

		public JobTests()
		{
			Clean();
			GKNet.Instance.CloseAll();
			VersionSystem.Instance.Clear();
			Settings.InitDone = false;
			AccountProxy.ResetAccountInfo();
			Environment.SetEnvironmentVariable("GK_DATA_PATH", dataDir);
		}

		public void Dispose()
		{
			UnityPurchasing.Pays = false;
			OasisNativeLib.Pays = false;
			GKVersion.IsDev = false;
			GKNet.Instance.CloseAll();
			if (srv != null)
				srv.Stop();
			EngineHost.Reset();
			VersionSystem.Instance.Clear();
			Settings.InitDone = false;
			Environment.SetEnvironmentVariable("GK_DATA_PATH", oldData);
			if (Directory.Exists(dataDir))
				Directory.Delete(dataDir, true);
		}

		static void Until(Func<bool> done) { Assert.True(EngineHost.RunUntil(done, 60f)); }

		// The server stand-in on a free port serving files (the shipped Resources by default); the line server's
		// address is the setting NetAPI reads (once per process, so it is pointed again here).
		void Serve(string newer = null, string files = null)
		{
			srv = Server.Start(0, files ?? Path.Combine(AppContext.BaseDirectory, "Resources"), newer);
			Environment.SetEnvironmentVariable("GK_SERVER_URL", srv.Url);
			NetAPI.Address[NetAPI.LINE_SERVER] = NetAPI.Address[NetAPI.LINE_TEST_SERVER] = srv.Url;
		}

		// Starts the game as the host does (example/Program.cs): the Loading scene's objects, then frames until
		// InitPurchaseCommand has removed StartUpProxy and the Main scene's last post-load reply is in.
		void StartGame(string newer = null, string files = null)
		{
			Serve(newer, files);
			EngineHost.RegisterScene("Loading", global::Program.BuildLoading);
			EngineHost.RegisterScene("Main", global::Program.BuildMain);
			seen = Listen(LoadingNotication.NAME, NetErrorNotication.NAME, ShowFrameNotication.NAME);
			SceneManager.LoadScene("Loading");
			AwaitStarted();
		}

		static void AwaitStarted()
		{
			bool began = false;
			Until(() => {
				bool loading = Facade.Instance.HasProxy(StartUpProxy.NAME);
				began |= loading;
				return began && !loading && MainGame.Instance != null && MapMerchantProxy.Instance != null && MapMerchantProxy.Instance.merchant != null;
			});
			// The city's step runs just after the last request.
			Run(1f);
		}

		// The alerts the game opens (GKAlert).
		static IEnumerable<AlertInfo> GameAlerts(Catch c)
		{
			return c.Of<ShowFrameNotication>().Where(s => s.id == GKAlert.DIALOG_ID).Select(s => (AlertInfo)s.data);
		}

		static long Gold { get { return CityProxy.Instance.City.resources[ResourceConstants.GOLD]; } }

		// The content open in the frame's window id.
		static T Opened<T>(string id) where T : Component
		{
			Transform w = GKFrameManager.Instance.GKFrame.transform.Find(id);
			return w == null ? null : w.gameObject.GetComponentInChildren<T>();
		}

		[Fact]
		// The Loading scene's StartUp signs in, connects, loads the data, runs the main-game chain to
		// InitPurchaseCommand and loads Main, whose post-load requests are answered.
		public void StartTheGame()
		{
			StartGame();
			List<LoadingNotication> steps = seen.Of<LoadingNotication>().ToList();
			Assert.Equal(Enum.GetValues(typeof(LoadingStep)).Length, steps.Count);
			Assert.Equal(Enum.GetNames(typeof(LoadingStep)).Select(s => s.ToLower()), steps.Select(s => s.step));
			Assert.True(steps[0].percent > 0 && steps.Zip(steps.Skip(1), (a, b) => a.percent < b.percent).All(up => up), "progress must rise");
			Assert.Equal(100, steps.Last().percent);
			Assert.Empty(seen.Of<NetErrorNotication>());
			Assert.False(Facade.Instance.HasCommand("mainGameNotification") || Facade.Instance.HasCommand("gdsItemNotification"));
			Assert.True(Settings.InitDone);
			// Replies of the sign-in, the chain and the post-load requests.
			Assert.Equal(srv.Player.Name, PlayerProxy.Instance.playerVO.name);
			Assert.Equal(1, SkillProxy.Instance.getPlayerSkillLevel("1001"));
			Assert.Equal(srv.Player.MonHp, SmallGameProxy.Instance.CaveInfo.api.mon_hp);
			Assert.Equal(srv.Player.Merchant.Count, MapMerchantProxy.Instance.items.Count);
		}

		[Fact]
		// A table the server marks newer is downloaded over HTTP, cached with the version list and loaded
		// from the cache; the lookups return its rows.
		public void GameDataDownloadsNewerTable()
		{
			string files = Path.Combine(dataDir, "served");
			Directory.CreateDirectory(Path.Combine(files, "gds"));
			foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "gds")))
				File.Copy(f, Path.Combine(files, "gds", Path.GetFileName(f)));
			string served = Path.Combine(files, "gds", "GDS_store.csv");
			File.AppendAllText(served, "6,10401,1,3,300,0\n");
			StartGame("GDS_store", files);
			string cache = Path.Combine(dataDir, "cache", "gds");
			Assert.Equal(File.ReadAllText(served), File.ReadAllText(Path.Combine(cache, "GDS_store.csv")));
			Assert.Contains("GDS_store,2,1", File.ReadAllLines(Path.Combine(cache, "gds_version.csv")));
			Assert.Equal(300, GDSManager.Instance.GetStoreGDS(6).STORE_PRICE);
			Assert.Equal(100, StoreProxy.Instance.getStorePrice(1));
			Assert.Equal("castle", GDSManager.Instance.FindBuildingType(1));
			Assert.Equal("item_sword", GDSManager.Instance.GetItemGDS(10901).ICON);
		}

		[Fact]
		// In game a refused request shows the server's reason; pushed maintenance and bans end the session
		// with a quit-only alert; a lost socket whose session is stale gets 20064, whose confirm restarts from
		// scratch; with the server gone the heartbeat's check reports the dead socket once, and Try Again binds
		// the socket to the session (a restarted server refuses it with 20064).
		public void ServerErrorsAndLostConnection()
		{
			StartGame();
			NetProxy.Instance.InvokeAllianceBuilding(1, 999, null);
			Until(() => GameAlerts(seen).Any());
			Assert.Equal("That building does not exist.", Opened<AlertContent>(GKAlert.DIALOG_ID).descLabel.text);
			Assert.False(Opened<AlertContent>(GKAlert.DIALOG_ID).cancelButton.activeSelf);
			// 13053 asks to hire the second builder: cancel closes, OK opens the shop.
			NetRTS.HandleSvrCode(13053, "");
			Opened<AlertContent>(GKAlert.DIALOG_ID).OnClickCancel();
			EngineHost.Frame();
			Assert.Null(Opened<AlertContent>(GKAlert.DIALOG_ID));
			NetRTS.HandleSvrCode(13053, "");
			Opened<AlertContent>(GKAlert.DIALOG_ID).OnClickConfirm();
			Assert.NotNull(Opened<IAPView>("iapview_dialog"));
			srv.Push(NetAPI.PUSH_MAINTANCE, null);
			srv.Push(NetAPI.PUSH_FORBID_LOGIN, null);
			Until(() => seen.Loading().Count() == 2);
			Assert.All(seen.Loading(), a => Assert.Equal("Quit Game", a.confirmLabel));
			Assert.Equal(new[] { "The server is under maintenance. Please come back later.", "This account has been banned from the game." }, seen.Loading().Select(a => a.desc));

			srv.Player.Token = "stale";
			srv.DropAll();
			Until(() => GameAlerts(seen).Count() == 4);
			AlertContent stale = Opened<AlertContent>(GKAlert.DIALOG_ID);
			Assert.Equal("Could not reach the server. Check your connection.", stale.descLabel.text);
			stale.OnClickConfirm();
			AwaitStarted();
			Assert.NotEqual("stale", srv.Player.Token);

			Catch lost = Listen(NetErrorNotication.NAME, ShowFrameNotication.NAME);
			srv.Stop();
			Run(5f);
			Assert.Single(lost.Of<NetErrorNotication>(), n => n.error == GKWebSocketErrors.CLOSE);
			int alerts = GameAlerts(lost).Count();
			srv = Server.Start(srv.Port);
			GameAlerts(lost).Last().confirmCallback();
			Until(() => GameAlerts(lost).Count() > alerts);
		}

		[Fact]
		// The heartbeat's checks run about once a second, not every frame: the map monsters update, an
		// ended buff is dropped; the city's yields and burning from the sign-in: resources grow, the fire ends.
		public void HeartbeatChecksOncePerSecond()
		{
			Catch fire = Listen("update_city_defense");
			StartGame();
			Catch c = Listen("update_map_monster", "buff_change");
			MainGame.Instance.map.gameObject.SetActive(true);
			BuffProxy.Instance.buffs.Add(new BuffProxy.Buff { id = 9, endTime = Settings.ServerTime - 1 });
			Run(3.5f);
			Assert.InRange(c.got.Count(n => n.Name == "update_map_monster"), 3, 4);
			Assert.Single(c.got, n => n.Name == "buff_change");
			Assert.Equal(new[] { 1 }, BuffProxy.Instance.buffs.Select(b => b.id));
			// The fire's end is told once by the check, once by the main scene's by-name step.
			Until(() => fire.got.Count == 2 && CityProxy.Instance.City.resources[ResourceConstants.FOOD] > srv.Player.Resource["food"]);
		}

		[Fact]
		// The chain's InitStoreCommand builds the catalogue from the shipped table: hot tab first, tabs in
		// order, prices, and tab names from the language table.
		public void StoreCatalogue()
		{
			StartGame();
			StoreProxy store = StoreProxy.Instance;
			Assert.Equal(new[] { StoreProxy.HOT_TAB, 1, 2 }, store.storeMap.Keys);
			Assert.Equal(new[] { 4, 1 }, store.storeMap[StoreProxy.HOT_TAB].Select(s => s.id));
			Assert.Equal(new[] { 3, 4, 5 }, store.storeMap[2].Select(s => s.id));
			Assert.NotSame(store.storeMap[StoreProxy.HOT_TAB][0], store.storeMap[2][1]);
			Assert.Equal(200, store.getStorePrice(3));
			Assert.Equal(0, store.getStorePrice(999));
			Assert.Equal(new[] { "Hot", "Resources", "War" }, new[] { 0, 1, 2 }.Select(store.getTabName));
		}

		[Fact]
		// The player's skills come from the server over the GDS tree; locks, grades and icons follow;
		// a reset replaces them; empty input drops them and their effects.
		public void PlayerSkills()
		{
			StartGame();
			SkillProxy s = SkillProxy.Instance;
			Assert.Equal(1, s.getPlayerNormalSkillLevel("1001"));
			Assert.True(s.isPlayerMonsterSkill("2001"));
			Assert.True(s.isSkillLock("1002", 0));
			Assert.False(s.isSkillLock("1002", 1));
			Assert.False(s.isSkillLock("2002", 0));
			Assert.Equal(new[] { 5, 4, 3, 3, 2, 2, 1, 0 }, new[] { "a.v", "a.IV", "fire.iii", "x.advance.iii", "x.advance.i", "a.ii", "a.i", "plain" }.Select(s.getGrade));
			Assert.Equal("skill_ico_2001", s.loadIcoTexture(s.getSkillVO("2001", 1)).name);
			Assert.Equal("skill_ico_1001", s.loadIcoTexture(s.getSkillVO("2002", 1)).name);
			Assert.Equal(1, s.getSkillVO("1001", 0).level);
			Assert.Null(s.getSkillVO("999", 1));
			Assert.Equal(3, s.getSkillMaxLevel("1001"));
			s.ResetPlayerSkills(new Dictionary<string, int> { { "1001", 2 } });
			Assert.False(s.isSkillLock("1002", 0));
			Assert.True(s.isSkillLock("2002", 0));
			Assert.False(s.isPlayerMonsterSkill("2001"));
			Assert.Equal(100f, PropertyProxy.Instance.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			Assert.Equal(2, s.normalSkillPoints);
			// A reset adds a skill the player did not hold, with its effect.
			s.ResetPlayerSkills(new Dictionary<string, int> { { "1001", 2 }, { "2001", 1 } });
			Assert.Equal(110f, PropertyProxy.Instance.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			s.SeedPlayerSkills(new Dictionary<string, int> { { "1001", 0 }, { "2001", 1 } });
			Assert.True(s.isSkillLock("2002", 0));
			// Empty input drops every skill's effect too.
			s.SeedPlayerSkills(null);
			Assert.Equal(100f, PropertyProxy.Instance.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			Assert.Equal(0, s.monsterSkillPoints);
		}

		[Fact]
		// A monster model comes from the bundle's local fallback, is pooled and reused; the learned streak
		// skill lifts the streak bonus; type checks and names come from the monster table.
		public void Monsters()
		{
			StartGame();
			MonsterProxy mp = MonsterProxy.Instance;
			Transform holder = new GameObject("holder").transform;
			Monster made = null, again = null;
			mp.loadMonsterFromPool(3, holder, m => made = m);
			Assert.Same(holder, made.transform.parent);
			mp.addMonsterToPool(3, made);
			Assert.True(made.transform.parent == null && !made.gameObject.activeSelf);
			mp.loadMonsterFromPool(3, holder, m => again = m);
			Assert.Same(made, again);
			Assert.True(again.gameObject.activeSelf);
			foreach (int a in mp.avatars.Concat(mp.avatars))
				mp.addMonsterToPool(a, Obj("m", typeof(Monster)).GetComponent<Monster>());
			Assert.True(mp.isInitMonsterPoolFull());
			mp.loadMonsterFromPool(2, holder, m => { });
			Assert.False(mp.isInitMonsterPoolFull());
			foreach (int a in mp.avatars.Concat(mp.avatars))
				mp.loadMonsterFromPool(a, holder, m => { });
			// Unlisted avatars share the default model's pool, which keeps at most 6, reused newest first.
			List<Monster> pooled = Enumerable.Range(0, 7).Select(i => Obj("m" + i, typeof(Monster)).GetComponent<Monster>()).ToList();
			pooled.ForEach(m => mp.addMonsterToPool(5, m));
			EngineHost.Frame();
			Assert.True(pooled[6] == null, "the 7th model of one avatar must be destroyed");
			mp.loadMonsterFromPool(99, holder, m => again = m);
			Assert.Same(pooled[5], again);
			Assert.Equal(0, mp.getHeroAttackStreakLeftTime(0));
			Assert.InRange(mp.getHeroAttackStreakLeftTime(Settings.ServerTime - 1000), 2599, 2600);
			Assert.Equal(0, mp.getHeroAttackStreakLeftTime(Settings.ServerTime - 5000));
			Assert.Equal(0, mp.getHeroAttackStreakValue(0));
			Assert.Equal(11, mp.getHeroAttackStreakValue(2));
			Assert.Equal(33, mp.getHeroAttackStreakValue(99));
			Assert.Equal(10, mp.getStaminaCost(10));
			Assert.True(mp.isFogTower(201) && mp.isMapMerchant(401) && mp.isMapMerchantStation(501) && !mp.isFogTower(101));
			Assert.Equal("Goblin", mp.getMonster(0, 101).name);
			Assert.Equal("Goblin", mp.GetMonsterNameByResourceLevel(4, 1, 2));
			GDSManager.Instance.heroAttackStreakGDS.Clear();
			Assert.Equal(0, mp.getHeroAttackStreakValue(2));
		}

		[Fact]
		// The cave monster screen opened by the frame: four attacks (the first free, then a sword each) fell
		// the monster, a chest is opened and claimed; the server's inventory and the screen follow; the free attack
		// returns at the next UTC day, as the screen counts down; a premium attack's two items fly in.
		public void CaveMonsterGame()
		{
			StartGame();
			GKFrameManager.Instance.Show("smallgame_dialog", "small_game_content");
			EngineHost.Frame();
			SmallGame sg = Opened<SmallGame>("smallgame_dialog");
			for (int i = 0; i < 4; i++) {
				sg.OnSwitchAttackMode();
				Assert.False(sg.btnAttackMask.isEnabled);
				Until(() => sg.btnAttackMask.isEnabled);
			}
			Assert.Equal(7, srv.Player.Count(Player.SWORD));
			Assert.True(sg.goNormalRewards.activeSelf);
			sg.normalSmallGameChests[1].OnClick();
			Until(() => srv.Player.CanClaim == 1);
			sg.OnClaimReward();
			Until(() => sg.contentGroup.activeSelf);
			Assert.Equal(5 + 4 + 5, srv.Player.Count(10001));
			Assert.Empty(srv.Player.Chests);
			Assert.Equal(1000, SmallGameProxy.Instance.CaveInfo.api.mon_hp);
			Assert.InRange(SmallGameProxy.Instance.CaveInfo.api.free_left_seconds, Utils.getToNextDaySeconds() - 2, Utils.getToNextDaySeconds());
			Assert.Equal(new[] { "7", "1", "100%" }, new[] { sg.lblSwordCount.text, sg.lblCostVale.text, sg.lblPercent.text });
			Assert.False(sg.goNormalRewards.activeSelf);
			// No swords to spare: the buy-and-use window offers the sword at its store price.
			sg.OnOpenBuySword();
			Run(0.2f);
			GetAndUseItemWindow buy = (GetAndUseItemWindow)QuickWindow.instance.content;
			Assert.Equal(new[] { ItemProxy.Instance.getPlayerItemCount(Player.SWORD).ToString(), "50" }, new[] { buy.countLabel.text, buy.goldNumber.text });
			// A free premium attack: both its items fly in and the attack button comes back.
			lock (srv.Player) {
				srv.Player.States.Add(5);
				srv.Player.FreeAt = 0;
			}
			bool premium = false;
			SmallGameProxy.Instance.SwitchMode(1, () => premium = true, null);
			Until(() => premium);
			sg.OnSwitchAttackMode();
			Assert.False(sg.btnAttackMask.isEnabled);
			Until(() => sg.btnAttackMask.isEnabled);
		}

		[Fact]
		// Wheel info, a free and a paid spin (items at once, resources 3 s later) and the second jackpot
		// reach the player's items and resources as the server holds them.
		public void WheelOfFortune()
		{
			StartGame();
			WheelGameInfoVO info = null;
			PlayWheelGameVO spin = null;
			ActiveWheelGame2ndJackpotVO jackpot = null;
			NetProxy.Instance.getWheelGameInfo(r => info = r);
			NetProxy.Instance.playWheelGame(null, null);
			NetProxy.Instance.playWheelGame(r => spin = r, null);
			Until(() => spin != null);
			Assert.Equal(1, info.free_count);
			Assert.Equal(srv.Player.Count(10001), ItemProxy.Instance.getPlayerItemCount(10001));
			Assert.Equal(1000, Gold);
			Run(3.2f);
			Assert.Equal(srv.Player.Resource["gold"], Gold);
			NetProxy.Instance.activeWheelGame2ndJackpot(r => jackpot = r);
			Until(() => jackpot != null);
			Assert.Equal(1, ItemProxy.Instance.getPlayerItemCount(10201));
			Assert.Equal(400, Gold);
		}

		[Fact]
		// Alliance requests land in their proxies: create, comments, titles, war history, leader and
		// member positions, a placed territory building.
		public void Alliance()
		{
			StartGame();
			NetProxy np = NetProxy.Instance;
			AllianceWarHistoryListVO wars = null;
			List<AllianceMemberMapPosVO> members = null;
			bool placed = false;
			np.OnCreateAlliance("Knights", "KN", "en", "3", null);
			np.OnAddAllianceComment(3001, "hello");
			np.OnChangeAllianceComment(3001, 1, 1, 0);
			np.AppointAllianceTitle(77, 3);
			np.GetAllianceWarHistoryList(0, r => wars = r);
			np.OnGetAllianceLeaderPos(null);
			np.GetAllianceMemberListMapPos((m, v) => members = m);
			np.PlaceAllianceBuilding(105, 110, 2, 0, 1, () => placed = true, 0);
			Until(() => placed);
			AllianceVO a = AllianceProxy.Instance.alliance;
			Assert.Equal("Knights", a.info.name);
			Assert.Equal(1, CityProxy.Instance.City.allianceComments.Single().like);
			Assert.Equal(77, a.titles.Single().pid);
			Assert.Equal(3, wars.history_list.Count);
			Assert.True(AllianceProxy.Instance.isLeader);
			Assert.Equal(104, AllianceProxy.Instance.RecommendX);
			Assert.Equal(srv.Player.Name, members.Single().name);
			AllianceBuildingResultVO b = AllianceTerritoryProxy.Instance.buildings[2].Single();
			Assert.Equal(new[] { 105, 110 }, new[] { b.x, b.y });
			Assert.Equal(900, Gold);
		}

		[Fact]
		// Bookmarks saved, renamed and deleted with the server's ids, the king flag, a found cell, the
		// GPS list's view points, mapCommand's and cityCommand's switches between city and map.
		public void WorldMap()
		{
			StartGame();
			NetProxy np = NetProxy.Instance;
			np.SaveBookMarkInfo(new BookMarkVO { kingdomId = 1, x = 120, y = 45, name = "home" });
			np.SaveBookMarkInfo(new BookMarkVO { kingdomId = 1, x = 7, y = 8, name = "mine" });
			np.ChooseKingFlag(4);
			int[] cell = null;
			np.FindEntityCell(r => cell = r, 2, 3);
			Until(() => cell != null);
			List<BookMarkVO> marks = BookmarkProxy.Instance.BookMarkList;
			Assert.Equal(new long[] { 1, 2 }, marks.Select(b => b.id));
			marks[0].name = "castle";
			np.UpdateBookMarkInfo(marks[0]);
			np.DeleteBookMarkInfo(new List<BookMarkVO> { marks[1] });
			FindGPSListVO gps = null;
			np.FindGPSList(1, 1, 0, 0, 0, r => gps = r, null);
			Until(() => gps != null);
			Assert.Equal(new[] { "castle" }, srv.Player.Bookmarks.Select(b => b.name));
			Assert.Equal(new long[] { 1 }, marks.Select(b => b.id));
			Assert.Equal(4, srv.Player.KingFlag);
			Assert.Equal(new[] { 122, 83 }, cell);
			Assert.Contains(MapFogProxy.Instance.points, p => p.x == 120 && p.y == 80);

			// From the city the cloud covers the switch (0.7 s) and opens again; from the map the switch is at once.
			MainGame game = MainGame.Instance;
			Transform piece = game.cloud.leftTopTween.transform;
			Vector3 open = piece.localPosition;
			Assert.True(open.x < 0 && open.y > 0);
			int back = 0;
			Facade.Instance.SendNotification(new SearchMapNotification("mapCommand", 30, 40, false, true, () => back++));
			Run(0.6f);
			Assert.True(game.city.gameObject.activeSelf && back == 0 && piece.localPosition == Vector3.zero);
			Run(0.2f);
			Assert.Equal(1, back);
			Assert.True(game.map.gameObject.activeSelf && !game.city.gameObject.activeSelf);
			Run(1f);
			Assert.Equal(open, piece.localPosition);
			Facade.Instance.SendNotification(new SearchMapNotification("mapCommand", 1, 2, false, true, () => back++));
			Assert.Equal(2, back);
			Facade.Instance.SendNotification(new DefaultNotication("cityCommand"));
			Assert.True(game.map.gameObject.activeSelf);
			Run(1f);
			Assert.True(game.city.gameObject.activeSelf && !game.map.gameObject.activeSelf);
		}

		[Fact]
		// The merchant's items (the own city's with no cell), a refresh and an exchange that pays and delivers as the server says.
		public void MapMerchant()
		{
			StartGame();
			Catch fly = Listen(OpenRewardsEffectNotication.NAME);
			MapCellVO cell = new MapCellVO { obj_id = 9, merchant = new MapMerchantVO { obj_id = 9 } };
			bool got = false, refreshed = false;
			// No cell: the own city's merchant takes the reply.
			NetProxy.Instance.OnGetMerchantItemList(null, () => got = true, null);
			Until(() => got);
			Assert.Equal(7001, MapMerchantProxy.Instance.merchant.id);
			got = false;
			NetProxy.Instance.OnGetMerchantItemList(cell, () => got = true, null);
			Until(() => got);
			Assert.Same(cell.merchant, MapMerchantProxy.Instance.merchant);
			lock (srv.Player)
				srv.Player.Merchant.Add(new MerchantItem { id = 3, item_id = 10301, count = 1, price = 50, coin_type = 2 });
			NetProxy.Instance.OnRefreshMerchantItemList(9, () => refreshed = true);
			Until(() => refreshed);
			Assert.Equal(new[] { 10001, 10201, 10301 }, MapMerchantProxy.Instance.items.Select(i => i.item_id));
			NetProxy.Instance.OnExchangeMerchantItem(9, 1, 10001, "Food", 2, Vector3.zero);
			Until(() => fly.got.Any());
			Assert.Equal(srv.Player.Count(10001), ItemProxy.Instance.getPlayerItemCount(10001));
			Assert.Equal(900, Gold);
			Assert.Equal(1, MapMerchantProxy.Instance.items[0].saled);
			Assert.Equal("Bought Food x2.", ToasterProxy.Instance.toasts.Last().message);
		}

		[Fact]
		// The read message ids reach the server.
		public void MarkMessagesRead()
		{
			StartGame();
			NetProxy.Instance.ReadMessage(new List<long> { 11, 12 }, new List<long> { 1 }, 0, 1);
			Until(() => srv.Player.ReadMessages.Count == 2);
			Assert.Equal(new long[] { 11, 12 }, srv.Player.ReadMessages);
		}

		[Fact]
		// The server gift fetched at start is claimed (gift cleared, items in, the change flown), the
		// obtain dialog is asked for, and a castle achievement is listed and claimed.
		public void Rewards()
		{
			StartGame();
			Assert.Equal(1, EvaGiftProxy.Instance.gift.status);
			Catch fly = Listen(OpenRewardsEffectNotication.NAME);
			List<CastleAchievementVO> list = null, claimed = null;
			NetProxy.Instance.ClaimPlayerEvaGift(Vector3.zero, null);
			NetProxy.Instance.getCastleAchievementList(r => list = r);
			NetProxy.Instance.ClaimCastleAchievement(1, r => claimed = r, null);
			Until(() => claimed != null);
			Assert.Null(EvaGiftProxy.Instance.gift);
			Assert.Equal(8, ItemProxy.Instance.getPlayerItemCount(10002));
			Assert.Equal(3, ((OpenRewardsEffectNotication)fly.got.Single()).changes["10002"]);
			Assert.Equal(new[] { 1, 0 }, list.Select(a => a.status));
			Assert.Equal(new[] { 2, 0 }, claimed.Select(a => a.status));
			Assert.Equal(srv.Player.Count(10001), ItemProxy.Instance.getPlayerItemCount(10001));
			GameRewardsProxy.Instance.NotifyChestObtainView(new ApiReceiveRewardsVO { inventory = new Dictionary<string, int> { { "10002", 10 } } });
			ObtainContent obtained = Opened<ObtainContent>("obtain_dialog");
			Assert.Equal(new[] { "x2" }, obtained.listView.gameObject.GetComponentsInChildren<IAPRewardItem>().Select(r => r.countLabel.text));
			obtained.OnClickClose();
			EngineHost.Frame();
			Assert.Null(Opened<ObtainContent>("obtain_dialog"));
		}

		[Fact]
		// The store started by InitPurchaseCommand; the shop opens on pages of the server's packs (names and
		// prices of the game's table), a page's pack opens its detail with its gifts; an unpaid buy changes nothing; a
		// paid one completes the pack, the server credits it and pushes a refresh: gold and the pack's limit move.
		public void InAppPurchase()
		{
			StartGame();
			Assert.True(PaymentProxy.Instance.isIAPInitialized());
			Catch done = Listen("PURCHASE_COMPLETE", "purchaseUIInitialzed");
			Utils.ShowPaymentView(IAPViewTypeConstants.ANY);
			Run(0.5f);
			IAPView shop = Opened<IAPView>("iapview_dialog");
			Assert.Equal("Get Gold", shop.window.titleLabel.text);
			Assert.Equal(4, shop.pagePointsParent.childCount);
			IAPItem page = shop.listView.gameObject.GetComponentsInChildren<IAPItem>().Single(p => p.ItemIndex == 0);
			Assert.Equal("Starter Special", page.nameLabels[0].text);
			string price = page.priceLabels[0].text;
			Assert.Equal("HK$40.00", price);

			page.OnClickMore(new GameObject("0"));
			IAPRewardView detail = Opened<IAPRewardView>("iaprewardview_dialog");
			Assert.Equal("Starter Special", detail.titleLabel.text);
			Assert.Equal("1,000", detail.goldLabel.text);
			Assert.Equal("+300% more items", detail.extraRewardLabel.text);
			Assert.Equal(price, detail.priceLabel.text);
			Assert.Equal(new[] { "x30", "x1" }, detail.listView.gameObject.GetComponentsInChildren<IAPRewardItem>().Select(i => i.countLabel.text));
			detail.OnClickPaymentBuy();
			Run(0.5f);
			Assert.Empty(done.Of<IAPCompletedNotication>());
			Assert.Equal(new long[] { 1000, 1000, 3 }, new long[] { Gold, srv.Player.Resource["gold"], srv.Player.Packs[0].limit_left });
			OasisNativeLib.Pays = true;
			page.OnClickBuy(new GameObject("0"));
			Until(() => Gold == 2000 && ItemProxy.Instance.getPlayerItemCount(10001) == 35 && shop.preIDList.GetValueOrDefault(1001) == 2);
			Assert.Equal(1001, done.Of<IAPCompletedNotication>().Single().iapId);
			Assert.Equal("Purchase of Starter Special complete.", ToasterProxy.Instance.toasts.Last().message);
			Assert.Equal(new long[] { 2000, 2, 35 }, new long[] { srv.Player.Resource["gold"], srv.Player.Packs[0].limit_left, srv.Player.Count(10001) });
		}

		[Fact]
		// Native messages to SDKTrackerCallbacks reach the platform: the sign-in answers SDK success and
		// fills the line server's arguments; an unpaid pay page completes nothing, a paid one (status in any case)
		// completes the pack, toasts it and tracks revenue; castle events below 20 then every 5th, hero ones from 2;
		// language (French is 15, not the game's index) and product ids map to the SDK's.
		public void PlatformSdkBridge()
		{
			new GameObject("SDKTrackerCallbacks").AddComponent<SDKTrackerCallbacks>();
			Facade.Instance.RegisterProxy(new PlayerProxy());
			Reg(new PaymentProxy()).iapRandomList.Add(new IapVO { Id = 1001, Name = "pack", IapGDS = new IapGDS { iap_id = 1001 } });
			Facade.Instance.RegisterProxy(new ToasterProxy());
			Catch c = Listen(SDKNotification.NAME, "PURCHASE_COMPLETE", "show_toaster");
			GKPlatform.Instance.RegisterPlatform();
			GKPlatform.Instance.Login();
			Until(() => c.got.Any());
			Assert.True(((SDKNotification)c.got.Single()).result);
			LitJson.JsonData user = LitJson.JsonMapper.ToObject(OasisNativeLib.getUserInfo());
			Dictionary<string, object> args = GKPlatform.Instance.LineSvrArgs();
			Assert.Equal(new object[] { (string)user["userID"], (string)user["token"] }, new[] { args["pf_id"], args["pf_token"] });
			string product = GKPlatform.Instance.GetProductID("com.elvaza.rok.4.99");
			Assert.Equal("oas.mwoken.1000.27468", product);
			GKPlatform.Instance.BuyProductID(product, 1001);
			Run(0.1f);
			Assert.Single(c.got);
			OasisNativeLib.Pays = true;
			OasisNativeLib.Events.Clear();
			GKPlatform.Instance.BuyProductID(product, 1001);
			Until(() => c.got.Count == 3);
			Assert.Equal(1001, ((IAPCompletedNotication)c.got[1]).iapId);
			Assert.Equal("show_toaster", c.got[2].Name);
			Assert.StartsWith("revenue_USD", OasisNativeLib.Events.Single());
			GKPlatform.Instance.PaymentCallBack("{\"status\":\"OK\",\"error\":\"\"}");
			Assert.Equal(5, c.got.Count);
			OasisNativeLib.Events.Clear();
			IPlatForm p = GKPlatform.Instance.Platform;
			foreach (int lv in new[] { 1, 2, 19, 20, 21, 25 }) {
				p.ITrackCastleLevelEvent(lv);
				p.ITrackHeroLevelEvent(lv);
			}
			Assert.Equal(new[] { "castle1", "castle2", "hero2", "castle19", "hero19", "castle20", "hero20", "castle25", "hero25" },
				OasisNativeLib.Events.Select(e => e.Split(':')[0]));
			Assert.Equal(new[] { 8, 15, 0 }, new[] { LanguageConstants.de, LanguageConstants.fr, LanguageConstants.zh_tw }.Select(l => {
				p.IChangeLanguage((int)l);
				return OasisNativeLib.Language;
			}));
		}

		[Fact]
		// The rename window in the quick window refuses a short name with a toaster, renames with the card
		// on the server; the avatar picker marks the current avatar, moves the mark on a click and offers OK.
		public void PlayerProfile()
		{
			StartGame();
			QuickWindow.instance.Show("player_changename_content", new GetAndUseItemData(Player.RENAME, 100, "Rename"));
			ChangePlayerNameWindow w = (ChangePlayerNameWindow)QuickWindow.instance.content;
			Assert.Equal("1", w.countLabel.text);
			w.input.value = " ab ";
			w.onClickUse();
			Assert.Equal("A name must be 3 to 16 letters long.", ToasterProxy.Instance.toasts.Last().message);
			w.input.value = " Arthur ";
			w.onClickUse();
			Assert.Null(QuickWindow.instance.content);
			Until(() => PlayerProxy.Instance.playerVO.name == "Arthur");
			Assert.Equal("Arthur", srv.Player.Name);
			Assert.Equal(0, ItemProxy.Instance.getPlayerItemCount(Player.RENAME));

			// The picker from its prefab; the fade-out's end loads the chosen avatar.
			ChangePlayerAvatarListView picker = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/player_avatar_list")).GetComponent<ChangePlayerAvatarListView>();
			picker.show();
			Transform one = picker.icos.transform.Find("1/select"), two = picker.icos.transform.Find("2/select");
			Assert.True(one.gameObject.activeSelf && !two.gameObject.activeSelf);
			picker.onClickIco(two.parent.gameObject);
			Assert.True(two.gameObject.activeSelf && !one.gameObject.activeSelf);
			Run(1.5f);
			Assert.Equal(2, picker.avatar);
			Assert.Equal(new[] { "hero_ico_2", "hero_avatar_2" }, new[] { two.parent.GetComponent<UITexture>(), picker.avatarTexture }.Select(t => t.mainTexture.name));
			Assert.True(picker.okButton.activeSelf);
			Assert.False(picker.indictor.activeSelf);
		}

		[Fact]
		// GKFrameManager.Show opens the content in a window of the frame with its data; Hide closes it.
		public void FrameShowAndHide()
		{
			StartGame();
			GKFrameManager frames = GKFrameManager.Instance;
			frames.Show("rename_dialog", "player_changename_content", new GetAndUseItemData(Player.RENAME, 100, "Rename"));
			ChangePlayerNameWindow w = Opened<ChangePlayerNameWindow>("rename_dialog");
			Assert.Equal("Rename", w.titleLabel.text);
			Assert.Equal("100", w.goldNumber.text);
			Assert.True(frames.HaveOpenWindow);
			frames.Hide("rename_dialog");
			EngineHost.Frame();
			Assert.Null(Opened<ChangePlayerNameWindow>("rename_dialog"));
			Assert.False(frames.HaveOpenWindow);
		}

		[Fact]
		// Effects over frames: the cloud closes in and calls back once; the sky starts one weather; an item
		// flies to its target and goes; the exp/power banner shows the gains and its particles, at the chrome's scale, reach it;
		// a path walker heads to its next node; depth adjust forces queue and order; the circle fills radially.
		public void Effects()
		{
			global::Program.BuildMain();
			Facade.Instance.RegisterProxy(new ItemProxy());
			Catch c = Listen("collect_xp_effect", "collect_power_effect");
			Cloud cloud = MainGame.Instance.cloud;
			SkyLayer sky = NewSky();
			ScreenCenterFlyEffect banner = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/screen_center_fly_effect")).GetComponent<ScreenCenterFlyEffect>();
			PathMoving3D walker = Asleep<PathMoving3D>();
			walker.moveObject = Kid(walker.gameObject, "walker").transform;
			walker.path = new GameObject("path");
			Kid(walker.path, "n0");
			Kid(walker.path, "n1").transform.position = new Vector3(0, 0, 4);
			walker.speed = 1;
			walker.Init();
			CircleProgress circle = Asleep<CircleProgress>();
			circle.circle = Kid(circle.gameObject, "circle", typeof(UISprite)).GetComponent<UISprite>();
			DepthAdjust depth = Obj("model", typeof(SpriteRenderer)).AddComponent<DepthAdjust>();
			depth.setorder = true;
			depth.sortingOrder = 3;
			foreach (Component e in new Component[] { sky, walker, circle })
				e.gameObject.SetActive(true);
			int covered = 0;
			cloud.Show(() => covered++);
			sky.playParticles();
			LevelUpCollectEffect fx = new GameObject("fx").AddComponent<LevelUpCollectEffect>();
			fx.collectionItems(Vector3.zero, new Vector3(2, 0, 0), (Texture)null, 3, 7f);
			FlyIcon icon = fx.gameObject.GetComponentInChildren<FlyIcon>();
			Assert.Equal("x3", icon.texture.transform.Find("number").GetComponent<UILabel>().text);
			// The UI root scales the chrome, as on a device.
			MainGame.Instance.chrome.transform.localScale = Vector3.one * 0.5f;
			banner.expPowerFly(10, 5);
			circle.SetPercent(0.4f);
			Run(0.6f);
			Assert.InRange(icon.transform.position.x, 0.1f, 1.9f);
			Run(0.7f);
			Assert.Equal(1, covered);
			Assert.Equal(Vector3.zero, cloud.leftTopTween.transform.localPosition);
			Assert.True(icon == null);
			Run(1.1f);
			int day = DateTime.Now.Day;
			Assert.Equal(day, PlayerPrefs.GetInt("GKGame_Weather_Day"));
			Assert.Equal(PlayerPrefs.GetInt("GKGame_Weather_Day" + day) == 0, sky.snow.gameObject.activeSelf);
			ExpPowerFlyIcon shown = banner.gameObject.GetComponentInChildren<ExpPowerFlyIcon>();
			Assert.Equal(new[] { "+10", "+5" }, new[] { shown.expValue.text, shown.powerValue.text });
			Run(1f);
			Assert.Equal(Vector3.one, MainGame.Instance.chrome.transform.Find("collect_xp_particles").localScale);
			Until(() => c.got.Count == 2);
			Assert.Equal(new[] { "collect_power_effect", "collect_xp_effect" }, c.got.Select(n => n.Name).OrderBy(n => n));
			Assert.InRange(walker.moveObject.position.z, 1f, 3.9f);
			Renderer r = depth.GetComponent<Renderer>();
			Assert.Equal(new[] { 4000 }, r.materials.Select(m => m.renderQueue));
			Assert.Equal(3, r.sortingOrder);
			Assert.Equal(UIBasicSprite.Type.Filled, circle.circle.type);
			Assert.Equal(0.4f, circle.circle.fillAmount);
		}

		// At the 40 x 30 map's +/- corner less the half view.
		static void AtEdge(Camera cam, float sign)
		{
			Assert.Equal(sign * (20 - cam.orthographicSize * cam.aspect), cam.transform.position.x, 3);
			Assert.Equal(sign * (15 - cam.orthographicSize), cam.transform.position.z, 3);
		}

		[Fact]
		// A one-finger drag moves the camera against the finger by the zoom's world per pixel and glides on
		// after release; drags stop at the map edge less the half view; pinches clamp zoom to [normal, min(2 normal,
		// fit)]; released, a wide zoom eases to 85% of max; bounds follow the zoom.
		public void TouchCameraPanAndPinch()
		{
			Obj("ui", typeof(UICamera));
			GameObject go = Obj("city", typeof(BoxCollider));
			go.tag = "MainCamera";
			go.transform.rotation = Quaternion.Euler(90, 0, 0);
			TouchCamera tc = go.AddComponent<TouchCamera>();
			tc.mapWidth = 4000;
			tc.mapHeight = 3000;
			tc.pixelPerUnit = 0.01f;
			Camera cam = go.GetComponent<Camera>();
			Touches();
			Assert.Equal(5.625f, cam.orthographicSize, 3);
			Vector2 c = new Vector2(cam.pixelWidth, cam.pixelHeight) * 0.5f, x = new Vector2(100, 0), far = new Vector2(9000, 9000);
			float start = go.transform.position.x;
			Touches(c);
			Touches(c + x);
			float moved = go.transform.position.x;
			Assert.Equal(start - 100 * 5.625f / cam.pixelHeight * 2, moved, 3);
			Touches();
			Run(1f);
			Assert.True(go.transform.position.x < moved);
			Touches(c);
			Touches(c - far);
			AtEdge(cam, 1);
			Touches(c + far);
			AtEdge(cam, -1);
			Touches(c - x, c + x);
			Touches(c - x * 3, c + x * 3);
			Assert.Equal(3.75f, cam.orthographicSize, 3);
			Touches(c);
			Touches(c + far);
			AtEdge(cam, -1);
			Touches(c - x * 3, c + x * 3);
			Touches(c - x * 0.5f, c + x * 0.5f);
			Assert.Equal(7.5f, cam.orthographicSize, 3);
			AtEdge(cam, -1);
			Touches();
			Run(1f);
			Assert.Equal(7.5f * 0.85f, cam.orthographicSize, 3);
			AtEdge(cam, -1);
		}

		[Fact]
		// A bookmark saved on the server is written with its kingdom and coordinates, its coordinate as an
		// underlined link; a fog point pair is coloured.
		public void CoordinateText()
		{
			StartGame();
			NetProxy.Instance.SaveBookMarkInfo(new BookMarkVO { kingdomId = 1, x = 120, y = 45, name = "home" });
			Until(() => BookmarkProxy.Instance.BookMarkList.Count == 1);
			BookMarkVO b = BookmarkProxy.Instance.BookMarkList[0];
			Assert.Equal("K:1 X:120 Y:45", CoordUtils.FormatBookMark(b.kingdomId, b.x, b.y));
			Assert.Equal("[u]X:120 Y:45[/u]", CoordUtils.FormatCoord(b.x, b.y));
			Assert.Equal("[47FDFF] 2 [FF0000]- 5", CoordUtils.FormatFogPoint(2, 5));
		}

		[Fact]
		// CoroutineSystem downloads text over WWW and bytes over BestHTTP from the server's HTTP; a missing
		// file fails on both; in a dev build the ping label's colour follows the delay, which each reply gives.
		public void Downloads()
		{
			StartGame();
			CoroutineSystem cs = CoroutineSystem.Instance;
			string url = "http://127.0.0.1:" + srv.Port + "/gds/";
			Dictionary<string, DownLoadResponse> got = new Dictionary<string, DownLoadResponse>();
			Action<string, string, DownLoadType, bool> get = (tag, file, type, www) =>
				cs.SyncDownload(url + file, r => got[r.tag] = r, new DownLoadRequest { tag = tag, Type = type }, www);
			get("www", "gds_version.csv", DownLoadType.TXT, true);
			get("http", "GDS_items.csv", DownLoadType.BINARY, false);
			get("www404", "none.csv", DownLoadType.TXT, true);
			get("http404", "none.csv", DownLoadType.BINARY, false);
			Until(() => got.Count == 4);
			Assert.StartsWith("Name,Version", (string)got["www"].data);
			Assert.Equal(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "gds", "GDS_items.csv")), (byte[])got["http"].data);
			Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { "www", "http", "www404", "http404" }.Select(t => (int)got[t].result));
			GKVersion.IsDev = true;
			cs.CallBackPing(150);
			EngineHost.Frame();
			Assert.Equal(Color.yellow, GUI.color);
			cs.CallBackPing(20000);
			EngineHost.Frame();
			Assert.Equal(Color.red, GUI.color);
			bool back = false;
			NetProxy.Instance.InitJobInfo(() => back = true);
			Until(() => back);
			Assert.NotEqual(Color.red, GUI.color);
		}
	}
}
