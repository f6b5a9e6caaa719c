/*
 * Keeps one scene-persistent component that hosts coroutines and downloads for other code and
 * shows the latest network round-trip time. SyncDownload sends a request through BestHTTP by
 * default, or through a WWW coroutine when useWWW is set. Both paths copy the request's tag and
 * type into a DownLoadResponse and pass it to the caller's callback when they finish, with result
 * 1 only on success. Instance, and the ping readout that Awake hooks to GKNet.onRoundTrip, work
 * only after a copy of this component has awoken in a scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// result is 1 on success and stays 0 otherwise, with data left null; headers are filled only by
/// the WWW path.
/// </summary>
public class DownLoadResponse
{
	public object data;
	public string tag;
	public DownLoadType Type;
	public short result;
	public Dictionary<string,string> headers;
}

public class DownLoadRequest
{
	public string tag;
	public DownLoadType Type;
	public Dictionary<string,string> headers;
}
public class CoroutineSystem : MonoBehaviour
{
	private static CoroutineSystem m_CoroutineSystem = null;
	private const int TIME_OUT = 30;
	/// <summary>
	/// A value of -1 means no round trip has been reported yet, and it keeps OnGUI from drawing.
	/// </summary>
	private int delayTime = -1;
	
	private CoroutineSystem(){}
	
	public static CoroutineSystem Instance
	{
		get
		{
			// Instance never creates the component; it exists only once Awake has run on one
			// placed in a scene.
			if( null == m_CoroutineSystem )
			{
				
				throw new System.Exception("you should put it on gameobject in scene!");
			}
			return m_CoroutineSystem;
		}
	}
	
	void Awake()
	{
		if (null == m_CoroutineSystem)
		{
			m_CoroutineSystem = this;
			DontDestroyOnLoad(this);
			GKNet.onRoundTrip = CallBackPing;
		}
		else
		{
			// A second copy destroys its whole GameObject, so only the first instance, kept across
			// scene loads, handles pings and downloads.
			Destroy(gameObject);
		}
	}

	public void PollingLoadGDS(Action completeCallback) {
		StartCoroutine(LoadGDS(completeCallback));
	}

	/// <summary>
	/// Every entry VersionSystem lists is loaded, with a frame yield only after the entries
	/// GDSManager flags as long, so heavy tables spread over frames while light ones share a frame.
	/// </summary>
	private IEnumerator LoadGDS(Action CallBack) {
		int counter = 0;
		foreach (KeyValuePair<String,GDSAttr> pair in VersionSystem.Instance.GetGDSAttr) {
			GDSManager.Instance.LoadGDS(pair.Key);
			counter++;
			if (GDSManager.isLongTimeGDS(pair.Key)) {
				yield return null;
			}
		}
		// The loop has passed each entry to LoadGDS by this point, so the callback runs once,
		// after the last load.
		if (counter >= VersionSystem.Instance.GetGDSAttr.Count) {
			CallBack();
		}
	}

	private void BestHttpDownload(string url, Action<DownLoadResponse> callback, DownLoadRequest request) {
		// Finished with a non-success status, Error and both timeout states all leave result at 0
		// and data null before the callback runs.
		BestHTTP.OnRequestFinishedDelegate onRequestFinished = (BestHTTP.HTTPRequest req, BestHTTP.HTTPResponse resp) =>
		{
			//if we success call callback function with data
			DownLoadResponse param = new DownLoadResponse();
			param.tag = request.tag;
			param.Type = request.Type;
			switch (req.State)
		    {
		        // The request finished without any problem.
		        case BestHTTP.HTTPRequestStates.Finished:
		            if (resp.IsSuccess)
					{
						param.result = 1;
						// A BUNDLE request matches no case here, so it returns result 1 with null
						// data; only Download reads asset bundles.
						switch(request.Type)
						{
							case DownLoadType.IMAGE:
								param.data = resp.DataAsTexture2D;
								break;
							case DownLoadType.TXT:
								param.data = resp.DataAsText;
								break;
							case DownLoadType.BINARY:
								param.data = resp.Data;
								break;
						}
						GKLog.Printf("download from=>" + url);
					}
					else
					{
		                 GKLog.PrintfError("download from=>" + url + " Error =>" + resp.Message);
		            }
					break;
		         // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
				case BestHTTP.HTTPRequestStates.Error:
				       GKLog.PrintfError(string.Format("Request Finished with Error! {0} Url = {1}", req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception",url));
				       break;
				 // The request aborted, initiated by the user.
				 case BestHTTP.HTTPRequestStates.Aborted:
				        // An abort reports result 0 with no data, like the other failures.
				        param.result=0;
				        GKLog.PrintfError("Request Aborted!");
				        break;
				// Ceonnecting to the server is timed out.
				case BestHTTP.HTTPRequestStates.ConnectionTimedOut:
				        GKLog.PrintfError(string.Format("Connection Timed Out! Url = {0}",url));
				         break;

				 // The request didn't finished in the given time.
				 case BestHTTP.HTTPRequestStates.TimedOut:
				        GKLog.PrintfError(string.Format("Processing the request Timed Out! Url = {0}",url));
				         break;
				 }
			callback(param);
		};
		BestHTTP.HTTPRequest httpRequest = new BestHTTP.HTTPRequest(new System.Uri(url), onRequestFinished);
		// With caching off, each call fetches from the server.
		httpRequest.DisableCache = true;
		httpRequest.Send();
	}

	IEnumerator Download(string url, Action<DownLoadResponse> callback,DownLoadRequest request)
	{ 
		WWW www = new WWW(url); 
		// The timeout counts frames, adding 0.033 s per unfinished frame, so TIME_OUT of 30 allows
		// about 909 frames, about 15 s at 60 fps.
		float timer = 0; 
		float endtime = timer + TIME_OUT; 
		bool failed = true; 
		DownLoadResponse param = new DownLoadResponse ();
		param.tag = request.tag;
		param.Type = request.Type;
		while(endtime > timer)
		{ 
			if(!www.isDone) 
			{ 
				timer += 0.033f; 
				yield return null; 
			} 
			else
			{ 
				if(www.error == null) 
				{ 
					failed = false;
					param.result = 1;
					switch(request.Type)
					{
					case DownLoadType.IMAGE:
						param.data = www.texture;
						break;
					case DownLoadType.TXT:
						param.data = www.text;
						break;
					case DownLoadType.BINARY:
						param.data = www.bytes;
						break;
					case DownLoadType.BUNDLE:
						param.data = www.assetBundle;
						break;
					}
					param.headers=www.responseHeaders;
					GKLog.Printf("download from=>"+url + "costtime=>"+timer.ToString());
				}
				else
				{
					param.result = 0;
					GKLog.PrintfError(url + www.error);
				} 
				// Leaves the wait loop as soon as the WWW finishes, whether it succeeded or not.
				break; 
			} 
		} 
		// failed stays true on a WWW error or when the frame budget runs out; either way the WWW
		// is disposed and the callback still gets result 0.
		if(failed)
			www.Dispose();
		callback (param);
	}

	/// <summary>
	/// Both paths return at once and report through the callback later; useWWW picks the coroutine
	/// path.
	/// </summary>
	public void SyncDownload(string url, Action<DownLoadResponse> callback, DownLoadRequest request,bool useWWW=false) { 
		if (useWWW) {
			StartCoroutine (Download (url, callback, request)); 
		} else {
			BestHttpDownload(url,callback,request);
		}
	}
	
	public void CallBackPing(double time)
	{
		// Convert.ToInt32 rounds to the nearest integer with ties to even, so 12.5 ms is shown as
		// 12.
		delayTime = Convert.ToInt32 (time);
	}
	
	void OnGUI()
	{
		if (delayTime == -1) {
			return;
		}

		if (!GKVersion.IsDev) {
			return;
		}

		// Colour bands: up to 100 ms is white, 101 to 299 is yellow, and 300 and above is red,
		// with red values capped at 9999 for display.
		if (delayTime > 100 && delayTime < 300) {
			GUI.color = Color.yellow;
		} else if (delayTime <= 100) {
			GUI.color = Color.white ;
		} else {
			if(delayTime > 9999) {
				delayTime = 9999;
			}
			GUI.color = Color.red;
		}

		GUI.backgroundColor = Color.black;

		if(GKVersion.IsDev)
		{
			// The readout fills the bottom 20 pixels of the screen and starts at x 150 when
			// StartUp.instance exists, otherwise at 75.
			int x = StartUp.instance != null ? 150 : 75;
			GUI.Button(new Rect (x, Screen.height - 20, 55, 20), delayTime.ToString() + "ms");
		}
		else
			GUI.Button(new Rect (0, Screen.height - 20, 55, 20), delayTime.ToString() + "ms");
	}
}
