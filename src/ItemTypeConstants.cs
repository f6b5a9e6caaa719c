/// <summary>
/// Item type codes in hundred blocks: resources from 100, war items from 200, buffs from 300, the
/// rest from 400.
/// </summary>
public enum ItemTypeConstants
{
	WOOD = 100,
	FOOD,
	STONE,
	ORE,
	WAR_MOVE = 200,
	WAR_MAR_SPUP,
	WAR_MAR_CALL_BACK,
	WAR_50_HP,
	BUFF_DEF = 300,
	BUFF_COLLECT_ADD,
	BUFF_MAR_TOP_ADD,
	BUFF_ATT_ADD_20,
	BUFF_DEF_ADD_20,
	BUFF_UPK_SUB,
	BUFF_ANTI_INVE,
	BUFF_CAMOUFLAGE,
	BUFF_MON_ATT_BOOST,
	BUFF_XP_BOUNUS,
	UPSPEED_1H = 400,
	PLAYER_ACCOUNT,
	BUILD_MOVE
}
