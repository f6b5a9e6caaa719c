/*
 * Gathers the server keys, a shared key-to-address table and the numeric API ids. Each id's
 * leading digits group it by feature, such as 15xxx for alliance and 19xxx for the cave monster
 * and wheel. No two ids here share a value.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Server keys, the address behind each, and the API ids of the requests.
/// </summary>
public static class NetAPI
{
	public const string LINE_SERVER = "line_server";
	public const string LINE_TEST_SERVER = "line_test_server";
	public const string GAME_SERVER = "game_server";

	/// <summary>Server key → WebSocket address. The line servers' comes from env GK_SERVER_URL; the game server's from the line server's answer.</summary>
	public static readonly Dictionary<string, string> Address = new Dictionary<string, string>();

	/// <summary>
	/// Runs once, before Address is first touched. Reading only the const ids does not trigger it,
	/// because C# inlines constants where they are used.
	/// </summary>
	static NetAPI()
	{
		string url = Environment.GetEnvironmentVariable("GK_SERVER_URL");
		// An unset or empty variable falls back to a fixed local address, so both line keys are
		// set either way.
		if (string.IsNullOrEmpty(url)) url = "ws://127.0.0.1:9100/";
		Address[LINE_SERVER] = url;
		// Both line keys get the same address, so the test key reaches the same server as the live
		// one.
		Address[LINE_TEST_SERVER] = url;
	}

	// sign-in, player, payment
	public const int LINE_LOGIN = 10001;
	public const int GAME_LOGIN = 10002;
	public const int RECONNECT = 10003;
	public const int CHANGE_PLAYER_NAME = 12010;
	public const int JOB_INFO = 13001;
	public const int PLAYER_ITEMS = 13008;
	public const int PAYMENT = 18001;
	public const int IAP_LIST = 18002;
	// pushes from the server
	public const int PUSH_MAINTANCE = 90001;
	public const int PUSH_FORBID_LOGIN = 90002;
	public const int PUSH_PAYMENT_REFRESH = 90003;

	// rewards and castle
	public const int PLAYER_EVA_GITF = 13200;
	public const int ACTIVE_PLAYER_GIFT = 13201;
	public const int LIST_CASTLE_ACHIEVEMENT = 13210;
	public const int CLAIM_CASTLE_ACHIEVEMENT = 13211;
	// world map
	public const int NOBLE_RUNE_FIND_ENTITY_CELL = 14001;
	public const int SAVE_BOOKMARK = 14010;
	public const int UPDATE_BOOKMARK = 14011;
	public const int BOOKMARK = 14012;
	public const int DELETE_BOOKMARK = 14013;
	public const int KING_FLAG = 14020;
	public const int GET_MERCHANT_ITEM_LIST = 14030;
	public const int EXCHANGE_MERCHANT_ITEM = 14031;
	// alliance
	public const int ALLIANCE_CREATE = 15001;
	public const int ALLIANCE_COMMENT_LIST = 15010;
	public const int COMMENT_ADD = 15011;
	public const int COMMENT_EDIT = 15012;
	public const int ALLIANCE_APPOINT_TITLE = 15020;
	public const int ALLIANCE_CANCEL_TITLE = 15021;
	public const int ALLIANCE_WAR_HISTORY_LIST = 15030;
	public const int ALLIANCE_LEADER_POS = 15040;
	public const int ALLIANCE_MEMBER_MAP_POS = 15041;
	public const int ALLIANCE_BUILDING_INFO = 15050;
	public const int ALLIANCE_BUILDING_DETAILS = 15051;
	public const int ALLIANCE_BUILDING_PLACE = 15052;
	public const int ALLIANCE_BUILDING_INVOKE = 15053;
	// messages
	public const int READ_MESSAGE = 17001;
	// cave monster and wheel
	public const int GET_CAVE_MONSTER_INFO = 19001;
	public const int ATTACK_CAVE_MONSTER = 19002;
	public const int SWITCH_MODE_CAVE_MONSTER = 19003;
	public const int OPEN_CAVE_MONSTER_CHEST = 19004;
	public const int CLAIM_CAVE_MONSTER_REWARD = 19005;
	public const int WHEEL_GET_INFO = 19010;
	public const int WHEEL_PLAY_GAME = 19011;
	public const int WHEEL_ACTIVE_2ND_JACKPOT = 19012;
}
