/*
 * Bundles local x/y, a menu flag, a from-UI flag and a callback. The notification name comes from
 * the sender, not from a constant.
 */
using System;
using SELSAVIO.MVC;

/// <summary>Shows the map at a cell.</summary>
public class SearchMapNotification : Notification
{
	public int localX;
	public int localY;
	public bool isShowMenu;
	public bool fromUI;
	public Action callback;

	public SearchMapNotification(string name, int localX, int localY, bool isShowMenu, bool fromUI, Action callback) : base(name)
	{
		this.localX = localX;
		this.localY = localY;
		this.isShowMenu = isShowMenu;
		this.fromUI = fromUI;
		this.callback = callback;
	}
}
