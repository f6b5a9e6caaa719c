using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GKClient;
using GKServer;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;
using static Game.Tests.TestKit;

namespace Game.Tests
{
	public class DataRuleTests : IDisposable
	{
		class Row { public int ID; public string NAME; public float RATE; public bool ON; }

		readonly string oldData = Environment.GetEnvironmentVariable("GK_DATA_PATH");
		readonly string dataDir = Path.Combine(Path.GetTempPath(), "tdata-" + Guid.NewGuid().ToString("N"));

		public DataRuleTests()
		{
			Clean();
			// An empty cache: only the shipped tables load.
			Environment.SetEnvironmentVariable("GK_DATA_PATH", dataDir);
			VersionSystem.Instance.Clear();
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GK_DATA_PATH", oldData);
			VersionSystem.Instance.Clear();
			if (Directory.Exists(dataDir))
				Directory.Delete(dataDir, true);
		}

		// Loads the shipped tables the way the game does: GDSManager.Load polled on engine frames.
		static GDSManager LoadGds()
		{
			Reg(new StartUpProxy());
			GDSManager gds = Reg(new GDSManager());
			new GameObject("coroutines").AddComponent<CoroutineSystem>();
			bool done = false;
			gds.Load(delegate { done = true; });
			Assert.True(EngineHost.RunUntil(() => done, 5f));
			return gds;
		}

		[Fact]
		// Each loading step set once in enum order reports rising progress ending at 100 on LOADING_OK.
		public void StartUpProgressRisesToHundred()
		{
			StartUpProxy proxy = Reg(new StartUpProxy());
			Catch c = Listen(LoadingNotication.NAME);
			foreach (LoadingStep s in Enum.GetValues(typeof(LoadingStep)))
				proxy.LoadingStep = s;
			List<LoadingNotication> got = c.got.Cast<LoadingNotication>().ToList();
			Assert.Equal(Enum.GetValues(typeof(LoadingStep)).Length, got.Count);
			Assert.True(got[0].percent > 0);
			for (int i = 1; i < got.Count; i++)
				Assert.True(got[i].percent > got[i - 1].percent, "progress must rise at " + got[i].step);
			Assert.Equal(100, got[got.Count - 1].percent);
			Assert.Equal("loading_ok", got[got.Count - 1].step);
			Assert.Equal(LoadingStep.LOADING_OK, proxy.LoadingStep);
		}

		[Fact]
		// Columns go to same-named fields whatever their order, converted; unknown columns are skipped, empty cells default.
		public void CsvMapFillsFieldsByHeader()
		{
			List<Row> rows = new CSVMap().loadCsvFromString<Row>("NAME,X,RATE,ID,ON\r\n\"a,b\",zz,1.5,7,1\r\n,,,8,\n");
			Assert.Equal(2, rows.Count);
			Assert.Equal("a,b", rows[0].NAME);
			Assert.Equal(1.5f, rows[0].RATE);
			Assert.Equal(7, rows[0].ID);
			Assert.True(rows[0].ON);
			Assert.Null(rows[1].NAME);
			Assert.Equal(0f, rows[1].RATE);
			Assert.Equal(8, rows[1].ID);
			Assert.False(rows[1].ON);
		}

		[Fact]
		// Level rows group by skill id (the last group too); building levels clamp to 1..30 from the building's own
		// level-1 row; an unknown building is ground.
		public void GdsGroupsLevelsClampsAndFallsBack()
		{
			Catch c = Listen(LoadingNotication.NAME);
			GDSManager gds = LoadGds();
			Assert.Equal(new[] { "1001", "1002", "2001", "2002" }, gds.skillLevelGDS.Keys.OrderBy(k => k));
			Assert.Equal(3, gds.skillLevelGDS["1001"].Count);
			Assert.Equal(2, gds.skillLevelGDS["2002"].Count);
			Assert.Equal(-20, gds.skillLevelGDS["2002"][2].VALUE);
			Assert.Equal(2, gds.skillGDS["2001"].TYPE);
			// The slow tables report their loading steps.
			Assert.Contains(c.got, n => ((LoadingNotication)n).step == "loading_gds_skill_level");

			// Put another building's 30 rows first, so building 1 starts at index 30.
			gds.buildingLevelGDS.InsertRange(0, Enumerable.Range(1, 30).Select(l => new BuildingLevelGDS { ID = 7, LEVEL = l }));
			BuildingLevelGDS b = gds.GetBuildingLevelGDS(1, 5);
			Assert.Equal(1, b.ID);
			Assert.Equal(5, b.LEVEL);
			Assert.Equal(1, gds.GetBuildingLevelGDS(1, 0).LEVEL);
			Assert.Equal(30, gds.GetBuildingLevelGDS(1, 99).LEVEL);
			Assert.Equal(7, gds.GetBuildingLevelGDS(7, 99).ID);
			List<BuildingLevelGDS> all = gds.GetBuildingLevels(1);
			Assert.Equal(30, all.Count);
			Assert.All(all, r => Assert.Equal(1, r.ID));
			Assert.Equal("castle", gds.FindBuildingType(1));
			Assert.Equal("ground", gds.FindBuildingType(999));
			Assert.Null(gds.GetItemGDS(999));
		}

