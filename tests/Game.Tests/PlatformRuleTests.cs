using System;
using System.Collections.Generic;
using System.Linq;
using com.gkg.mwoken.android;
using GameServer;
using GKClient;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Game.Tests.TestKit;

namespace Game.Tests
{
	public class PlatformRuleTests : IDisposable
	{
		// The game's store listener with a handle on the store to start a purchase; records the ids sent to the server.
		class Pay : IPayment
		{
			public readonly List<int> sent = new List<int>();
			public int processed;
			public Server srv;
			public bool credited;
			public Dictionary<string, int> Pending { get { return pendingIapDic; } }
			public void Buy(string id) { controller.InitiatePurchase(controller.products.WithID(id)); }
			public override PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
			{
				processed++;
				return base.ProcessPurchase(e);
			}
			public override void SendPurchaseRequestToGameServer(Product product, int iap_id)
			{
				sent.Add(iap_id);
				// The server already credited this order (as before a crash): it answers 10003.
				if (credited)
					lock (srv.Player) srv.Player.Orders.Add(product.transactionID);
				base.SendPurchaseRequestToGameServer(product, iap_id);
			}
		}

		Server srv;

		public PlatformRuleTests()
		{
			Clean();
			GKNet.Instance.CloseAll();
			GKPlatform.Instance.RegisterPlatform();
			Settings.InitDone = false;
			I18n.Init(new Dictionary<string, string> {
				{ "srv.busy", "Busy" }, { "alert.server.error.message", "Error {errorcode}" } });
		}

		public void Dispose()
		{
			UnityPurchasing.Pays = false;
			OasisNativeLib.Pays = false;
			Settings.InitDone = false;
			GKScreen.Instance.isShowFullIndicator = false;
			GKNet.Instance.CloseAll();
			if (srv != null)
				srv.Stop();
		}

		static void Send(INotification n) { Facade.Instance.SendNotification(n); }

		static void Until(Func<bool> done) { Assert.True(EngineHost.RunUntil(done, 300f)); }

		// The server stand-in on a free port with the game socket open to it. The game server's address is the
		// one setting that the line server's answer fills (NetProxy.ConnectServer), so it is set as that does.
		void Connect()
		{
			srv = Server.Start(0);
			NetAPI.Address[NetAPI.GAME_SERVER] = srv.Url;
			GKNet.Instance.Open<Dictionary<string, string>>(NetAPI.GAME_SERVER, null);
			Until(() => GKNet.Instance.SocketRunning());
		}

		// A scene "Loading" that records being loaded.
		static Func<bool> LoadingScene()
		{
			bool loaded = false;
			EngineHost.RegisterScene("Loading", delegate { loaded = true; });
			return () => loaded;
		}

		[Fact]
		// In game: a ban shows the silence alert, 13053 a two-button alert, other codes the server's reason if
		// translated else the generic text with the code; 20064's confirm clears the account and restarts from scratch.
		public void GameErrorCodesPickTheirAlert()
		{
			Reg(new GKFrameManager());
			Reg(new PlayerProxy());
			Catch c = Listen(ShowFrameNotication.NAME);
			NetRTS.HandleSvrCode(10004, "srv.busy");
			NetRTS.HandleSvrCode(13053, "srv.busy");
			NetRTS.HandleSvrCode(500, "srv.busy");
			NetRTS.HandleSvrCode(501, "srv.unknown");
			List<AlertInfo> a = c.Alerts();
			Assert.Equal(new[] { "alert.notice.silence", "alert.notice.paybuilding.time.notenough", "Busy", "Error 501" }, a.Select(x => x.desc));
			Assert.Equal(6, a[1].flag);
			Assert.Equal("common.cancel", a[1].cancelLabel);
			Assert.Equal(2, a[2].flag);

			AccountProxy.UserID = 77;
			Settings.InitDone = true;
			Func<bool> loaded = LoadingScene();
			NetRTS.HandleSvrCode(20064, "srv.busy");
			AlertInfo restart = c.Alerts()[4];
			Assert.Equal(ALERT_LEVEL.ERROR, restart.level);
			Assert.Equal("net.error.connect", restart.desc);
			Assert.Equal(77, AccountProxy.UserID);
			restart.confirmCallback();
			EngineHost.Frame();
			Assert.True(loaded());
			Assert.Equal(0, AccountProxy.UserID);
			Assert.False(Settings.InitDone);
			Assert.Null(Facade.Instance.RetrieveProxy(GKFrameManager.NAME));
			Assert.Null(Facade.Instance.RetrieveMediator(c.MediatorName));
		}

