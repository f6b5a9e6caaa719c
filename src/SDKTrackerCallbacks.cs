/*
 * A single instance that lasts across scene loads and passes login info and payment results as
 * strings to GKPlatform.
 */
using UnityEngine;

public class SDKTrackerCallbacks : MonoBehaviour {
	public static SDKTrackerCallbacks Instance { get; private set; }
	public void Awake()
	{
		// The first instance is kept; any later one destroys its own GameObject.
		if (null == Instance)
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void Start()
	{
		GKOther.SurfaceViewSetZOrderNotTop ();
	}

	public static void Dispose()
	{
		if (null != Instance)
		{
			Destroy(Instance.gameObject);
		}
	}

    public void reloadGameWithUserInfo(string userInfo)
    {
        GKPlatform.Instance.LoginCallBack(userInfo);
    }

	public void oasPayResponse(string info) 
	{
		GKPlatform.Instance.PaymentCallBack (info);
	}
}
