using System;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The account the line server signs in with, kept in the player prefs: the user id it gave and
/// this device's mobile id. OrgMobileID is the first mobile id the device ever had.
/// </summary>
public class AccountProxy : Proxy
{
	public new const string NAME = "AccountProxy";
	private const string USER_ID = "GKGame_UserID";
	private const string MOBILE_ID = "GKGame_MobileID";
	private const string ORG_MOBILE_ID = "GKGame_OrgMobileID";

	public AccountProxy() : base(NAME) {}

	public static int UserID {
		get { return PlayerPrefs.GetInt(USER_ID, 0); }
		set { PlayerPrefs.SetInt(USER_ID, value); }
	}

	public static string MobileID {
		get {
			string id = PlayerPrefs.GetString(MOBILE_ID, "");
			if (id == "")
			{
				id = Guid.NewGuid().ToString("N");
				PlayerPrefs.SetString(MOBILE_ID, id);
			}
			return id;
		}
	}

	public static string OrgMobileID {
		get {
			string id = PlayerPrefs.GetString(ORG_MOBILE_ID, "");
			if (id == "")
			{
				id = MobileID;
				PlayerPrefs.SetString(ORG_MOBILE_ID, id);
			}
			return id;
		}
	}

	/// <summary>Forgets the user id and takes a new mobile id, so the next sign-in makes a new account.</summary>
	public static void ResetAccountInfo()
	{
		PlayerPrefs.DeleteKey(USER_ID);
		PlayerPrefs.DeleteKey(MOBILE_ID);
	}
}
