using UnityEngine;

/// <summary>The screen chrome over the city and map: avatar, resources, scene switch and the bottom-right buttons.</summary>
public class MainGameChrome : MonoBehaviour
{
	public MainGameChromeAvatar avatar;
	public MainGameChromeResource resource;
	public MainGameChromeSceneSwitch sceneSwitch;
	/// <summary>Holds the buttons, e.g. "Store".</summary>
	public GameObject bottomRight;
}

public class MainGameChromeAvatar : MonoBehaviour
{
	public UITexture avatarIco;
}

public class MainGameChromeResource : MonoBehaviour
{
	public UILabel lblPower;
}

public class MainGameChromeSceneSwitch : MonoBehaviour
{
	public UIButton btnGpsList;
}
