using System.Collections.Generic;
using GKClient;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	// shared parts
	public class ApiPos { public int x; public int y; }
	public class ApiPlayerConfig { public long user_id; public string name; public int avatar; public int level; public int exp; public int power; public int vip; public int fte; public int silence_end_time; public List<int> states; }
	public class ApiPlayerResource { public long food; public long wood; public long stone; public long ore; public long silver; public long gold; }
	public class ApiReceiveRewardsVO { public Dictionary<string, int> inventory; public ApiPlayerConfig player_config; public ApiPlayerResource player_resource; }
	public class ServerResponseVO { public int result; }

	// sign-in and start-up
	public class LineServerVO { public string game_server; public string token; public long user_id; public int kid; }
	public class GameLoginVO { public ApiPlayerConfig player_config; public ApiPlayerResource player_resource; public ApiCityInfo city_info; public int server_time; }
	public class ApiCityInfo { public Dictionary<string, long> yields; public int burn_end_time; }	// yields: hourly, by resource id
	public class JobInfoVO { public List<Worker> workers; }
	public class ReceiveInitItemVO { public List<object> inventory; }	// rows {item_id, count}
	public class ReceiveInitBuffVO { public List<object> buff_list; }	// rows {buff_id, type, end_time}
	public class ReceiveInitSkillVO { public Dictionary<string, int> skills; }
	public class ReceiveInitResearchVO { public Dictionary<string, int> techs; }
	public class ReceiveInitTaskVO { public List<object> mission_list; }
	public class GetAllianceTaskListVO { public int refresh; public List<object> list; public List<object> gds_list; }
	public class PaymentVO { public ApiReceiveRewardsVO rewards; }
	public class ApiIap { public int iap_id; public int limit_left; public int end_time; public List<int[]> gifts; }
	public class IapListVO { public List<ApiIap> iap_list; }

	// cave monster
	public class ApiCaveMonsterVO { public int mon_type_id; public int mon_hp; public int attack_mode; public int swords; public int free_left_seconds; public int can_claim; public List<Dictionary<string, int>> rewards; }
	public class ReceiveCaveMonster { public ApiCaveMonsterVO cave_mon; }
	public class ReceiveAttackCaveMonster { public ApiCaveMonsterVO cave_mon; public Dictionary<string, int> rewards; }

	// wheel of fortune
	public class WheelGameInfoVO { public int free_count; public int cost; public int jackpot; public int jackpot_2nd_active; }
	public class PlayWheelGameVO { public int slot; public Dictionary<string, int> item; public ApiPlayerResource player_resource; }
	public class ActiveWheelGame2ndJackpotVO { public Dictionary<string, int> item; public ApiPlayerResource player_resource; }

	// alliance
	public class ApiAlliance { public long id; public string name; public string tag; public string lang; public string icon; public long leader_id; public int member_count; }
	public class CreateAllianceInfoVO { public ApiAlliance alliance; public ApiPlayerConfig player_config; }
	public class AllianceCommentVO { public int number; public long pid; public string name; public string content; public int like; public int dislike; public int time; }
	public class ApiAllianceCommentVo { public long allianceid; public int page; public List<AllianceCommentVO> comment_list; }
	public class ApiAllianceTitle { public int title; public long pid; public string name; }
	public class AllianceTitlesVO { public List<ApiAllianceTitle> title_list; }
	public class ApiWarHistory { public long his_id; public int time; public string attacker; public string defender; public int result; }
	public class AllianceWarHistoryListVO { public List<ApiWarHistory> history_list; }
	public class ApiMapViewPoint { public int x; public int y; public int type; public int end_time; }
	public class AllianceMemberMapPosVO { public long pid; public string name; public int x; public int y; }
	public class AllianceMemberListMapPosVO { public List<AllianceMemberMapPosVO> member_pos_list; public List<ApiMapViewPoint> merchant_xys; }
	public class ReceiveAllianceLeaderPOS { public int is_leader; public Dictionary<string, object> leader_pos; public Dictionary<string, object> recommend_pos; public ApiPlayerConfig player_config; }
	public class AllianceBuildingResultVO { public long building_objid; public int building_typeid; public int x; public int y; public int building_value; public int status; }
	public class AllianceBuildingResponseVO { public List<AllianceBuildingResultVO> buildings; public ApiPlayerConfig player_config; public ApiPlayerResource player_resource; }
	public class AllianceBuildingDetailsResponeVO { public AllianceBuildingResultVO detail; }

	// world map
	public class FindCellVO { public ApiPos fte_pos; }
	public class FindGPSListVO { public List<ApiMapViewPoint> views; }
	public class ReceiveBookmarkVO { public BookMarkVO bookmark_info; }
	public class ReceiveBookmarkListVO { public List<BookMarkVO> bookmark_list; }

	// merchant
	public class ApiMerchantStatus { public long gen_id; public int coc_id; public int status; public int start_time; public int end_time; }
	public class ApiMerchantSaledItem { public int id; public int item_id; public int count; public int price; public int coin_type; public int saled; }
	public class ReceiveMerchantItemListVO { public ApiMerchantStatus merchant_status_in_city; public List<ApiMerchantSaledItem> merchant_saled_list; }
	public class ReceiveExchangeMerchantItemVO { public ApiReceiveRewardsVO rewards; public List<ApiMerchantSaledItem> merchant_saled_list; }

	// rewards and castle
	public class ApiServerGift { public int id; public int status; public Dictionary<string, int> items; }
	public class EvaGiftDataVO { public ApiServerGift server_gift; }
	public class EvaGiftRewardVO { public ApiServerGift server_gift; public Dictionary<string, int> inventory; }
	public class CastleAchievementListVO { public List<CastleAchievementVO> achievement_list; }
	public class ClaimCastleAchievementVO { public List<CastleAchievementVO> achievement_list; public ApiReceiveRewardsVO rewards; }
}
