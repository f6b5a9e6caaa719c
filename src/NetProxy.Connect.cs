using System;
using System.Collections.Generic;
using GK.Net;
using GKServer;
using SELSAVIO.MVC;

/** 连接服务器 sign-in, player, payment and server pushes */
public partial class NetProxy : Proxy
{
	/// <summary>The session token the line server gave; it binds a (re)opened game socket to the player.</summary>
	private string token;

	public NetProxy() : base("NetProxy") {}

	/// <summary>
	/// Signs in to the line server with the platform's arguments, opens the game server it names,
	/// loads the player, then sends loadGDSNotification.
	/// </summary>
	public void ConnectServer(string server)
	{
		StartUpProxy.Instance.LoadingStep = LoadingStep.CONNECT_LINESERVER;
		GKNet.Instance.Open<Dictionary<string, string>>(server, delegate(Dictionary<string, string> opened) {
			StartUpProxy.Instance.LoadingStep = LoadingStep.VERIFY_LINESERVER;
			GKNet.Instance.Send<LineServerVO>(server, NetAPI.LINE_LOGIN, GKPlatform.Instance.LineSvrArgs(), delegate(LineServerVO line) {
				GKNet.Instance.Close(server);
				token = line.token;
				AccountProxy.UserID = (int)line.user_id;
				GKGameVO.kid = GKGameVO.CurrentKid = line.kid;
				NetAPI.Address[NetAPI.GAME_SERVER] = line.game_server;
				StartUpProxy.Instance.LoadingStep = LoadingStep.CONNECT_GAMESERVER;
				NetRTS.ActiveSocket(LoadPlayer);
			}, LoginFailed);
		});
	}

	private void LoadPlayer()
	{
		StartUpProxy.Instance.LoadingStep = LoadingStep.VERIFY_GAMESERVER;
		GKNet.Instance.Send<GameLoginVO>(NetAPI.GAME_SERVER, NetAPI.GAME_LOGIN, new Dictionary<string, object> { { "token", token } }, delegate(GameLoginVO receive) {
			StartUpProxy.Instance.LoadingStep = LoadingStep.VERIFY_PLAYER;
			Settings.ServerTime = receive.server_time;
			StartUpProxy.Instance.LoadingStep = LoadingStep.START_GAME_SERVER;
			PlayerProxy.Instance.SeedConfig(receive.player_config);
			StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_PLAYER_INFO;
			StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_ALLIANCE_INFO;
			PlayerProxy.Instance.SeedResource(receive.player_resource);
			StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_CITY_INFO;
			CityProxy.Instance.SeedCityInfo(receive.city_info);
			StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_TROOPS_INFO;
			SendNotification(new DefaultNotication("loadGDSNotification"));
		}, LoginFailed);
	}

	/// <summary>While loading, a refused sign-in only offers quitting (or a retry for a stale account).</summary>
	private void LoginFailed(ServerPacket.Error error)
	{
		NetRTS.HandleLoadingSvrCode(error.error_no, error.error_msg);
	}

	/// <summary>When a lost game socket is opened again, binds it to the session, then runs callback.</summary>
	public void ReconnectGameServer(Action callback)
	{
		GKNet.Instance.SetReconnectHandler(NetAPI.GAME_SERVER, delegate { Reconnect(callback); });
	}

	/// <summary>Binds the game socket, opened again, to the session (RECONNECT with the token), then runs callback.</summary>
	public void Reconnect(Action callback)
	{
		GKNet.Instance.Send<ServerResponseVO>(NetAPI.GAME_SERVER, NetAPI.RECONNECT, new Dictionary<string, object> { { "token", token } }, delegate(ServerResponseVO receive) {
			if (callback != null) callback();
		});
	}

	/// <summary>Pushes from the server: maintenance and bans go to NetRTSCommand, a payment refresh to the platform.</summary>
	public void ReceiveServerBroadCast(string server)
	{
		GKNet.Instance.SetPushHandler(server, delegate(int api, string data) {
			switch (api) {
			case NetAPI.PUSH_MAINTANCE:
				SendNotification(new DefaultNotication("server_maintance"));
				break;
			case NetAPI.PUSH_FORBID_LOGIN:
				SendNotification(new DefaultNotication("forbid_login"));
				break;
			case NetAPI.PUSH_PAYMENT_REFRESH:
				GKPlatform.Instance.Platform.IReceivePaymentRefresh();
				break;
			}
		});
	}

	/// <summary>The workers (jobs) running in the city.</summary>
	public void InitJobInfo(Action callback)
	{
		GKNet.Instance.Send<JobInfoVO>(NetAPI.GAME_SERVER, NetAPI.JOB_INFO, new Dictionary<string, object>(), delegate(JobInfoVO receive) {
			List<GKClient.Worker> workers = CityProxy.Instance.City.workers;
			workers.Clear();
			if (receive.workers != null) workers.AddRange(receive.workers);
			if (callback != null) callback();
		});
	}

	/// <summary>gold 0 renames with the rename item, else with that much gold.</summary>
	public void OnChangePlayerName(string name, int gold)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["name"] = name;
		postData["gold"] = gold;
		GKNet.Instance.Send<ApiReceiveRewardsVO>(NetAPI.GAME_SERVER, NetAPI.CHANGE_PLAYER_NAME, postData, delegate(ApiReceiveRewardsVO receive) {
			ItemProxy.Instance.ChangePlayerItems(receive.inventory);
			PlayerProxy.Instance.SeedConfig(receive.player_config);
			PlayerProxy.Instance.SeedResource(receive.player_resource);
		});
	}

	/// <summary>The server checks the store receipt and credits the pack; a refusal reaches failure.</summary>
	public void OnPayment(string receipt, int iapId, string transactionID, Action success, Action<SELSAVIO.Net.ServerPacket.Error> failure)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["receipt"] = receipt;
		postData["iap_id"] = iapId;
		postData["transaction_id"] = transactionID;
		GKNet.Instance.Send<PaymentVO>(NetAPI.GAME_SERVER, NetAPI.PAYMENT, postData, delegate(PaymentVO receive) {
			if (receive.rewards != null) {
				ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);
				PlayerProxy.Instance.SeedResource(receive.rewards.player_resource);
			}
			if (success != null) success();
		}, failure);
	}

	/// <summary>
	/// The server has credited a payment: fetches the player's resources (the game login's reply), items and the
	/// packs again (limits change after a purchase), and tells an open shop.
	/// </summary>
	public void OnReceivePaymentRefresh()
	{
		GKNet.Instance.Send<GameLoginVO>(NetAPI.GAME_SERVER, NetAPI.GAME_LOGIN, new Dictionary<string, object> { { "token", token } }, delegate(GameLoginVO receive) {
			PlayerProxy.Instance.SeedResource(receive.player_resource);
		});
		GKNet.Instance.Send<ReceiveInitItemVO>(NetAPI.GAME_SERVER, NetAPI.PLAYER_ITEMS, new Dictionary<string, object>(), delegate(ReceiveInitItemVO receive) {
			ItemProxy.Instance.SeedPlayerItems(receive.inventory);
		});
		PaymentProxy.Instance.RequestIapList(delegate() {
			SendNotification(new DefaultNotication("purchaseUIInitialzed"));
		});
	}
}
