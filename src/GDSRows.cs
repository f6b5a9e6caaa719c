// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.

public class BuildingGDS { public int ID; public string TYPE; }
public class BuildingLevelGDS { public int ID; public int LEVEL; }
public class UnitsGDS { }
public class LocalizationGDS { public string S_KEY; public string S_CONTENT; }
public class StoreGDS { public int ID; public int ITEM_ID; public int TAB; public int ORDER; public int STORE_PRICE; public int HOT_NUM; }
public class ItemGDS { public int ID; public string ICON; }
public class ScoutCostGDS { }
public class BuffGDS { }
public class ResourcesGDS { public int ID; }
public class ResourcesLevelGDS { public int ID; public int RESOURCE_TYPE; public int LEVEL; public int MONSTER_ID; }
public class HeroGDS { }
public class MonsterGDS { public int ID; public string NAME; public string DESC; public int TYPE; }
public class SkillGDS { public int ID; public int TYPE; }
public class SkillLevelGDS {
	public int ID; public int LEVEL; public int MAX_LEVEL; public string DESC; public string ICON;
	public int REQ_SKILL_1; public int REQ_SKILL_1_LV; public int REQ_SKILL_2; public int REQ_SKILL_2_LV;
	public int PROPERTY; public int VALUE;
}
public class ResearchGDS { public int ID; }
public class ResearchLevelGDS { public int ID; public int LEVEL; }
public class TimeResGoldGDS { }
public class HeroAttackStreakGDS { public int ATTACK_STREAK_LEVEL; public int ATTACK_BONUS_RATE; }
public class WishingTreeGDS { }
public class AllianceStoreGDS { }
public class VIPServiceGDS { }
public class VIPLoginPointGDS { }
public class GameConfigGDS { public int ID; public string CONTENT; }
public class AllianceGiftLevelGDS { }
public class ViewConfigGDS { }
public class WordFilterGDS { public string STR_CONTENT; }
public class EquipClassGDS { }
public class EquipGDS { }
public class MaterialGDS { public int MATERIAL_ID; public int MATERIAL_TYPE; }
public class FieldBuildingGDS { public int FIELD_BUILDING_ID; }
public class MerchantGDS { }
public class AdviserGDS { }
public class IapRandomGDS { public int iap_id; public string iap_name; public int iap_type; public int iap_value; public int gold; public string product_id; }
public class ChestGDS { }
public class KingChestGDS { }
public class MonsterGameGDS { public int ID; public string NAME; public int HP; public int CONSUME; }
public class TitleGDS { public int ID; }
public class AllianceBuildingGDS { }
public class AllianceFlagCost { }
public class AllianceResearchLevelGDS { }
public class LevelAchievementGDS { }
public class MerchantStationRewardGDS { }
