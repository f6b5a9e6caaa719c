/*
 * The constructor does all the work. It indexes the skill level table by id and then by level,
 * copies the two prerequisite pairs and the icon, and translates the description key once.
 */
using SELSAVIO.I18N;

namespace GKClient
{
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
			// The icon name is appended as it is, so an icon of x gives Textures/skill/ico/x.
			return "Textures/skill/ico/" + icon;
		}
	}
}
