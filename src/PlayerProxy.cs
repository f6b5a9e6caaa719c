using System;
using System.Collections;
using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.AssetBundles;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The player's profile. Resources live in the city (CityProxy).
/// </summary>
public class PlayerProxy : Proxy
{
	public new const string NAME = "PlayerProxy";
	public const int NAME_MIN = 3;
	public const int NAME_MAX = 16;

	public PlayerVO playerVO = new PlayerVO();
	// The avatar last asked for under each tag, so that a slower earlier load does not win.
	private Dictionary<string, int> _avatarLoads = new Dictionary<string, int>();

	public PlayerProxy() : base(NAME) {}

	public static PlayerProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as PlayerProxy; }
	}

	public int Avatar {
		get { return playerVO.avatar; }
	}

	public long UserId {
		get { return playerVO.id; }
	}

	public bool FTEComplete {
		get { return playerVO.fteComplete; }
	}

	public void SeedConfig(ApiPlayerConfig config)
	{
		if (config == null)
			return;
		playerVO.id = config.user_id;
		playerVO.name = config.name;
		playerVO.avatar = config.avatar;
		playerVO.level = config.level;
		playerVO.exp = config.exp;
		playerVO.power = config.power;
		playerVO.vip = config.vip;
		playerVO.states = config.states ?? new List<int>();
		playerVO.fteComplete = config.fte != 0;
		playerVO.silenceEndTime = config.silence_end_time;
	}

	/// <summary>Stores the amounts in the city and tells that resources changed.</summary>
	public void SeedResource(ApiPlayerResource resource)
	{
		if (resource == null)
			return;
		Dictionary<ResourceConstants, long> res = CityProxy.Instance.City.resources;
		res[ResourceConstants.FOOD] = resource.food;
		res[ResourceConstants.WOOD] = resource.wood;
		res[ResourceConstants.STONE] = resource.stone;
		res[ResourceConstants.ORE] = resource.ore;
		res[ResourceConstants.SLIVER] = resource.silver;
		res[ResourceConstants.GOLD] = resource.gold;
		SendNotification(new DefaultNotication("resource_change"));
	}

	public IEnumerator delaySeedResource(ApiPlayerResource resource, float delay)
	{
		yield return new WaitForSeconds(delay);
		SeedResource(resource);
	}

	/// <summary>True, after telling the player, while the player is banned from speaking.</summary>
	public bool CheckIsSilence()
	{
		if (playerVO.silenceEndTime <= Settings.ServerTime)
			return false;
		ShowSilence();
		return true;
	}

	public void ShowSilence()
	{
		GKAlert.Show(I18n.T("alert.notice.silence"));
	}

	/// <summary>A name of NAME_MIN to NAME_MAX letters with no filtered word; otherwise a toaster says why.</summary>
	public bool VerifyPlayerName(string name)
	{
		string error = null;
		if (string.IsNullOrEmpty(name) || name.Length < NAME_MIN || name.Length > NAME_MAX)
			error = "toaster.playername.length";
		else if (WordFilterSystem.Ins.HasWord(name))
			error = "toaster.playername.invalid";
		if (error == null)
			return true;
		ToasterProxy.Instance.ShowToaster(I18n.T(error), "common_tanhao");
		return false;
	}

	/// <summary>
	/// Loads the avatar's portrait into the texture, showing the indicator meanwhile; a missing
	/// bundle falls back to the local copy. Only the last request of a tag is applied.
	/// </summary>
	public void loadHeroAvatar(int avatar, Object owner, GameObject indicator, UITexture texture, Action callback, string tag)
	{
		_avatarLoads[tag] = avatar;
		if (indicator != null)
			indicator.SetActive(true);
		string name = "hero_avatar_" + avatar;
		Bundles.Instance.LoadAsset(owner, name, typeof(Texture2D), delegate(Object receive) {
			if (_avatarLoads[tag] != avatar)
				return;
			if (receive == null)
				receive = Resources.Load<Texture2D>("Textures/localbundle/" + name);
			if (indicator != null)
				indicator.SetActive(false);
			if (texture != null)
				texture.mainTexture = receive as Texture;
			if (callback != null)
				callback();
		});
	}

	public Texture loadIcoTexture(int avatar)
	{
		return Resources.Load<Texture2D>("Textures/hero/ico/hero_ico_" + avatar);
	}
}
