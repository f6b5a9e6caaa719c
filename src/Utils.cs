using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Small UI and formatting helpers shared by the screens.
/// </summary>
public static class Utils
{
	static LevelUpCollectEffect collectEffect;

	static readonly Dictionary<string, string> currencySymbols = new Dictionary<string, string> { { "USD", "$" }, { "HKD", "HK$" } };

	/// <summary>The button stops taking clicks.</summary>
	public static void disabledButton(UIButton button)
	{
		button.isEnabled = false;
	}

	public static void enabledButton(UIButton button)
	{
		button.isEnabled = true;
	}

	/// <summary>Flies an item icon with its count from position to targetPosition, by the scene's
	/// LevelUpCollectEffect (a new one when the scene has none).</summary>
	public static void collectionItems(Vector3 position, Vector3 targetPosition, Texture texture, int itemCount, float orthographicSize)
	{
		if (collectEffect == null)
		{
			collectEffect = UnityEngine.Object.FindObjectOfType<LevelUpCollectEffect>();
		}
		if (collectEffect == null)
		{
			collectEffect = new GameObject("LevelUpCollectEffect").AddComponent<LevelUpCollectEffect>();
		}
		collectEffect.collectionItems(position, targetPosition, texture, itemCount, orthographicSize);
	}

	/// <summary>World units per UI pixel of the interface root (NGUI's root scale is 2 / screen height).</summary>
	public static float getChromeUIRootScale()
	{
		return Screen.height > 0 ? 2f / Screen.height : 1f;
	}

	/// <summary>The frame colour of an item quality (ItemQualityConstants).</summary>
	public static Color getQualityColor(int quality)
	{
		switch ((ItemQualityConstants)quality)
		{
			case ItemQualityConstants.GREEN: return new Color(0.2f, 0.8f, 0.2f);
			case ItemQualityConstants.BLUE: return new Color(0.2f, 0.5f, 1f);
			case ItemQualityConstants.PURPLE: return new Color(0.7f, 0.3f, 0.9f);
			case ItemQualityConstants.RED: return new Color(0.9f, 0.2f, 0.2f);
			case ItemQualityConstants.ORANGE: return new Color(1f, 0.6f, 0.1f);
			default: return Color.white;
		}
	}

	/// <summary>Seconds left until the next day starts (UTC, the server's day).</summary>
	public static int getToNextDaySeconds()
	{
		DateTime now = DateTime.UtcNow;
		return (int)Math.Ceiling((now.Date.AddDays(1) - now).TotalSeconds);
	}

	/// <summary>Opens the shop on the packs of the type.</summary>
	public static void ShowPaymentView(IAPViewTypeConstants type)
	{
		GKFrameManager.Instance.Show("iapview_dialog", "iapview", type, "bigtransformwindow");
	}

	/// <summary>Opens the shop on the page of the second building queue pack: the page is set before the shop
	/// wakes, so its mediator builds it once and keeps its refresh.</summary>
	public static void ShowSecondBuildingJob()
	{
		IAPView.nextJumpPageID = (int)IAPIDConstants.QUEUE;
		ShowPaymentView(IAPViewTypeConstants.ANY);
		IAPView.nextJumpPageID = -1;
	}

	/// <summary>The value rounded to digits decimals.</summary>
	public static float Decimal(float value, int digits)
	{
		return (float)Math.Round(value, digits);
	}

	/// <summary>The currency symbol for an ISO 4217 code, or the code and a space.</summary>
	public static string getCurrency(string isoCode)
	{
		string symbol;
		if (isoCode != null && currencySymbols.TryGetValue(isoCode.ToUpperInvariant(), out symbol))
		{
			return symbol;
		}
		return string.IsNullOrEmpty(isoCode) ? "$" : isoCode + " ";
	}
}
