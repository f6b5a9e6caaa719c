/*
 * Loads the game's CSV data tables into typed lists and lookup dictionaries held as public fields,
 * and answers lookups against them. Load stores the completion callback, creates the cache
 * directory and a CSVMap, then either starts loading straight away or first downloads every table
 * flagged in VersionSystem. Each downloaded table is written to the cache, and loading starts once
 * the download counter reaches zero. Loading goes through LoadGDS, which maps a table name to its
 * Init method. Each Init sets the shared parser's columns for its row type and reads rows via
 * GetGDS, which picks text or file parsing from the table's attributes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SELSAVIO.MVC;
using System.Text;
using SELSAVIO.I18N;
using System.Linq;

public class GDSManager : Proxy
{
	public new const string NAME = "GDSManager";
	/// <summary>
	/// Single parser shared by every Init method and created in Load, so no table can be read
	/// before Load runs; each Init calls defineColumns for its own row type immediately before
	/// reading.
	/// </summary>
	private CSVMap csv;

	public List<BuildingGDS> buildingGDS;

	public List<BuildingLevelGDS> buildingLevelGDS;

	public List<UnitsGDS> unitsGDS;

	public List<LocalizationGDS> i18nGDS;
	
	public List<StoreGDS> storeGDS;
	
	public Dictionary<int,ItemGDS> itemGDS;

	public List<ScoutCostGDS> scoutCostList;

    public List<BuffGDS> buffGDS;

	public List<ResourcesGDS> resourceGDS;

	public List<ResourcesLevelGDS> resourceLevelGDS;

	/// <summary>
	/// Holds only rows whose ID is 1 to 6, each under its ResourceConstants value; see
	/// InitResourceGDS.
	/// </summary>
	public Dictionary<ResourceConstants,ResourcesGDS> gatheringResource;
	public List<HeroGDS> heroGDS;

	public Dictionary<int,MonsterGDS> monsterGDS;

	public Dictionary<string,SkillGDS> skillGDS;
	/// <summary>
	/// Outer key is the skill ID as text, inner key the level; built by grouping consecutive rows
	/// in InitSkillLevelGDS.
	/// </summary>
	public Dictionary<string,Dictionary<int,SkillLevelGDS>> skillLevelGDS;

	public Dictionary<string,ResearchGDS> researchGDS;
	/// <summary>
	/// Same shape as skillLevelGDS, for research IDs and their levels.
	/// </summary>
	public Dictionary<string,Dictionary<int,ResearchLevelGDS>> researchLevelGDS;

	public List<TimeResGoldGDS> timeResGoldGDS;

	public List<HeroAttackStreakGDS> heroAttackStreakGDS;

	public List<WishingTreeGDS> wishingGDS;

	public List<AllianceStoreGDS> allianceStoreGDS;

	public List<VIPServiceGDS> vipServiceGDS;

	public List<VIPLoginPointGDS> vipLoginPointGDS;

	public List<AllianceGiftLevelGDS> allianceGiftLevelGDS;

	public List<ViewConfigGDS> viewPointsGDS;
	
	/// <summary>
	/// Config row ID mapped to its CONTENT text, stored unparsed.
	/// </summary>
	public Dictionary<int,string> gameconfigGDS;

	public List<EquipClassGDS> equipmentGDS;

	public List<EquipGDS> equipmentBuffGDS;

	public List<MerchantGDS> merchantGDS;

	public List<AdviserGDS> adviserGDS;

	/// <summary>
	/// Keyed by MATERIAL_ID and read through GetMaterialGDS and GetMaterialsGDSByType.
	/// </summary>
	public Dictionary<int,MaterialGDS> equipmentMaterialGDS;

	public Dictionary<int, FieldBuildingGDS> fieldBuildingGDS;

	public List<IapRandomGDS> iapRandomGDS;

	public List<ChestGDS> chestGDS;

	public List<KingChestGDS> kingChestGDS;

	public List<MonsterGameGDS> monsterGameGDS;

	public List<AllianceBuildingGDS> allianceBuildingGDS;

	public List<AllianceFlagCost> allianceFlagCostGDS;

	public Dictionary<int,TitleGDS> titleGDS;
	/// <summary>
	/// Parsed with the same ResearchGDS row type as researchGDS, but kept as a plain list from a
	/// separate table.
	/// </summary>
	public List<ResearchGDS> allianceResearchGDS;
	public List<AllianceResearchLevelGDS> allianceResearchLevelGDS;
	public List<LevelAchievementGDS> levelAchievementGDS;
	public List<MerchantStationRewardGDS> merchantStationRewardGDS;

	public GDSManager() : base(NAME){}
	
	public override void OnRegister()
	{
		base.OnRegister();
	}
	
	public override void OnRemove()
	{
		base.OnRemove();
	}

    /// <summary>
    /// Kept from Load until StartLoadAllGDS passes it to the polling loader, which may be much
    /// later, after all downloads finish.
    /// </summary>
    private Action m_ComplateCallBack;
    public delegate void OnComplateCallBack();

    /// <summary>
    /// Order matters: the callback and parser must be in place before CheckUpgradeGDS, because it
    /// starts loading immediately when nothing needs downloading.
    /// </summary>
    public void Load(Action callback)
    {
        m_ComplateCallBack = callback;
		FileSystem.CreateCacheDir (FileSystem.sub_root_gds);
		csv = new CSVMap();

        this.CheckUpgradeGDS();
    }

	/// <summary>
	/// Maps a table name to its Init method. The five tables that isLongTimeGDS reports also set
	/// StartUpProxy's LoadingStep before parsing. A name that matches no case and is not
	/// GDS.GDS_language does nothing.
	/// </summary>
	public void LoadGDS(string fileName)
	{
		switch( fileName ){
		case "GDS_buffs":
			this.InitBuffGDS();
			break;
		case "GDS_building_levels":
			StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS_BUILDING_LEVEL;
			InitBuildingLevelGDS();
			break;
		case "GDS_buildings":
			InitBuildingGDS();
			break;
		case "GDS_hero":
			InitHeroGDS();
			break;
		case "GDS_hero_attack_streak":
			InitHeroAttackStreakGDS();
			break;
		case "GDS_items":
			InitItemGDS();
			break;
		case "GDS_monster":
			InitMonsterGDS();
			break;
		case "GDS_research":
			InitResearchGDS();
			break;
		case "GDS_research_levels":
			StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS_REAEARCH_LEVEL;
			InitResearchLevelGDS();
			break;
		case "GDS_resource_levels":
			InitResourceLevelGDS();
			break;
		case "GDS_resources":
			InitResourceGDS();
			break;
		case "GDS_scoutCost":
			InitScoutCostGDS();
			break;
		case "GDS_skill":
			InitSkillGDS();
			break;
		case "GDS_skill_levels":
			StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS_SKILL_LEVEL;
			InitSkillLevelGDS();
			break;
		case "GDS_store":
			InitStoreGDS();
			break;
		case "GDS_time_reso_begold":
			InitTimeResGoldGDS();
			break;
		case "GDS_units_levels":
			InitUnitsLevels();
			break;
		case "GDS_wishtree":
			InitWishingTreeGDS();
			break;
		case "GDS_alliance_store":
			InitAllianceStoreGDS();
			break;
		case "GDS_vip_service":
			InitVIPServiceGDS();
			break;
		case "GDS_vip_cwlogin_point":
			InitVIPLoginPointGDS();
			break;
		case "GDS_gameconfig":
			InitGameConfig();
			break;
		case "GDS_alliance_gift_level":
			InitAllianceGiftLevel();
			break;
		case "GDS_view_config":
			InitMapViewPointConfig();
			break;
		case "GDS_filter_char":
			InitWordFilter();
			break;
		case "GDS_equip_class":
			InitEquipment();
			break;
		case "GDS_equip":
			StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS_EQUIP;
			InitEquipmentBuff();
			break;
		case "GDS_equip_material":
			InitEquipmentMaterial();
			break;
		case "GDS_field_building":
			InitFieldBuilding();
			break;
		case "GDS_merchant":
			InitMerchantGDS();
			break;
		case "GDS_adviser":
			InitAdviserGDS();
			break;
		case "GDS_iap_random":
			InitIapRandomGDS();
			break;
		case "GDS_chest":
			InitGDSChest();
			break;
		case "GDS_king_chest":
			InitGDSKingChest();
			break;
		case "GDS_monster_game":
			InitMonsterGameGDS();
			break;
		case "GDS_title":
			InitTitleGDS();
			break;
		case "GDS_alliance_building":
			InitAllianceBuildingGDS();
			break;
		case "GDS_alliance_flag_cost":
			InitAllianceFlagCostGDS();
			break;
		case "GDS_alliance_research":
			InitAllianceResearchGDS();
			break;
		case "GDS_alliance_research_level":
			InitAllianceResearchLevelGDS();
			break;
		case "GDS_level_achievement":
			InitLevelAchievementGDS();
			break;
		case "GDS_guard_reward":
			InitMerchantStationRewardGDS();
			break;

		default:
			if(fileName==GDS.GDS_language)
			{
				StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS_LOCALIZATION;
				InitI18n();
			}
			break;
		}
	}
	
	/// <summary>
	/// True for exactly the five tables for which LoadGDS sets a LoadingStep: building, research
	/// and skill levels, equip, and the language table; false for any other name.
	/// </summary>
	public static bool isLongTimeGDS(string fileName){
		switch (fileName) {
		case "GDS_building_levels":
		case "GDS_research_levels":
		case "GDS_skill_levels" :
		case "GDS_equip":
			return true;
		default:
			if(fileName == GDS.GDS_language){
				return true;
			}
			break;
		}
		return false;
	}

	private void InitBuildingGDS(){
		csv.defineColumns(typeof(BuildingGDS));
		buildingGDS = GetGDS<BuildingGDS> ("GDS_buildings");
	}
	
	private void InitBuildingLevelGDS(){
		csv.defineColumns(typeof(BuildingLevelGDS));
		buildingLevelGDS = GetGDS<BuildingLevelGDS> ("GDS_building_levels");
	}
	
	private void InitUnitsLevels(){
		csv.defineColumns(typeof(UnitsGDS));
		unitsGDS = GetGDS<UnitsGDS> ("GDS_units_levels");
	}
	
	/// <summary>
	/// Builds a key-to-text dictionary from the language rows and hands it to I18n.Init; a repeated
	/// S_KEY makes Dictionary.Add throw before I18n.Init is reached.
	/// </summary>
	private void InitI18n(){
		csv.defineColumns(typeof(LocalizationGDS));
		i18nGDS = GetGDS<LocalizationGDS> (GDS.GDS_language);
		Dictionary<string,string> pairs = new Dictionary<string, string> ();
		foreach (LocalizationGDS localization in i18nGDS) {
			pairs.Add(localization.S_KEY,localization.S_CONTENT);
		}
		I18n.Init (pairs);
	}
	
	private void InitItemGDS(){
		csv.defineColumns(typeof(ItemGDS));
		List<ItemGDS> itemGDSArray = GetGDS<ItemGDS> ("GDS_items");
		// A fresh dictionary per call keeps a reload from colliding with keys of an earlier load;
		// a repeated ID within one file still throws on Add.
		itemGDS = new Dictionary<int, ItemGDS> ();
		foreach (ItemGDS item in itemGDSArray) {
			itemGDS.Add(item.ID, item);
		}
	}
	
	private void InitBuffGDS(){
		csv.defineColumns(typeof(BuffGDS));
		buffGDS = GetGDS<BuffGDS> ("GDS_buffs");
	}
	
	private void InitResourceGDS(){
		csv.defineColumns(typeof(ResourcesGDS));
		resourceGDS = GetGDS<ResourcesGDS> ("GDS_resources");
		gatheringResource = new Dictionary<ResourceConstants, ResourcesGDS> ();
		foreach (ResourcesGDS item in resourceGDS) {
			// Only IDs 1 to 6 get a gathering entry; for example the row with ID 3 is stored under
			// STONE, while a row with ID 7 stays only in resourceGDS.
			switch(item.ID){
			case 1: gatheringResource.Add(ResourceConstants.FOOD, item);break;
			case 2: gatheringResource.Add(ResourceConstants.WOOD, item);break;
			case 3: gatheringResource.Add(ResourceConstants.STONE, item);break;
			case 4: gatheringResource.Add(ResourceConstants.ORE, item);break;
			case 5: gatheringResource.Add(ResourceConstants.SLIVER, item);break;
			case 6: gatheringResource.Add(ResourceConstants.GOLD, item);break;
			}
		}
	}
	
	private void InitResourceLevelGDS(){
		csv.defineColumns(typeof(ResourcesLevelGDS));
		resourceLevelGDS = GetGDS<ResourcesLevelGDS> ("GDS_resource_levels");
	}

	private void InitScoutCostGDS(){
		csv.defineColumns(typeof(ScoutCostGDS));
		scoutCostList = GetGDS<ScoutCostGDS> ("GDS_scoutCost");
	}
	
	private void InitStoreGDS(){
		csv.defineColumns (typeof(StoreGDS));
		storeGDS = GetGDS<StoreGDS> ("GDS_store");
	}
	
	private void InitHeroGDS(){
		csv.defineColumns (typeof(HeroGDS));
		heroGDS = GetGDS<HeroGDS> ("GDS_hero");
	}
	
	private void InitMonsterGDS(){
		csv.defineColumns (typeof(MonsterGDS));
        List<MonsterGDS> monster = GetGDS<MonsterGDS> ("GDS_monster");
		monsterGDS = new Dictionary<int, MonsterGDS> ();
        foreach (MonsterGDS mon in monster) {
			monsterGDS.Add(mon.ID, mon);
		}
	}
	
	private void InitSkillGDS(){
		csv.defineColumns (typeof(SkillGDS));
		List<SkillGDS> skills = GetGDS<SkillGDS> ("GDS_skill");
		skillGDS = new Dictionary<string, SkillGDS> ();
		foreach (SkillGDS skill in skills) {
			// Keys are the ID turned into text, so ID 1001 is stored under "1001".
			skillGDS.Add (skill.ID + "", skill);
		}
	}
	
	private void InitSkillLevelGDS(){
		csv.defineColumns (typeof(SkillLevelGDS));
		List<SkillLevelGDS> skillLevel = GetGDS<SkillLevelGDS> ("GDS_skill_levels");
		skillLevelGDS = new Dictionary<string, Dictionary<int, SkillLevelGDS>> ();
		Dictionary<int,SkillLevelGDS> skillDic = new Dictionary<int, SkillLevelGDS> ();
		// Groups rows by ID and relies on rows of one ID being contiguous. Trace with rows (ID 5,
		// level 1), (5, 2), (7, 1): the first two go into one dictionary; at (7, 1) that
		// dictionary is stored under "5" and a new one starts; after the loop the last group is
		// stored under "7". Reading index 0 requires a non-empty table, and an ID that reappears
		// after another ID throws on the outer Add.
		int id = skillLevel[0].ID;
		foreach (SkillLevelGDS skil in skillLevel) {
			if(id==skil.ID){
				skillDic.Add(skil.LEVEL,skil);
			}else{
				skillLevelGDS.Add(id+"",skillDic);
				id = skil.ID;
				skillDic = new Dictionary<int, SkillLevelGDS>();
				skillDic.Add(skil.LEVEL,skil);
			}
		}
		// Stores the final group, which no later row with a different ID exists to close inside
		// the loop.
		if(skillDic.Count>0){
			skillLevelGDS.Add(id+"",skillDic);
		}
	}
	
	private void InitResearchGDS(){
		csv.defineColumns (typeof(ResearchGDS));
		List<ResearchGDS> research = GetGDS<ResearchGDS> ("GDS_research");
		researchGDS = new Dictionary<string, ResearchGDS> ();
		foreach (ResearchGDS row in research) {
			researchGDS.Add (row.ID + "", row);
		}
	}
	
	private void InitResearchLevelGDS(){
		csv.defineColumns (typeof(ResearchLevelGDS));
		List<ResearchLevelGDS> researchLevel = GetGDS<ResearchLevelGDS> ("GDS_research_levels");
		researchLevelGDS = new Dictionary<string, Dictionary<int, ResearchLevelGDS>> ();
		Dictionary<int,ResearchLevelGDS> levelDic = new Dictionary<int, ResearchLevelGDS> ();
		// Same grouping as InitSkillLevelGDS: rows contiguous per research ID, a non-empty table,
		// and a repeated level within one ID throws on the inner Add.
		int id = researchLevel[0].ID;
		foreach (ResearchLevelGDS row in researchLevel) {
			if(id==row.ID){
				levelDic.Add(row.LEVEL,row);
			}else{
				researchLevelGDS.Add(id+"",levelDic);
				id = row.ID;
				levelDic = new Dictionary<int, ResearchLevelGDS>();
				levelDic.Add(row.LEVEL,row);
			}
		}
		if(levelDic.Count>0){
			researchLevelGDS.Add(id+"",levelDic);
		}
	}
	
	private void InitTimeResGoldGDS(){
		csv.defineColumns (typeof(TimeResGoldGDS));
		timeResGoldGDS = GetGDS<TimeResGoldGDS> ("GDS_time_reso_begold");
	}
	
	private void InitHeroAttackStreakGDS(){
		csv.defineColumns (typeof(HeroAttackStreakGDS));
		heroAttackStreakGDS = GetGDS<HeroAttackStreakGDS> ("GDS_hero_attack_streak");
	}
	
	private void InitWishingTreeGDS(){
		csv.defineColumns (typeof(WishingTreeGDS));
		wishingGDS = GetGDS<WishingTreeGDS> ("GDS_wishtree");
	}
	
	private void InitAllianceStoreGDS(){
		csv.defineColumns (typeof(AllianceStoreGDS));
		allianceStoreGDS = GetGDS<AllianceStoreGDS> ("GDS_alliance_store");
	}
	
	private void InitVIPServiceGDS(){
		csv.defineColumns (typeof(VIPServiceGDS));
		vipServiceGDS = GetGDS<VIPServiceGDS> ("GDS_vip_service");
	}
	
	private void InitVIPLoginPointGDS(){
		csv.defineColumns (typeof(VIPLoginPointGDS));
		vipLoginPointGDS = GetGDS<VIPLoginPointGDS> ("GDS_vip_cwlogin_point");
	}
	
	private void InitGameConfig(){
		csv.defineColumns(typeof(GameConfigGDS));
		List<GameConfigGDS> gameConfigGDS = GetGDS<GameConfigGDS>("GDS_gameconfig");
		gameconfigGDS = new Dictionary<int, string> ();
		foreach (GameConfigGDS gameConfig in gameConfigGDS) {
			gameconfigGDS.Add(gameConfig.ID,gameConfig.CONTENT);
		}
	}

	private void InitAllianceGiftLevel(){
		csv.defineColumns(typeof(AllianceGiftLevelGDS));
		allianceGiftLevelGDS = GetGDS<AllianceGiftLevelGDS>("GDS_alliance_gift_level");
	}

	private void InitMapViewPointConfig()
	{
		csv.defineColumns (typeof(ViewConfigGDS));
		viewPointsGDS = GetGDS<ViewConfigGDS>("GDS_view_config");
	}

	private void InitWordFilter(){
		csv.defineColumns (typeof(WordFilterGDS));
		// Filter rows are not kept on this manager; each STR_CONTENT goes straight into
		// WordFilterSystem.Ins.
		List<WordFilterGDS> words = GetGDS<WordFilterGDS> ("GDS_filter_char");
		foreach (WordFilterGDS wordFilterGDS in words) {
			WordFilterSystem.Ins.AddWord (wordFilterGDS.STR_CONTENT);
		}
	}

	private void InitEquipment(){
		csv.defineColumns(typeof(EquipClassGDS));
		equipmentGDS = GetGDS<EquipClassGDS>("GDS_equip_class");
	}

	private void InitEquipmentBuff(){
		csv.defineColumns(typeof(EquipGDS));
		equipmentBuffGDS = GetGDS<EquipGDS>("GDS_equip");
	}

	private void InitEquipmentMaterial(){
		csv.defineColumns(typeof(MaterialGDS));
		List<MaterialGDS> material = GetGDS<MaterialGDS>("GDS_equip_material");
		equipmentMaterialGDS = new Dictionary<int, MaterialGDS>();
		foreach (MaterialGDS mate in material) {
			equipmentMaterialGDS.Add(mate.MATERIAL_ID, mate);
		}
	}

	private void InitFieldBuilding()
	{
		csv.defineColumns(typeof(FieldBuildingGDS));
		List<FieldBuildingGDS> fieldBuilding = GetGDS<FieldBuildingGDS>( "GDS_field_building" );
		fieldBuildingGDS = new Dictionary<int, FieldBuildingGDS>();
		foreach( FieldBuildingGDS row in fieldBuilding )
		{
			fieldBuildingGDS.Add( row.FIELD_BUILDING_ID, row );
		}
	}

	private void InitMerchantGDS(){
		csv.defineColumns(typeof(MerchantGDS));
		merchantGDS = GetGDS<MerchantGDS>("GDS_merchant");
	}

	private void InitAdviserGDS(){
		csv.defineColumns(typeof(AdviserGDS));
		adviserGDS = GetGDS<AdviserGDS>("GDS_adviser");
	}

	public MaterialGDS GetMaterialGDS(int ItemID){
		// Returns null rather than throwing when the material ID is unknown.
		if(equipmentMaterialGDS.ContainsKey(ItemID)){
			return equipmentMaterialGDS[ItemID];
		}
		return null;
	}

	public List<MaterialGDS> GetMaterialsGDSByType(int type){
		// Scans every material, so cost grows with the table; returns a new list, empty when no
		// material has the given MATERIAL_TYPE.
		return equipmentMaterialGDS.Where( entry => entry.Value.MATERIAL_TYPE == type ).Select( entry => entry.Value ).ToList();
	}

	private void InitIapRandomGDS() 
	{
		csv.defineColumns(typeof(IapRandomGDS));
		iapRandomGDS = GetGDS<IapRandomGDS>("GDS_iap_random");
	}

	private void InitGDSChest()
	{
		csv.defineColumns(typeof(ChestGDS));
		chestGDS = GetGDS<ChestGDS>("GDS_chest");
	}

	private void InitGDSKingChest()
	{
		csv.defineColumns(typeof(KingChestGDS));
		kingChestGDS = GetGDS<KingChestGDS>("GDS_king_chest");
	}

	private void InitMonsterGameGDS()
	{
		csv.defineColumns (typeof(MonsterGameGDS));
		monsterGameGDS = GetGDS<MonsterGameGDS> ("GDS_monster_game");
	}

	private void InitTitleGDS()
	{
		csv.defineColumns (typeof(TitleGDS));
		List<TitleGDS> titles = GetGDS<TitleGDS> ("GDS_title");
		titleGDS = new Dictionary<int, TitleGDS> ();
		for( int i = 0; i < titles.Count; i++ )
		{
			titleGDS.Add (titles [i].ID, titles [i]);
		}
	}

	private void InitAllianceBuildingGDS()
	{
		csv.defineColumns (typeof(AllianceBuildingGDS));
		allianceBuildingGDS = GetGDS<AllianceBuildingGDS> ("GDS_alliance_building");
	}

	private void InitAllianceFlagCostGDS()
	{
		csv.defineColumns (typeof(AllianceFlagCost));
		allianceFlagCostGDS = GetGDS<AllianceFlagCost> ("GDS_alliance_flag_cost");
	}
	private void InitAllianceResearchGDS(){
		// Reuses the ResearchGDS column layout for the alliance research table.
		csv.defineColumns (typeof(ResearchGDS));
		allianceResearchGDS = GetGDS<ResearchGDS> ("GDS_alliance_research");
	}
	private void InitAllianceResearchLevelGDS(){
		csv.defineColumns (typeof(AllianceResearchLevelGDS));
		allianceResearchLevelGDS = GetGDS<AllianceResearchLevelGDS> ("GDS_alliance_research_level");
	}
	private void InitLevelAchievementGDS(){
		csv.defineColumns (typeof(LevelAchievementGDS));
		levelAchievementGDS = GetGDS<LevelAchievementGDS> ("GDS_level_achievement");
	}
	private void InitMerchantStationRewardGDS(){
		csv.defineColumns (typeof(MerchantStationRewardGDS));
		merchantStationRewardGDS = GetGDS<MerchantStationRewardGDS> ("GDS_guard_reward");
	}

	
	public string FindBuildingType(int type_id){
		// Linear search by ID; the TYPE is returned lowercased, and an unknown ID falls back to
		// GROUND, also lowercased.
		BuildingGDS building = buildingGDS.Find(delegate(BuildingGDS obj)
		{ return obj.ID == type_id; });
		if(building!=null)
		{
			return building.TYPE.ToLower();
		}
		return BuildingConstants.GROUND.ToString().ToLower();
	}
	
	public BuildingLevelGDS GetBuildingLevelGDS(int type_id,int level){
		// Relies on each building type having 30 level rows stored contiguously in ascending order
		// from its level-1 row. Example: if the type's level-1 row is at index 60, level 5 reads
		// index 64, a requested level of 45 is clamped to 30 and reads index 89, and level 0 is
		// clamped to 1 and reads index 60.
		level = Mathf.Clamp(level, 1, 30);
		int index = buildingLevelGDS.FindIndex(delegate(BuildingLevelGDS g) {
			return g.ID == type_id&&g.LEVEL==1;
		});
		return buildingLevelGDS[index+level-1];
	}

	public List<BuildingLevelGDS> GetBuildingLevels(int type_id){
		List<BuildingLevelGDS> levelList = new List<BuildingLevelGDS> ();
		int index = buildingLevelGDS.FindIndex(delegate(BuildingLevelGDS g) {
			return g.ID == type_id&&g.LEVEL==1;
		});
		// Copies the 30 consecutive rows starting at the type's level-1 row, under the same
		// contiguous layout as GetBuildingLevelGDS.
		for(int i=1;i<=30;++i){
			levelList.Add(buildingLevelGDS[index+i-1]);
		}
		return levelList;
	}

	public BuildingGDS GetBuildingGDS(int type_id){
		// List.Find returns null when no building has this ID.
		return buildingGDS.Find(delegate(BuildingGDS g) {
			return g.ID == type_id;
		});
	}
	
	public ItemGDS GetItemGDS(int id){
		if(itemGDS.ContainsKey(id)){
			return itemGDS[id];
		}
		return null;
	}
	
	public StoreGDS GetStoreGDS(int id){
		// Linear search; null when no store row has this ID.
		return storeGDS.Find(item => item.ID == id);
	}

	public BuffGDS GetBuffGDS(int index){
		// The argument is a position in the list, not a buff ID; an out-of-range index throws
		// ArgumentOutOfRangeException.
		return buffGDS [index];
	}

	public TitleGDS GetTitleGDS(int title){
		// No presence check, unlike GetItemGDS: an unknown title ID throws KeyNotFoundException.
		return titleGDS [title];
	}

    public static GDSManager Instance
    {
        get
        {
            // Looks the proxy up in the Facade on every access instead of caching it; the as-cast
            // gives null if the registered object is not a GDSManager.
            return Facade.Instance.RetrieveProxy(NAME) as GDSManager;
        }
    }

    private bool CheckUpgradeGDS()
    {
        // A zero counter means no table needs downloading, so loading starts right away.
        if (VersionSystem.Instance.gds_download_count == 0)
        {
            //普通状态 无下载
            return StartLoadAllGDS();
        }
        foreach (KeyValuePair<string, GDSAttr> kv in VersionSystem.Instance.GetGDSAttr)
        {
            // Only tables with a non-zero isDownload flag are fetched; each request is tagged with
            // the table name so OnComplete can find that table's attributes.
            if (kv.Value.isDownload != 0)
            {
                CoroutineSystem.Instance.SyncDownload(kv.Value.URL, OnComplete, new DownLoadRequest()
                {
                    Type = DownLoadType.BINARY,
                    tag = kv.Key,
                    headers = new Dictionary<string, string>()
                }, false);
            }
        }
        return true;
    }

    public void OnComplete(DownLoadResponse response)
    {
        // A non-zero result counts as success: the bytes are decoded as UTF-8 text, written to the
        // table's cache path, and the table's attributes are replaced.
        if (response.result != 0)
        {
            GDSAttr attr = VersionSystem.Instance.GetGDSAttr[response.tag];
            FileSystem.WriteToCacheFile(attr.Path, Encoding.UTF8.GetString((byte[])response.data));
            VersionSystem.Instance.ReplaceAttr(response.tag);
            // Only successful responses count down; when the last one arrives, loading starts and
            // the version file is saved.
            if (--VersionSystem.Instance.gds_download_count <= 0)
            {
                this.StartLoadAllGDS();
                VersionSystem.Instance.SaveVersionFile();
            }
        }
        else
        {
            // A failed download sends a network error notification and leaves the counter
            // unchanged.
            this.SendNotification(new NetErrorNotication(null, SELSAVIO.Net.GKWebSocketErrors.None, null));
        }
    }

    private bool StartLoadAllGDS()
    {
        CoroutineSystem.Instance.PollingLoadGDS(m_ComplateCallBack);
        return true;
    }

    private List<T> GetGDS<T>(string gds)
    {
        GDSAttr gdsAttr = VersionSystem.Instance.GetGDSAttr[gds];
        // A non-zero isLocal flag means the file is read as text and parsed from the string;
        // otherwise the parser reads the path itself. The indexer throws if the table name has no
        // attributes entry.
        if (gdsAttr.isLocal != 0)
        {
            string content = FileSystem.ReadAllText(gdsAttr.Path);
            return csv.loadCsvFromString<T>(content);
        }
        else
        {
            return csv.loadCsvFromFile<T>(gdsAttr.Path);
        }
    }
}
