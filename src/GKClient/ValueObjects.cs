using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GKServer;
using SELSAVIO.I18N;

namespace GKClient
{
	public enum ALERT_LEVEL
	{
		NOTICE,
		ERROR
	}

	/// <summary>Numbered as in HelperConstants.</summary>
	public enum WorkerType
	{
		BUILDING = 1,
		MARCH = 4
	}

	/// <summary>A timed job of the city: a building, research, training or a march to x,y.</summary>
	public class Worker
	{
		public long id;
		public WorkerType type;
		public int x;
		public int y;
		public int endTime;
	}

	public class CityVO
	{
		public List<Worker> workers = new List<Worker>();
		/// <summary>Amounts held and hourly yields, by resource.</summary>
		public Dictionary<ResourceConstants, long> resources = new Dictionary<ResourceConstants, long>();
		public Dictionary<ResourceConstants, long> yields = new Dictionary<ResourceConstants, long>();
		/// <summary>Server time when the city stops burning; 0 when it is not burning.</summary>
		public int burnEndTime;
		public List<AllianceCommentVO> allianceComments = new List<AllianceCommentVO>();
	}

	public class AllianceVO
	{
		public ApiAlliance info;
		public List<object> members;
		public List<ApiAllianceTitle> titles = new List<ApiAllianceTitle>();

		public AllianceVO(ApiAlliance info, List<object> members)
		{
			this.info = info;
			this.members = members;
		}

		/// <summary>The list replaces the held titles; null clears them.</summary>
		public void SeedTitleList(List<ApiAllianceTitle> titles)
		{
			this.titles = titles ?? new List<ApiAllianceTitle>();
		}
	}

	/// <summary>Sent to and read from the server as it is, so the fields keep the wire names.</summary>
	public class BookMarkVO
	{
		public long id;
		public int kingdomId;
		public string name;
		public BookMarkType type;
		public int x;
		public int y;
	}

	public class CastleAchievementVO
	{
		public int aid;
		public int status;
	}

	public class MapMerchantVO
	{
		public long id;
		/// <summary>Negative for the merchant in the player's own city.</summary>
		public long obj_id = -1;
		public int coc_id;
		public MapMerchantStatus status;
		public int startTime;
		public int endTime;
	}

	public class MapCellVO
	{
		public long obj_id;
		public MapMerchantVO merchant;
	}

	public class MessageSummaryVO
	{
	}

	public class PlayerAvatarVO
	{
	}

	public class PlayerVO
	{
		public long id;
		public string name;
		public int avatar;
		public int level;
		public long exp;
		public long power;
		public int vip;
		/// <summary>Player states, e.g. 5 = cave monster advanced mode is active.</summary>
		public List<int> states = new List<int>();
		public bool fteComplete;
		/// <summary>Server time when the chat ban ends; 0 when not banned.</summary>
		public int silenceEndTime;
	}

	public class ServerVO
	{
		public int kid;
		public string kingdomName;
	}

	public class ItemVO
	{
		public int id;
		public int count;

		public ItemVO(int id, int count)
		{
			this.id = id;
			this.count = count;
		}
	}

	public class StoreVO
	{
		public int id;
		public int hotNum;

		public void Seed(StoreGDS gds)
		{
			id = gds.ID;
			hotNum = gds.HOT_NUM;
		}
	}

	/// <summary>One level of a skill, read from the skill tables; desc is translated.</summary>
	public class SkillVO
	{
		public string id;
		public int level;
		public int maxLevel;
		public int reqSkill1;
		public int reqSkill1Lv;
		public int reqSkill2;
		public int reqSkill2Lv;
		public string desc;
		public string icon;

		public SkillVO(string id, int level)
		{
			this.id = id;
			this.level = level;
			SkillLevelGDS gds = GDSManager.Instance.skillLevelGDS[id][level];
			maxLevel = gds.MAX_LEVEL;
			reqSkill1 = gds.REQ_SKILL_1;
			reqSkill1Lv = gds.REQ_SKILL_1_LV;
			reqSkill2 = gds.REQ_SKILL_2;
			reqSkill2Lv = gds.REQ_SKILL_2_LV;
			desc = I18n.T(gds.DESC);
			icon = gds.ICON;
		}

		public string getIcoPath()
		{
			return "Textures/skill/ico/" + icon;
		}
	}

	/// <summary>A map monster or object of GDS_monster; type 2 is a fog tower, 3 a merchant, 4 a merchant station.</summary>
	public class MonsterVO
	{
		public long id;
		public int typeId;
		public int type;
		public string name = "";
		public string desc = "";

		public MonsterVO(long id, int typeId)
		{
			this.id = id;
			this.typeId = typeId;
			MonsterGDS gds;
			if (GDSManager.Instance.monsterGDS.TryGetValue(typeId, out gds))
			{
				type = gds.TYPE;
				name = I18n.T("monster.name." + gds.NAME);
				desc = I18n.T(gds.DESC);
			}
		}
	}

	/// <summary>Reads numbers from the rows of untyped server lists (JSON objects).</summary>
	public static class RowReader
	{
		public static long Long(object row, string key)
		{
			IDictionary d = row as IDictionary;
			if (d == null || !d.Contains(key) || d[key] == null)
				return 0;
			return (long)Convert.ToDouble(d[key].ToString(), CultureInfo.InvariantCulture);
		}

		public static int Int(object row, string key)
		{
			return (int)Long(row, key);
		}
	}
}
