// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class SkillLevelGDS {
	public int ID;
	public int LEVEL;
	public int MAX_LEVEL;
	public string DESC;
	public string ICON;
	public int REQ_SKILL_1;
	public int REQ_SKILL_1_LV;
	public int REQ_SKILL_2;
	public int REQ_SKILL_2_LV;
	public int PROPERTY;
	public int VALUE;
}