		[Fact]
		// InitStoreCommand groups the store by TAB (ascending) sorted by ORDER, puts HOT_NUM > 0 rows in tab 0 by hotNum,
		// then moves on to the skill step.
		public void StoreTabsAndHotList()
		{
			LoadGds();
			StoreProxy store = Reg(new StoreProxy());
			Catch c = Listen("gdsSkillNotification");
			Facade.Instance.RegisterCommand("initStoreNotification", typeof(InitStoreCommand));
			Facade.Instance.SendNotification(new DefaultNotication("initStoreNotification"));
			Dictionary<int, List<StoreVO>> map = store.storeMap;
			Assert.Equal(new[] { StoreProxy.HOT_TAB, 1, 2 }, map.Keys);
			Assert.Equal(new[] { 4, 1 }, map[StoreProxy.HOT_TAB].Select(s => s.id));
			Assert.Equal(new[] { 1, 2 }, map[1].Select(s => s.id));
			Assert.Equal(new[] { 3, 4, 5 }, map[2].Select(s => s.id));
			Assert.NotSame(map[StoreProxy.HOT_TAB][0], map[2][1]);
			Assert.Equal(50, store.getStorePrice(4));
			Assert.Equal(0, store.getStorePrice(999));
			Assert.Single(c.got);
		}