		[Fact]
		// NetCommand's handlers: maintenance and bans end the session with a quit-only loading alert; in game a lost
		// socket offers reconnecting. While loading 20064 offers a retry that hides the loading error and restarts,
		// in the shipped language table's words before the data step loads it.
		public void NetErrorsRouteByLoadingState()
		{
			Reg(new GKFrameManager());
			new NetCommand().Execute(new DefaultNotication("startUp"));
			Catch c = Listen(NetErrorNotication.NAME, ShowFrameNotication.NAME, "hide_start_up_net_error", "reconnect_game");
			Send(new DefaultNotication("server_maintance"));
			Send(new DefaultNotication("forbid_login"));
			List<AlertInfo> load = c.Loading();
			Assert.Equal(2, load.Count);
			Assert.Contains("maintance", load[0].desc);
			Assert.Contains("forbid", load[1].desc);
			Assert.All(load, x => Assert.Equal("common.quit.game", x.confirmLabel));
			load[0].confirmCallback();
			Assert.Empty(c.Alerts());

			Settings.InitDone = true;
			Send(new NetErrorNotication(null, GKWebSocketErrors.NetDisconnect, null));
			List<AlertInfo> game = c.Alerts();
			Assert.Equal(new[] { "net.error.connect" }, game.Select(x => x.desc));
			game[0].confirmCallback();
			Assert.Single(c.got, n => n.Name == "reconnect_game");
			Assert.Equal(2, c.Loading().Count);

			Settings.InitDone = false;
			Func<bool> loaded = LoadingScene();
			I18n.Init(null);
			NetRTS.HandleLoadingSvrCode(20064, "srv.busy");
			AlertInfo retry = c.Loading()[2];
			Assert.Equal("Try Again", retry.confirmLabel);
			retry.confirmCallback();
			Assert.Single(c.got, n => n.Name == "hide_start_up_net_error");
			EngineHost.Frame();
			Assert.True(loaded());
		}

		[Fact]
		// CheckNetSignal: offline shows the uncounted indicator unless it is up; it is hidden only once the game socket
		// runs; a dead socket is reported (CLOSE) once, not on every check, until the proxy is removed.
		public void SocketCloseReportedOnce()
		{
			SocketProxy p = Reg(new SocketProxy());
			Catch c = Listen(NetErrorNotication.NAME, "show_screen_indicator", "hide_screen_indicator");
			Application.internetReachability = NetworkReachability.NotReachable;
			p.CheckNetSignal();
			GKScreen.Instance.isShowFullIndicator = true;
			p.CheckNetSignal();
			Assert.Equal("show_screen_indicator", Assert.Single(c.got).Name);
			Assert.False(((ScreenIndicatorNotification)c.got[0]).isCount);

			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Connect();
			p.CheckNetSignal();
			Assert.Equal(2, c.got.Count);
			Assert.Equal("hide_screen_indicator", c.got[1].Name);

			GKNet.Instance.Close(NetAPI.GAME_SERVER);
			for (int i = 0; i < 3; i++)
				p.CheckNetSignal();
			Assert.Equal(3, c.got.Count);
			Assert.Equal(GKWebSocketErrors.CLOSE, ((NetErrorNotication)c.got[2]).error);
			Facade.Instance.RemoveProxy(SocketProxy.NAME);
			Facade.Instance.RegisterProxy(p);
			p.CheckNetSignal();
			Assert.Equal(2, c.got.OfType<NetErrorNotication>().Count());
		}

