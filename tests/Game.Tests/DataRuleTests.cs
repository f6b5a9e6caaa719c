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
