// Stand-in for the game server's player state: what each API answers, and how requests change it.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
	public class Bookmark { public long id; public int kingdomId; public string name; public int type; public int x; public int y; }
	public class Comment { public int number; public long pid; public string name; public string content; public int like; public int dislike; public int time; }
	public class Building { public long building_objid; public int building_typeid; public int x; public int y; public int building_value; public int status; }
	public class MerchantItem { public int id; public int item_id; public int count; public int price; public int coin_type; public int saled; }
	public class Chest { public int no; public int item_id; public int item_num; public int slot_id; }
	public class Pack { public int iap_id; public int limit_left; public int end_time; public int gold; public List<int[]> gifts = new List<int[]>(); }

	/// <summary>One player's data. Handle answers a request by api id, or throws Refused.</summary>
	public class Player
	{
		public const int SWORD = 10901;
		public const int RENAME = 10401;
		public long UserId = 1001;
		public string Token;
		public string Name = "Lord1001";
		public int Avatar = 1;
		public int Level = 5;
		public List<int> States = new List<int>();
		// city: hourly yields by resource id (GDS_resources), and burning until a second after the server starts, as if just attacked
		public Dictionary<string, long> Yields = new Dictionary<string, long> { { "1", 3600 }, { "2", 1800 } };
		public int BurnEnd = Now + 1;
		public Dictionary<string, long> Resource = new Dictionary<string, long> { { "food", 10000 }, { "wood", 10000 }, { "stone", 5000 }, { "ore", 5000 }, { "silver", 2000 }, { "gold", 1000 } };
		public Dictionary<int, int> Inventory = new Dictionary<int, int> { { 10001, 5 }, { 10002, 5 }, { SWORD, 10 }, { RENAME, 1 } };
		public List<Bookmark> Bookmarks = new List<Bookmark>();
		public int KingFlag;
		public List<long> ReadMessages = new List<long>();
		// cave monster: one per mode (0 normal, 1 premium); HP and sword cost from GDS_monster_game
		public int MonType = 1, MonHp, AttackMode, FreeAt, CanClaim;
		public List<Chest> Chests = new List<Chest>();
		public Dictionary<int, int[]> MonsterGds = new Dictionary<int, int[]> { { 1, new[] { 1000, 1 } }, { 2, new[] { 5000, 2 } } };
		// wheel
		public int FreeSpins = 1, WheelCost = 100, Spins, Jackpot2nd;
		// alliance
		public long AllianceId;
		public string AllianceName;
		public Dictionary<long, List<Comment>> Comments = new Dictionary<long, List<Comment>>();
		public Dictionary<long, int> Titles = new Dictionary<long, int>();
		public List<Building> Buildings = new List<Building> { new Building { building_objid = 501, building_typeid = 1, x = 100, y = 120, building_value = 0 } };
		// merchant, gifts, castle, payments
		public List<MerchantItem> Merchant = new List<MerchantItem> {
			new MerchantItem { id = 1, item_id = 10001, count = 2, price = 100, coin_type = 1 },
			new MerchantItem { id = 2, item_id = 10201, count = 1, price = 500, coin_type = 2 } };
		public int GiftStatus = 1;
		public Dictionary<int, int> Achievements = new Dictionary<int, int> { { 1, 1 }, { 2, 0 } };
		public List<Pack> Packs = new List<Pack>();
		public List<string> Orders = new List<string>();

		private readonly Dictionary<int, Func<JsonData, object>> apis = new Dictionary<int, Func<JsonData, object>>();
		private string gameServer;

		public static int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		public Player(string files)
		{
			foreach (Dictionary<string, string> r in Csv(files, "GDS_monster_game.csv"))
				MonsterGds[Int(r, "ID")] = new[] { Int(r, "HP"), Int(r, "CONSUME") };
			// Gold packs (type 3) hold gold only; the others also gift items ({type 1, id, count}), more with their bonus.
			foreach (Dictionary<string, string> r in Csv(files, "GDS_iap_random.csv"))
				Packs.Add(new Pack { iap_id = Int(r, "iap_id"), gold = Int(r, "gold"), limit_left = 3,
					gifts = Int(r, "iap_type") == 3 ? new List<int[]>() : new List<int[]> { new[] { 1, 10001, Int(r, "iap_value") / 10 }, new[] { 1, 10201, 1 } } });
			if (Packs.Count == 0) Packs.Add(new Pack { iap_id = 9901, gold = 500, limit_left = 3 });
			MonHp = MonsterGds[MonType][0];

			// sign-in and start-up
			apis[10001] = LineLogin;
			apis[10002] = d => { CheckToken(d); return new { player_config = Config(), player_resource = Resource, city_info = new { yields = Yields, burn_end_time = BurnEnd }, server_time = Now }; };
			apis[10003] = d => { CheckToken(d); return new { result = 1 }; };
			apis[13001] = d => new { workers = new object[0] };
			apis[13008] = d => { List<object> rows = new List<object>(); foreach (var kv in Inventory) rows.Add(new { item_id = kv.Key, count = kv.Value }); return new { inventory = rows }; };
			apis[13090] = d => new { buff_list = new[] { new { buff_id = 1, type = 101, end_time = Now + 3600 } } };
			apis[13110] = d => new { skills = new Dictionary<string, int> { { "1001", 1 }, { "2001", 1 } } };
			apis[13120] = d => new { techs = new Dictionary<string, int> { { "101", 1 } } };
			apis[13151] = d => new { mission_list = new[] { new { mission_id = 1, status = 0, progress = 0 } } };
			apis[16090] = d => new { refresh = Now + 3600, list = new[] { new { mission_id = 301, status = 0, progress = 0 } }, gds_list = new[] { 301, 302 } };
			// post-load requests of the main scene (MainGame) and the throne
			for (int api = 16100; api <= 16112; api++) apis[api] = d => new { result = 1 };
			apis[16200] = d => new { status = 1, king_id = 0, king_name = "", end_time = Now + 86400 };
			apis[12010] = ChangeName;
			apis[18001] = Payment;
			apis[18002] = d => new { iap_list = Packs };
			// rewards and castle
			apis[13200] = d => new { server_gift = Gift() };
			apis[13201] = d => {
				if (GiftStatus != 1) throw new Refused(13201, "server.error.gift.claimed");
				GiftStatus = 2;
				return new { server_gift = Gift(), inventory = Give(10002, 3) };
			};
			apis[13210] = d => new { achievement_list = AchievementList() };
			apis[13211] = d => {
				int aid = Int(d, "aid"), status;
				if (!Achievements.TryGetValue(aid, out status) || status != 1) throw new Refused(13211, "server.error.achievement.unclaimable");
				Achievements[aid] = 2;
				return new { achievement_list = AchievementList(), rewards = new { inventory = Give(10001, 2) } };
			};
			// world map
			apis[14001] = d => new { fte_pos = new { x = 120 + Int(d, "obj_type"), y = 80 + Int(d, "obj_level") }, views = new[] { new { x = 120, y = 80, type = 1, end_time = Now + 600 } } };
			apis[14010] = d => {
				Bookmark b = new Bookmark { id = Bookmarks.Count == 0 ? 1 : Bookmarks[Bookmarks.Count - 1].id + 1 };
				Bookmarks.Add(Fill(b, d));
				b.kingdomId = Int(d, "world_id");
				return new { bookmark_info = b };
			};
			apis[14011] = d => new { bookmark_info = Fill(FindBookmark(Long(d, "id")), d) };
			apis[14012] = d => new { bookmark_list = Bookmarks };
			apis[14013] = d => {
				List<Bookmark> gone = new List<Bookmark>();
				foreach (JsonData id in d["id"]) gone.Add(FindBookmark(Long(id)));
				foreach (Bookmark b in gone) Bookmarks.Remove(b);
				return new { result = gone.Count };
			};
			apis[14020] = d => { KingFlag = Int(d, "flag"); return new { result = 1 }; };
			apis[14030] = d => new { merchant_status_in_city = new { gen_id = 7001, coc_id = 1, status = 1, start_time = Now - 60, end_time = Now + 3600 }, merchant_saled_list = Merchant };
			apis[14031] = Exchange;
			apis[16106] = apis[14001];
			apis[16113] = apis[14030];
			// alliance
			apis[15001] = d => {
				if (AllianceId != 0) throw new Refused(15001, "server.error.alliance.joined");
				if (Str(d, "name") == "") throw new Refused(15002, "server.error.alliance.name");
				AllianceId = 3001;
				AllianceName = Str(d, "name");
				return new { alliance = new { id = AllianceId, name = AllianceName, tag = Str(d, "tag"), lang = Str(d, "lang"), icon = Str(d, "icon"), leader_id = UserId, member_count = 1 }, player_config = Config() };
			};
			apis[15010] = d => CommentList(Long(d, "allianceid"));
			apis[15011] = d => {
				List<Comment> list = CommentsOf(Long(d, "allianceid"));
				list.Add(new Comment { number = list.Count + 1, pid = UserId, name = Name, content = Str(d, "content"), time = Now });
				return CommentList(Long(d, "allianceid"));
			};
			apis[15012] = d => {
				Comment c = CommentsOf(Long(d, "allianceid")).Find(x => x.number == Int(d, "number"));
				if (c == null) throw new Refused(15012, "server.error.comment.unknown");
				if (Int(d, "attr") == 1) c.like++;
				if (Int(d, "attr") == 2) c.dislike++;
				return c;
			};
			apis[15020] = d => { InAlliance(); Titles[Long(d, "target_id")] = Int(d, "title"); return TitleList(); };
			apis[15021] = d => {
				InAlliance();
				if (!Titles.Remove(Long(d, "target_id"))) throw new Refused(15021, "server.error.title.unknown");
				return TitleList();
			};
			apis[15030] = d => {
				List<object> list = new List<object>();
				for (int id = 3; id >= 1; id--)
					if (Long(d, "his_id") == 0 || id < Long(d, "his_id")) list.Add(new { his_id = id, time = Now - id * 3600, attacker = "Lord" + id, defender = Name, result = id % 2 });
				return new { history_list = list };
			};
			apis[15040] = d => new { is_leader = AllianceId != 0 ? 1 : 0, leader_pos = new { x = 100, y = 100 }, recommend_pos = new { x = 104, y = 98 }, player_config = Config() };
			apis[15041] = d => new { member_pos_list = new[] { new { pid = UserId, name = Name, x = 100, y = 100 } }, merchant_xys = new[] { new { x = 110, y = 90, type = 2, end_time = Now + 3600 } } };
			apis[15050] = d => {
				List<int> types = new List<int>();
				if (d != null && d.ContainsKey("building_type")) foreach (JsonData t in d["building_type"]) types.Add((int)t);
				return new { buildings = Buildings.FindAll(b => types.Count == 0 || types.Contains(b.building_typeid)) };
			};
			apis[15051] = d => new { detail = FindBuilding(Long(d, "building_objid")) };
			apis[15052] = d => {
				Building b = Buildings.Find(x => x.building_objid == Long(d, "building_objid"));
				if (b == null) Buildings.Add(b = new Building { building_objid = 500 + Buildings.Count + 1 });
				b.building_typeid = Int(d, "building_typeid");
				b.x = Int(d, "x");
				b.y = Int(d, "y");
				if (Int(d, "use_gold") == 1) Spend("gold", 100);
				return new { buildings = new[] { b }, player_config = Config(), player_resource = Resource };
			};
			apis[15053] = d => { Building b = FindBuilding(Long(d, "building_objid")); b.status = 1; return new { detail = b }; };
			// messages
			apis[17001] = d => { foreach (JsonData id in d["message_list"]) ReadMessages.Add(Long(id)); return new { result = ReadMessages.Count }; };
			// cave monster
			apis[19001] = d => new { cave_mon = Cave() };
			apis[19002] = Attack;
			apis[19003] = d => {
				int mode = Int(d, "to_mode");
				if (mode == 1 && !States.Contains(5)) throw new Refused(35013, "server.error.cavemonster.premium");
				if (Chests.Count > 0) throw new Refused(35005, "server.error.cavemonster.chests");
				AttackMode = mode;
				MonType = mode == 1 ? 2 : 1;
				MonHp = MonsterGds[MonType][0];
				return new { cave_mon = Cave() };
			};
			apis[19004] = d => {
				Chest c = Chests.Find(x => x.no == Int(d, "no"));
				if (c == null || c.slot_id != 0 || Chests.Exists(x => x.slot_id == Int(d, "slot_id"))) throw new Refused(35003, "server.error.cavemonster.chest");
				c.slot_id = Int(d, "slot_id");
				if (AttackMode == 0 || c.item_id == -1) CanClaim = 1;
				return new { cave_mon = Cave() };
			};
			apis[19005] = Claim;
			// wheel of fortune
			apis[19010] = d => new { free_count = FreeSpins, cost = WheelCost, jackpot = 10000, jackpot_2nd_active = Jackpot2nd };
			apis[19011] = d => {
				if (FreeSpins > 0) FreeSpins--;
				else Spend("gold", WheelCost);
				int slot = Spins++ % 8;
				return new { slot = slot, item = Give(10001, slot + 1), player_resource = Resource };
			};
			apis[19012] = d => {
				if (Jackpot2nd == 1) throw new Refused(19012, "server.error.wheel.active");
				Spend("gold", WheelCost * 5);
				Jackpot2nd = 1;
				return new { item = Give(10201, 1), player_resource = Resource };
			};
		}

		/// <summary>The reply's data for api, or Refused. gameServer: the address the line server hands out.</summary>
		public object Handle(int api, JsonData data, string gameServer)
		{
			this.gameServer = gameServer;
			Func<JsonData, object> f;
			if (!apis.TryGetValue(api, out f)) throw new Refused(1, "server.error.api.unknown");
			return f(data);
		}

		private object LineLogin(JsonData d)
		{
			if (Str(d, "mobile_id") == "") throw new Refused(10010, "server.error.login.device");
			if (Long(d, "user_id") != 0 && Long(d, "user_id") != UserId) throw new Refused(20064, "server.error.login.account");
			Token = Guid.NewGuid().ToString("N");
			return new { game_server = gameServer, token = Token, user_id = UserId, kid = 1 };
		}

		private void CheckToken(JsonData d)
		{
			if (Token == null || Str(d, "token") != Token) throw new Refused(20064, "server.error.login.token");
		}

		private object Config()
		{
			return new { user_id = UserId, name = Name, avatar = Avatar, level = Level, exp = 120, power = 3000, vip = 1, fte = 1, silence_end_time = 0, states = States };
		}

		private object ChangeName(JsonData d)
		{
			string name = Str(d, "name");
			if (name.Length < 3 || name == Name) throw new Refused(12001, "server.error.name.invalid");
			Dictionary<string, int> inventory = new Dictionary<string, int>();
			if (Int(d, "gold") > 0) Spend("gold", Int(d, "gold"));
			else if (Count(RENAME) == 0) throw new Refused(12003, "server.error.name.noitem");
			else inventory = Give(RENAME, -1);
			Name = name;
			return new { inventory = inventory, player_config = Config(), player_resource = Resource };
		}

		/// <summary>A store receipt credits its pack once per order.</summary>
		private object Payment(JsonData d)
		{
			Pack p = FindPack(Int(d, "iap_id"));
			if (Str(d, "receipt") == "") throw new Refused(10002, "server.error.payment.receipt");
			return new { rewards = new { inventory = Credit(p, Str(d, "transaction_id")), player_resource = Resource } };
		}

		/// <summary>The platform's payment server tells of a paid order ({iap_id, order_id}): its pack is credited once.</summary>
		public void Paid(JsonData d)
		{
			Credit(FindPack(Int(d, "iap_id")), Str(d, "order_id"));
		}

		private Pack FindPack(int iapId)
		{
			Pack p = Packs.Find(x => x.iap_id == iapId);
			if (p == null) throw new Refused(10001, "server.error.payment.pack");
			return p;
		}

		/// <summary>An order's credit: the pack's gold and gifts, one of its limit. Answers the gifts' new counts.</summary>
		private Dictionary<string, int> Credit(Pack p, string order)
		{
			if (Orders.Contains(order)) throw new Refused(10003, "server.error.payment.duplicate");
			if (p.limit_left <= 0) throw new Refused(10005, "server.error.payment.soldout");
			Orders.Add(order);
			p.limit_left--;
			Resource["gold"] += p.gold;
			Dictionary<string, int> got = new Dictionary<string, int>();
			foreach (int[] gift in p.gifts)
			{
				Give(gift[1], gift[2]);
				got[gift[1].ToString()] = Count(gift[1]);
			}
			return got;
		}

		private object Exchange(JsonData d)
		{
			MerchantItem m = Merchant.Find(x => x.id == Int(d, "merchant_item_id"));
			if (m == null || m.saled == 1) throw new Refused(14031, "server.error.merchant.item");
			Spend(m.coin_type == 1 ? "gold" : "silver", m.price);
			m.saled = 1;
			return new { rewards = new { inventory = Give(m.item_id, m.count), player_config = Config(), player_resource = Resource }, merchant_saled_list = Merchant };
		}

		/// <summary>Costs the mode's swords (premium: ten times CONSUME) unless the free attack is ready (again at the next UTC day) and gives an item, two in premium; the monster's fall deals the chests.</summary>
		private object Attack(JsonData d)
		{
			if (Chests.Count > 0) throw new Refused(35002, "server.error.cavemonster.dead");
			if (FreeAt > Now)
			{
				int cost = MonsterGds[MonType][1] * (AttackMode == 1 ? 10 : 1);
				if (Count(SWORD) < cost) throw new Refused(35001, "server.error.cavemonster.swords");
				Give(SWORD, -cost);
			}
			else FreeAt = (Now / 86400 + 1) * 86400;
			MonHp = Math.Max(0, MonHp - MonsterGds[MonType][0] / 4);
			Dictionary<string, int> got = new Dictionary<string, int>();
			foreach (int item in AttackMode == 1 ? new[] { 10002, 10201 } : new[] { 10001 })
			{
				Give(item, 1);
				got[item.ToString()] = 1;
			}
			if (MonHp == 0)
			{
				if (AttackMode == 0) Chests.Add(new Chest { no = 1, item_id = 10001, item_num = 5 });
				else
				{
					Chests.Add(new Chest { no = 1, item_id = 10002, item_num = 5 });
					Chests.Add(new Chest { no = 2, item_id = 10201, item_num = 1 });
					Chests.Add(new Chest { no = 3, item_id = -1 });
				}
			}
			return new { cave_mon = Cave(), rewards = got };
		}

		private object Claim(JsonData d)
		{
			if (CanClaim != 1) throw new Refused(35004, "server.error.cavemonster.claim");
			Dictionary<string, int> got = new Dictionary<string, int>();
			foreach (Chest c in Chests)
			{
				if (c.slot_id == 0 || c.item_id <= 0) continue;
				Give(c.item_id, c.item_num);
				got[c.item_id.ToString()] = c.item_num;
			}
			Chests.Clear();
			CanClaim = 0;
			MonHp = MonsterGds[MonType][0];
			return new { cave_mon = Cave(), rewards = got };
		}

		private object Cave()
		{
			List<Dictionary<string, int>> rewards = new List<Dictionary<string, int>>();
			foreach (Chest c in Chests) rewards.Add(new Dictionary<string, int> { { "no", c.no }, { "item_id", c.item_id }, { "item_num", c.item_num }, { "slot_id", c.slot_id } });
			return new { mon_type_id = MonType, mon_hp = MonHp, attack_mode = AttackMode, swords = Count(SWORD), free_left_seconds = Math.Max(0, FreeAt - Now), can_claim = CanClaim, rewards = rewards };
		}

		private object Gift()
		{
			return new { id = 1, status = GiftStatus, items = new Dictionary<string, int> { { "10002", 3 } } };
		}

		private List<object> AchievementList()
		{
			List<object> list = new List<object>();
			foreach (var kv in Achievements) list.Add(new { aid = kv.Key, status = kv.Value });
			return list;
		}

		private List<Comment> CommentsOf(long alliance)
		{
			List<Comment> list;
			if (!Comments.TryGetValue(alliance, out list)) Comments[alliance] = list = new List<Comment>();
			return list;
		}

		private object CommentList(long alliance)
		{
			return new { allianceid = alliance, page = 0, comment_list = CommentsOf(alliance) };
		}

		private void InAlliance()
		{
			if (AllianceId == 0) throw new Refused(15020, "server.error.alliance.none");
		}

		private object TitleList()
		{
			List<object> list = new List<object>();
			foreach (var kv in Titles) list.Add(new { title = kv.Value, pid = kv.Key, name = "Lord" + kv.Key });
			return new { title_list = list };
		}

		private Building FindBuilding(long id)
		{
			Building b = Buildings.Find(x => x.building_objid == id);
			if (b == null) throw new Refused(15051, "server.error.building.unknown");
			return b;
		}

		private Bookmark FindBookmark(long id)
		{
			Bookmark b = Bookmarks.Find(x => x.id == id);
			if (b == null) throw new Refused(14011, "server.error.bookmark.unknown");
			return b;
		}

		private static Bookmark Fill(Bookmark b, JsonData d)
		{
			b.x = Int(d, "x");
			b.y = Int(d, "y");
			b.name = Str(d, "name");
			b.type = Int(d, "type");
			return b;
		}

		public int Count(int item)
		{
			int n;
			return Inventory.TryGetValue(item, out n) ? n : 0;
		}

		/// <summary>Adds n of an item; the answer holds its new count, as the client's ChangePlayerItems takes it.</summary>
		private Dictionary<string, int> Give(int item, int n)
		{
			Inventory[item] = Count(item) + n;
			return new Dictionary<string, int> { { item.ToString(), Inventory[item] } };
		}

		private void Spend(string resource, long n)
		{
			if (Resource[resource] < n) throw new Refused(10020, "server.error.resource." + resource);
			Resource[resource] -= n;
		}

		private static JsonData Get(JsonData d, string k)
		{
			return d != null && d.IsObject && d.ContainsKey(k) ? d[k] : null;
		}

		private static long Long(JsonData v)
		{
			if (v == null) return 0;
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (long)v;
			if (v.IsDouble) return (long)(double)v;
			long n;
			return v.IsString && long.TryParse((string)v, out n) ? n : 0;
		}

		private static long Long(JsonData d, string k) { return Long(Get(d, k)); }
		private static int Int(JsonData d, string k) { return (int)Long(Get(d, k)); }
		private static string Str(JsonData d, string k) { JsonData v = Get(d, k); return v == null ? "" : v.IsString ? (string)v : v.ToJson(); }
		private static int Int(Dictionary<string, string> row, string k) { int n; return row.ContainsKey(k) && int.TryParse(row[k], out n) ? n : 0; }

		/// <summary>Rows of a GDS table under files/gds, by column name; none when it is missing.</summary>
		private static List<Dictionary<string, string>> Csv(string files, string name)
		{
			List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
			string path = Path.Combine(files, "gds", name);
			if (!File.Exists(path)) return rows;
			string[] lines = File.ReadAllLines(path);
			string[] head = lines.Length > 0 ? lines[0].Split(',') : new string[0];
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split(',');
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < head.Length && c < cells.Length; c++) row[head[c].Trim()] = cells[c].Trim();
				rows.Add(row);
			}
			return rows;
		}
	}
}
