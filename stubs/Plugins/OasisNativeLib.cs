// Stand-in for the native Android sign-in/billing SDK library that OASISPlatformCaller reaches through AndroidJavaClass.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using LitJson;
using UnityEngine;

namespace com.gkg.mwoken.android {
	/// <summary>
	/// Signs in a made-up account (a stable id per account, a token derived from it) and answers by native messages
	/// to the SDKTrackerCallbacks object. Billing answers unpaid unless a test sets Pays; a paid order goes on to the
	/// game server, as the platform's payment server would tell it.
	/// </summary>
	public static class OasisNativeLib {
		/// <summary>Test switch: true makes toGoogleBillPayPage answer paid.</summary>
		public static bool Pays;
		/// <summary>The language index last set.</summary>
		public static int Language { get; private set; }
		/// <summary>Every tracked event as "name: parameters".</summary>
		public static readonly List<string> Events = new List<string>();

		static int account;
		static Dictionary<string, string> user;
		static readonly Dictionary<string, string> gameInfo = new Dictionary<string, string>();

		const string Receiver = "SDKTrackerCallbacks";
		static readonly HttpClient http = new HttpClient();

		static void Log(string text) {
			Debug.Log("[OasisNativeLib] " + text);
		}

		/// <summary>Signs in the current account; returns its JSON.</summary>
		static string SignIn(string operation) {
			string id = (10000001 + account).ToString();
			user = new Dictionary<string, string>();
			user["userID"] = id;
			user["token"] = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes("oas-token:" + id))).ToLowerInvariant().Substring(0, 32);
			user["userType"] = "1";
			user["platform"] = "oas";
			user["platformToken"] = user["token"];
			user["error"] = "";
			user["errorMsg"] = "";
			user["operation"] = operation;
			Log(operation + " as " + id);
			return UserJson();
		}

		static string UserJson() {
			Dictionary<string, string> all = new Dictionary<string, string>(gameInfo);
			foreach (KeyValuePair<string, string> kv in user)
				all[kv.Key] = kv.Value;
			return JsonMapper.ToJson(all);
		}

		public static void login(object activity) {
			EngineHost.SendMessage(Receiver, "reloadGameWithUserInfo", SignIn("login"));
		}

		/// <summary>Signs in the next account.</summary>
		public static void switchUser(object activity) {
			account++;
			EngineHost.SendMessage(Receiver, "reloadGameWithUserInfo", SignIn("switchUser"));
		}

		public static void setLanguage(object activity, int language) {
			Language = language;
			Log("setLanguage " + language);
		}

		public static void showMenu(object activity, int location, bool show) {
			Log("showMenu " + location + " " + show);
		}

		public static void setUserInfo(string serverID, string serverName, string serverType, string username, string roleID) {
			gameInfo["serverID"] = serverID;
			gameInfo["serverName"] = serverName;
			gameInfo["serverType"] = serverType;
			gameInfo["username"] = username;
			gameInfo["roleID"] = roleID;
			Log("setUserInfo " + serverID + " " + username);
		}

		/// <summary>Answers oasPayResponse: status "fail" (unpaid) unless Pays; a paid order (ext: the pack's iap_id) is also
		/// posted to the game server's /payment, on the line server's setting (GK_SERVER_URL, as the game reads it).</summary>
		public static void toGoogleBillPayPage(object activity, string productID, double revenue, string ext) {
			Dictionary<string, string> result = new Dictionary<string, string>();
			result["status"] = Pays ? "ok" : "fail";
			result["error"] = Pays ? "" : "not paid";
			Log("pay " + productID + " " + revenue + " (" + ext + "): " + result["status"]);
			if (Pays) {
				string url = Environment.GetEnvironmentVariable("GK_SERVER_URL");
				UriBuilder server = new UriBuilder(string.IsNullOrEmpty(url) ? "ws://127.0.0.1:9100/" : url) { Scheme = "http", Path = "payment" };
				string order = JsonMapper.ToJson(new Dictionary<string, string> { { "order_id", Guid.NewGuid().ToString("N") }, { "iap_id", ext }, { "product_id", productID } });
				Task.Run(async delegate {
					string answer;
					try { answer = await (await http.PostAsync(server.Uri, new StringContent(order))).Content.ReadAsStringAsync(); }
					catch (Exception e) { answer = "not delivered, " + e.Message; }
					EngineHost.Post(delegate { Log("order " + ext + " to the game server: " + answer); });
				});
			}
			EngineHost.SendMessage(Receiver, "oasPayResponse", JsonMapper.ToJson(result));
		}

		public static void trackEvent(object activity, string eventName, string parameters) {
			Events.Add(eventName + ": " + parameters);
			Log("trackEvent " + eventName);
		}

		/// <summary>The signed-in user's JSON; empty before sign-in.</summary>
		public static string getUserInfo() {
			return user == null ? "" : UserJson();
		}

		public static void cleanGameInfo(object activity) {
			gameInfo.Clear();
			Log("cleanGameInfo");
		}

		public static void SurfaceViewSetZOrderNotTop() {
			Log("SurfaceViewSetZOrderNotTop");
		}
	}
}
