using UnityEngine;

/// <summary>
/// How a request's wait indicator shows: at the trigger object (CUSTOM: the trigger is the indicator
/// itself), or over the whole screen when POS is SCREEN.
/// </summary>
public class NetIndicatorVO
{
	public GameObject trigger;
	public INDICATOR_POS POS = INDICATOR_POS.SCREEN;
	public bool Mask = true;
}
