using System.Globalization;
using UnityEngine;

public static class ExtraMethods
{
	/// <summary>1234567 → "1,234,567".</summary>
	public static string FormatWithComma(this int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>Local position and rotation to zero, scale to one (after re-parenting).</summary>
	public static void Reset(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
}
