using UnityEngine;

/// <summary>
/// The screen-centre banner that shows the experience and power gained, one row each.
/// </summary>
public class ExpPowerFlyIcon : FlyIcon
{
	public GameObject exp;
	public UILabel expLabel;
	public UISprite expSprite;
	public UILabel expValue;
	public GameObject power;
	public UILabel powerLabel;
	public UISprite powerSprite;
	public UILabel powerValue;
}
