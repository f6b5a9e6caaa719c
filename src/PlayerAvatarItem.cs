/*
 * A list row for a player avatar. initUI finds the "ico" texture child when none is assigned and
 * logs an error if it is missing. initData loads the stored avatar image into that texture. The
 * two click handlers send the item's id upward as text.
 */
using System;
using SELSAVIO;
using UnityEngine;

public class PlayerAvatarItem : ViewListItem
{
	public static string TypeName = "PlayerAvatarItem";
	public override string Type
	{ 
		get
		{
			return TypeName;
		}
	}
	public UITexture _ico;
	/// <summary>
	/// Sent as a string with both click messages.
	/// </summary>
	int id;

	public int avatar {get;set;}
	
	public override void initUI()
	{
		if (_ico == null)
		{
			Transform ico = transform.Find("ico");
			if (ico != null)
			{
				_ico = (UITexture)ico.GetComponent(typeof(UITexture));
			}
			if (ico == null || _ico == null)
			{
				Debug.LogError("-----Can't find child 'ico' in ResQuickGetItem!");
			}
		}
		
		transform.Reset();
	} 
	
	public void initData(GKClient.PlayerAvatarVO playerAvatar)
	{
		// Loads PlayerProxy's stored avatar, not a value from playerAvatar, and passes no
		// indicator and no callback.
		avatar = PlayerProxy.Instance.Avatar;
		PlayerProxy.Instance.loadHeroAvatar(PlayerProxy.Instance.Avatar, this, null, _ico, null, "hero_avatar");
	}

	public void onItemUse()
	{
		SendMessageUpwards("clickItemUse", id.ToString());
	}
	
	public void onItemGetUse()
	{
		SendMessageUpwards("clickItemGetUse", id.ToString());
	}
}
