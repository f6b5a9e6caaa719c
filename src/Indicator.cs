using UnityEngine;

/// <summary>
/// A busy spinner placed inside a screen; screens hide a leftover one when they fill.
/// </summary>
public class Indicator : MonoBehaviour
{
	public UISprite spinner;
	public float degreesPerSecond = 360f;

	void Update()
	{
		if (spinner != null)
		{
			spinner.transform.localRotation = Quaternion.Euler(0f, 0f, -degreesPerSecond * Time.time);
		}
	}
}