		[Fact]
		// ProcessPurchase takes the pack id from the pending map, then the saved prefs, then (only while no purchase is
		// saved) GDS's ADVANCE pack; with none nothing is sent. A verified order is confirmed with the store and its
		// save cleared; 10003 (already credited) confirms too; another refusal alerts and leaves it unconfirmed.
		public void PurchaseIdLookupAndServerVerify()
		{
			Connect();
			srv.Player.Packs = new List<Pack> { new Pack { iap_id = 9901, limit_left = 9 }, new Pack { iap_id = 9902, limit_left = 9 }, new Pack { iap_id = 9903, limit_left = 9 } };
			foreach (Proxy x in new Proxy[] { new GKFrameManager(), new NetProxy(), new ToasterProxy(), new ItemProxy(), new PlayerProxy(), new CityProxy() })
				Reg(x);
			PaymentProxy pp = Reg(new PaymentProxy());
			Reg(new GDSManager()).iapRandomGDS = new List<IapRandomGDS> {
				new IapRandomGDS { iap_id = 9901, iap_type = (int)IAPTypeConstants.RANDOM, product_id = "com.elvaza.rok.4.99" },
				new IapRandomGDS { iap_id = 9903, iap_type = (int)IAPTypeConstants.ADVANCE, product_id = "com.elvaza.rok.0.99" } };
			string adv = "oas.mwoken.200.27467", other = "oas.mwoken.1000.27468";
			pp.deletePurchasePlayerPrefs(adv);
			pp.deletePurchasePlayerPrefs(other);
			Catch c = Listen("PURCHASE_COMPLETE", ShowFrameNotication.NAME);
			Pay pay = new Pay { srv = srv };
			pay.InitIAPForLogic();
			Until(pay.isIAPInitialized);
			UnityPurchasing.Confirmed.Clear();
			UnityPurchasing.Pays = true;

			pay.Buy(adv);
			Until(() => c.got.Count == 1);
			pp.savePurchasePlayerPrefs(9901, adv);
			pay.Buy(adv);
			Until(() => c.got.Count == 2);
			Assert.Equal(0, pp.getIapIDFromPlayerPrefs(adv));
			pay.Pending[adv] = 9902;
			pp.savePurchasePlayerPrefs(9901, adv);
			pay.Buy(adv);
			Until(() => c.got.Count == 3);
			Assert.Equal(new[] { 9903, 9901, 9902 }, c.got.Select(n => ((IAPCompletedNotication)n).iapId));
			Assert.Empty(pay.Pending);
			Assert.Equal(0, pp.getIapIDFromPlayerPrefs(adv));
			Assert.Equal(3, UnityPurchasing.Confirmed.Count);

			pay.credited = true;
			pay.Buy(adv);
			Until(() => UnityPurchasing.Confirmed.Count == 4);
			pay.credited = false;
			Assert.Equal(3, c.got.Count);
			Assert.Equal(0, pp.getIapIDFromPlayerPrefs(adv));

			pp.savePurchasePlayerPrefs(9999, other);
			pay.Buy(other);
			Until(() => c.got.Count == 4);
			Assert.Equal("server.error.payment.pack", c.Alerts()[0].desc);
			Assert.Equal(4, UnityPurchasing.Confirmed.Count);
			Assert.Equal(9999, pay.Pending[other]);

			// A saved purchase of another product bars the GDS fallback: no id, nothing sent.
			pay.Buy(adv);
			Until(() => pay.processed == 6);
			Assert.Equal(new[] { 9903, 9901, 9902, 9903, 9999 }, pay.sent);
		}

		[Fact]
		// The game's product ids map to the SDK's (unknown → ""); with no store data the SDK's products are priced from
		// the HKD table (unknown → 1), and the original price adds the discount percent; unprefixed ids get "$".
		public void SdkProductIdsAndPriceTable()
		{
			OASISPlatformCaller sdk = new OASISPlatformCaller();
			OASISPayment pay = new OASISPayment();
			string[] game = { "0.99", "4.99", "9.99", "19.99", "49.99", "99.99" };
			string[] hkd = { "8.00", "40.00", "80.00", "159.00", "398.00", "798.00" };
			for (int i = 0; i < game.Length; i++)
				Assert.Equal("HK$" + hkd[i], pay.localizedPriceString(sdk.IGetProductID("com.elvaza.rok." + game[i])));
			Assert.Equal("", sdk.IGetProductID("com.elvaza.rok.1.99"));
			Assert.Equal("HK$1.00", pay.localizedPriceString("oas.mwoken.1.1"));
			Assert.Equal("HK$12.00", pay.originalPriceString(sdk.IGetProductID("com.elvaza.rok.0.99"), 0.5f));
			// The base listener has no prefix: before the store starts, "$" goes before the id.
			IPayment plain = new IPayment();
			Assert.Equal(new[] { "$4.00", "$6.00" }, new[] { plain.localizedPriceString("4.00"), plain.originalPriceString("4.00", 0.5f) });
		}

		static string User(string id, string token, string errorMsg)
		{
			return "{\"userID\":\"" + id + "\",\"token\":\"" + token + "\",\"error\":\"\",\"errorMsg\":\"" + errorMsg + "\"}";
		}

		[Fact]
		// Sign-in callback: the first success reports SDK success, the same user again sends nothing, another user
		// restarts the game, an error reports failure; the line-server args keep the last good uid and token.
		public void SdkSignInFirstRepeatSwitchError()
		{
			OASISPlatformCaller sdk = new OASISPlatformCaller();
			Catch c = Listen(SDKNotification.NAME, "restart_game");
			sdk.ILoginPlatFormCallBack(User("u1", "t1", ""));
			Assert.True(((SDKNotification)Assert.Single(c.got)).result);
			sdk.ILoginPlatFormCallBack(User("u1", "t2", ""));
			Assert.Single(c.got);
			sdk.ILoginPlatFormCallBack(User("u2", "t3", ""));
			Assert.Equal("restart_game", c.got[1].Name);
			sdk.ILoginPlatFormCallBack(User("u9", "t9", "denied"));
			Assert.Equal(3, c.got.Count);
			Assert.False(((SDKNotification)c.got[2]).result);
			Dictionary<string, object> args = sdk.ILineSvrArgs();
			Assert.Equal("u2", args["pf_id"]);
			Assert.Equal("t3", args["pf_token"]);
			Assert.Equal(1, args["platform"]);
			Assert.Equal(1, args["os_type"]);
		}
	}
}
