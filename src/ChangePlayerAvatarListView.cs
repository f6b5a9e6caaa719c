/*
 * Lets the player pick a new avatar from a set of icon textures and preview it before confirming.
 * show activates the object and calls initData, which builds the icon lookup once and then
 * highlights the stored avatar. Picking a different icon starts the avatar texture's alpha tween.
 * endSetPlayerAvatar records the chosen id, loads its hero image with a callback that reverses
 * that tween, and shows the OK button only when the choice differs from the stored avatar.
 */
using System;
using System.Collections.Generic;
using SELSAVIO;
using UnityEngine;

public class ChangePlayerAvatarListView : MonoBehaviour
{
	public const int HERO_AVATAR_MAX = 8;
	
	public int avatar {get;set;}
	
	public UITexture avatarTexture;
	public GameObject icos;
	public GameObject okButton;
	public GameObject indictor;	
	
	UITexture[] icoTextures;
	GameObject[] icoSelects;
	/// <summary>
	/// Maps each icon id, parsed from the icon object's name, to its index in icoTextures and
	/// icoSelects; icon names must be unique integers or Convert or Add throws.
	/// </summary>
	Dictionary<int,int> icoIds;
	
	/// <summary>
	/// Id of the highlighted icon; 0 means nothing is highlighted yet, so selectIco has no old
	/// marker to clear.
	/// </summary>
	int currentId;

	bool isInitUI;
	
	public void initData()
	{
		initUI();
		setDatas();
	}
	
	void initUI()
	{
		if (isInitUI)
		{
			return;
		}
		isInitUI = true;
		
		icoTextures = icos.GetComponentsInChildren<UITexture>();
		int icoNum = icoTextures.Length;
		icoSelects = new GameObject[icoNum];
		icoIds = new Dictionary<int, int>(icoNum);
		
		for (int i = 0; i < icoNum; i++)
		{
			int icoId = System.Convert.ToInt32(icoTextures[i].gameObject.name);
			icoTextures[i].mainTexture = PlayerProxy.Instance.loadIcoTexture(icoId);
			icoSelects[i] = icoTextures[i].transform.Find("select").gameObject;
			icoSelects[i].SetActive(false);
			icoIds.Add(icoId, i);
		}
	}
	
	void setDatas()
	{
		avatar = PlayerProxy.Instance.Avatar;
		selectIco(PlayerProxy.Instance.Avatar);
	}
	
	public void show()
	{
		gameObject.SetActive(true);
		initData();
	}
	
	public void hide()
	{
		gameObject.SetActive(false);
	}
	
	public bool isShow()
	{
		return this.gameObject.activeSelf;
	}
	
	public void onClickOK()
	{
		if (currentId != PlayerProxy.Instance.Avatar)
		{
			SendMessageUpwards("clickChangePlayerAvatar", currentId);
		}
	}
	
	public void onClickClose()
	{
		SendMessageUpwards("clickChangePlayerAvatarClose");
	}
	
	public void onClickIco(GameObject go)
	{
		selectIco(System.Convert.ToInt32(go.name));
	}
	
	void selectIco(int id)
	{
		// Clears the old marker first; when id equals currentId, the same marker is turned off
		// here and back on below.
		if (currentId != 0)
		{
			icoSelects[icoIds[currentId]].SetActive(false);
		}
		// Only a real change starts the fade, so clicking the highlighted icon again leaves the
		// preview alone; an id that is not in icoIds throws KeyNotFoundException below.
		if (currentId != id)
		{
			currentId = id;
			setPlayerAvatar();
		}
		icoSelects[icoIds[currentId]].SetActive(true);
	}
	
	public void setPlayerAvatar()
	{
		avatarTexture.GetComponent<TweenAlpha>().PlayForward();
	}
	
	public void endSetPlayerAvatar()
	{
		avatarTexture.mainTexture = null;
		avatar = currentId;
		PlayerProxy.Instance.loadHeroAvatar(currentId, this, indictor, avatarTexture, delegate{
			avatarTexture.GetComponent<TweenAlpha>().PlayReverse();
		}, "ChangePlayerAvatar");
		// For example, stored avatar 3 and chosen 5 shows the button, and choosing 3 again hides
		// it.
		okButton.SetActive(currentId != PlayerProxy.Instance.Avatar);
	}
}
