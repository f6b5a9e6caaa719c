/*
 * Renames the player through the get-and-use item window. Both actions trim the typed name, check
 * it with VerifyPlayerName, send the rename request and hide the quick window. The plain use path
 * also stops when the player is silenced and sends 0 as the second argument. The get-and-use path
 * sends the gold label's number instead.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;

[SELSAVIO.MVC.Register(typeof (ChangePlayerNameWindowMediator))]
[ContentID("player_changename_content")]
[RequireComponent(typeof (__RegisterMediator))]
public class ChangePlayerNameWindow : GetAndUseItemWindow
{
	public UIInput input;
	public UILabel inputText;

	public override void initData(GetAndUseItemData itemData)
	{
		base.initData(itemData);
		inputText.text = SELSAVIO.I18N.I18n.T("input.name.notice");
	}

	public void onInputSubmit()
	{
	}
	
	public override void onClickUse()
	{
		if(PlayerProxy.Instance.CheckIsSilence()) return;
		
		string name = input.value.Trim();
		if (PlayerProxy.Instance.VerifyPlayerName(name))
		{
			NetProxy.Instance.OnChangePlayerName(name, 0);
			QuickWindow.instance.Hide();
		}
	}
	
	public override void onClickGetUse()
	{
		string name = input.value.Trim();
		if (PlayerProxy.Instance.VerifyPlayerName(name))
		{
			// goldNumber's text must parse as an int, or Convert throws FormatException.
			NetProxy.Instance.OnChangePlayerName(name, System.Convert.ToInt32(goldNumber.text));
			QuickWindow.instance.Hide();
		}		
	}
}
