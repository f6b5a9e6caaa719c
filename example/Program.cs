using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SELSAVIO.MVC;

/// <summary>
/// The host: builds the Loading and Main scenes' objects, loads Loading and runs frames until the
/// start-up chain has ended and the main scene's requests are answered (exit 0), or an alert
/// reports a failure (exit 1).
/// </summary>
public static class Program
{
	/// <summary>Stands in for the loading screen and the alert window, engine assets: prints the progress, keeps the first alert.</summary>
	private class LoadingScreen : Mediator
	{
		public string alert;

		public LoadingScreen() : base("LoadingScreen") {}

		public override IDictionary<string, Action<INotification>> ListNotificationInterests()
		{
			return new Dictionary<string, Action<INotification>> {
				{ LoadingNotication.NAME, delegate(INotification n) {
					LoadingNotication loading = (LoadingNotication)n;
					Console.WriteLine("loading " + loading.percent + "% " + loading.step);
				} },
				{ NetErrorNotication.NAME, delegate(INotification n) { Show(((NetErrorNotication)n).alertInfo); } },
				{ ShowFrameNotication.NAME, delegate(INotification n) { Show(((ShowFrameNotication)n).data as AlertInfo); } },
			};
		}

		private void Show(AlertInfo info)
		{
			if (info != null && alert == null) {
				alert = (info.title + " " + info.desc).Trim();
			}
		}
	}

	public static int Main()
	{
		EngineHost.RegisterScene("Loading", BuildLoading);
		EngineHost.RegisterScene("Main", BuildMain);
		LoadingScreen screen = new LoadingScreen();
		Facade.Instance.RegisterMediator(screen);

		SceneManager.LoadScene("Loading");
		bool started = false;
		// Replies come in order, so the city merchant's (the last post-load request) means all are in.
		bool done = EngineHost.RunUntil(delegate() {
			bool loading = Facade.Instance.HasProxy(StartUpProxy.NAME);
			started |= loading;
			return screen.alert != null || (started && !loading && MainGame.Instance != null
				&& MapMerchantProxy.Instance != null && MapMerchantProxy.Instance.merchant != null);
		}, 120f);
		if (screen.alert != null || !done) {
			Console.Error.WriteLine("start failed: " + (screen.alert ?? "timed out"));
			GKNet.Instance.CloseAll();
			return 1;
		}
		// The last by-name step (the city's) runs just after the last request.
		EngineHost.RunUntil(delegate() { return false; }, 1f);
		Console.WriteLine("started: main scene loaded, post-load requests answered");
		GKNet.Instance.CloseAll();
		return 0;
	}

	/// <summary>The Loading scene: the coroutine system, the SDK's callback object and StartUp.</summary>
	public static void BuildLoading()
	{
		new GameObject("CoroutineSystem").AddComponent<CoroutineSystem>();
		new GameObject("SDKTrackerCallbacks").AddComponent<SDKTrackerCallbacks>();
		new GameObject("StartUp").AddComponent<StartUp>();
	}

	/// <summary>The Main scene: MainGame with its city, map (hidden), chrome, cloud and window layer.</summary>
	public static void BuildMain()
	{
		GameObject root = new GameObject("MainGame");
		MainGame game = root.AddComponent<MainGame>();
		Child(root, "GKFrame").AddComponent<GKFrame>();
		game.city = Child(root, "City").AddComponent<MainGameCity>();
		game.map = Child(root, "Map").AddComponent<MainGameMap>();
		game.map.gameObject.SetActive(false);
		GameObject chrome = Child(root, "Chrome");
		game.chrome = chrome.AddComponent<MainGameChrome>();
		game.chrome.avatar = Child(chrome, "Avatar").AddComponent<MainGameChromeAvatar>();
		game.chrome.avatar.avatarIco = Child(game.chrome.avatar.gameObject, "AvatarIco").AddComponent<UITexture>();
		game.chrome.resource = Child(chrome, "Resource").AddComponent<MainGameChromeResource>();
		game.chrome.resource.lblPower = Child(game.chrome.resource.gameObject, "LblPower").AddComponent<UILabel>();
		game.chrome.sceneSwitch = Child(chrome, "SceneSwitch").AddComponent<MainGameChromeSceneSwitch>();
		game.chrome.sceneSwitch.btnGpsList = Child(game.chrome.sceneSwitch.gameObject, "BtnGpsList").AddComponent<UIButton>();
		game.chrome.bottomRight = Child(chrome, "BottomRight");
		Child(game.chrome.bottomRight, "Store");
		// The cloud wakes once its four pieces are set, as a scene's references are.
		GameObject cloud = Child(root, "Cloud");
		cloud.SetActive(false);
		game.cloud = cloud.AddComponent<Cloud>();
		game.cloud.leftTopTween = Child(cloud, "LeftTop");
		game.cloud.leftBottomTween = Child(cloud, "LeftBottom");
		game.cloud.rightTopTween = Child(cloud, "RightTop");
		game.cloud.rightBottomTween = Child(cloud, "RightBottom");
		// Each piece rests off the screen toward its corner, so the cloud is open until Show plays them in.
		float w = Screen.width, h = Screen.height;
		game.cloud.leftTopTween.transform.localPosition = new Vector3(-w, h, 0);
		game.cloud.leftBottomTween.transform.localPosition = new Vector3(-w, -h, 0);
		game.cloud.rightTopTween.transform.localPosition = new Vector3(w, h, 0);
		game.cloud.rightBottomTween.transform.localPosition = new Vector3(w, -h, 0);
		cloud.SetActive(true);
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}
}