		[Fact]
		// Seeding merges by type, level 0 removes, null clears; property effects follow the level; points are level sums.
		public void SkillSeedMergesRemovesAndMovesEffects()
		{
			LoadGds();
			PropertyProxy prop = Reg(new PropertyProxy());
			SkillProxy skills = Reg(new SkillProxy());
			Catch c = Listen("player_skill_change");
			skills.SeedPlayerSkills(new Dictionary<string, int> { { "1001", 2 } });
			skills.SeedPlayerSkills(new Dictionary<string, int> { { "2001", 2 } });
			Assert.Equal(2, skills.normalSkillPoints);
			Assert.Equal(2, skills.monsterSkillPoints);
			Assert.True(skills.isPlayerMonsterSkill("2001"));
			Assert.Equal(2, skills.getPlayerSkillLevel("1001"));
			Assert.Equal(120f, prop.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			skills.SeedPlayerSkills(new Dictionary<string, int> { { "2001", 0 } });
			Assert.False(skills.isPlayerMonsterSkill("2001"));
			Assert.Equal(0, skills.monsterSkillPoints);
			Assert.Equal(100f, prop.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			skills.SeedPlayerSkills(null);
			Assert.Empty(skills.getPlayerNormalSkills());
			Assert.Equal(0, skills.normalSkillPoints);
			Assert.Equal(4, c.got.Count);
		}

		[Fact]
		// Reset keeps, changes and drops skills to match the server list; locks need every prerequisite level for an
		// unlearned skill; grades come from the name's suffix.
		public void SkillResetLockAndGrade()
		{
			LoadGds();
			PropertyProxy prop = Reg(new PropertyProxy());
			SkillProxy skills = Reg(new SkillProxy());
			skills.SeedGdsSkills();
			skills.SeedPlayerSkills(new Dictionary<string, int> { { "1001", 1 }, { "2001", 1 } });
			Assert.True(skills.isSkillLock("1002", 0));
			Assert.False(skills.isSkillLock("1002", 1));
			Assert.False(skills.isSkillLock("2002", 0));

			skills.ResetPlayerSkills(new Dictionary<string, int> { { "1001", 2 } });
			Assert.Equal(2, skills.getPlayerNormalSkillLevel("1001"));
			Assert.False(skills.isPlayerMonsterSkill("2001"));
			Assert.Equal(2, skills.normalSkillPoints);
			Assert.Equal(0, skills.monsterSkillPoints);
			Assert.Equal(100f, prop.GetProperty1(PropertyConstants.HERO_ATTACK_STREAK, 100));
			Assert.False(skills.isSkillLock("1002", 0));
			Assert.True(skills.isSkillLock("2002", 0));
			skills.SeedPlayerSkills(new Dictionary<string, int> { { "1001", 0 }, { "2001", 1 } });
			Assert.True(skills.isSkillLock("2002", 0));

			Assert.Equal(1, skills.getSkillVO("1001", 0).level);
			Assert.Null(skills.getSkillVO("999", 1));
			Assert.Equal(3, skills.getSkillMaxLevel("1001"));
			Assert.Equal(5, skills.getGrade("a.v"));
			Assert.Equal(4, skills.getGrade("a.IV"));
			Assert.Equal(3, skills.getGrade("fire.iii"));
			Assert.Equal(3, skills.getGrade("x.advance.iii"));
			Assert.Equal(2, skills.getGrade("x.advance.i"));
			Assert.Equal(2, skills.getGrade("a.ii"));
			Assert.Equal(1, skills.getGrade("a.i"));
			Assert.Equal(0, skills.getGrade("plain"));
		}

		[Fact]
		// Unlisted avatars share the default model; the streak runs an hour from its start; its value falls back to the
		// last row and passes the property; each avatar pools at most 6 models, reused newest first.
		public void MonsterAvatarStreakAndPool()
		{
			GDSManager gds = LoadGds();
			PropertyProxy prop = Reg(new PropertyProxy());
			MonsterProxy mp = Reg(new MonsterProxy());
			Assert.Equal(3, mp.getRealAvatar(3));
			Assert.Equal(MonsterProxy.AVATAR_DEFAULT, mp.getRealAvatar(5));

			Assert.Equal(0, mp.getHeroAttackStreakLeftTime(0));
			int now = Settings.ServerTime;
			Assert.InRange(mp.getHeroAttackStreakLeftTime(now - 1000), 2599, 2600);
			Assert.Equal(0, mp.getHeroAttackStreakLeftTime(now - 5000));

			Assert.Equal(0, mp.getHeroAttackStreakValue(0));
			Assert.Equal(10, mp.getHeroAttackStreakValue(2));
			Assert.Equal(30, mp.getHeroAttackStreakValue(99));
			prop.addUpdateEffect(2001, 1, PropertySourceConstants.SKILL);
			Assert.Equal(11, mp.getHeroAttackStreakValue(2));
			gds.heroAttackStreakGDS = new List<HeroAttackStreakGDS>();
			Assert.Equal(0, mp.getHeroAttackStreakValue(2));

			GameObject holder = new GameObject("holder");
			List<Monster> made = new List<Monster>();
			for (int i = 0; i < 7; i++) {
				Monster m = new GameObject("m" + i).AddComponent<Monster>();
				m.transform.parent = holder.transform;
				made.Add(m);
				mp.addMonsterToPool(5, m);
			}
			EngineHost.Frame();
			Assert.All(made.Take(6), m => Assert.False(m.gameObject.activeSelf));
			Assert.Null(made[0].transform.parent);
			Assert.True(made[6] == null, "the 7th model of one avatar must be destroyed");
			Monster got = null;
			mp.loadMonsterFromPool(99, holder.transform, m => got = m);
			Assert.Same(made[5], got);
			Assert.True(got.gameObject.activeSelf);
			Assert.Same(holder.transform, got.transform.parent);
		}

		[Fact]
		// Change rewards are new counts minus held counts; once seeded the inventory holds the new counts.
		public void RewardsChangeCount()
		{
			ItemProxy items = Reg(new ItemProxy());
			GameRewardsProxy rewards = Reg(new GameRewardsProxy());
			items.ChangePlayerItems(new Dictionary<string, int> { { "10001", 5 }, { "10002", 3 } });
			ApiReceiveRewardsVO vo = new ApiReceiveRewardsVO { inventory = new Dictionary<string, int> { { "10001", 8 }, { "10002", 3 }, { "10301", 2 } } };
			Dictionary<string, int> diff = rewards.GetChangeRewards(vo);
			Assert.Equal(3, diff["10001"]);
			Assert.Equal(0, diff["10002"]);
			Assert.Equal(2, diff["10301"]);
			rewards.SeedRewards(vo);
			Assert.Equal(8, items.getPlayerItemCount(10001));
			Assert.All(rewards.GetChangeRewards(vo).Values, v => Assert.Equal(0, v));
			Assert.Empty(rewards.GetChangeRewards(new ApiReceiveRewardsVO()));
		}
	}
}
