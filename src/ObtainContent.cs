using GKClient;
using GKView;
using SELSAVIO.MVC;

/// <summary>
/// The obtain window's content: lists an ObtainViewVO's items with their counts, one row each,
/// until it is closed.
/// </summary>
[ContentID("obtain_content")]
public class ObtainContent : BaseListView
{
	ObtainViewVO vo;

	public override void Open(object data)
	{
		vo = (ObtainViewVO)data;
		clearData();
		listView.ReloadData();
	}

	protected override int GetTotalNum(GKListView listView)
	{
		return vo == null ? 0 : vo.items.Count;
	}

	public override ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
	{
		IAPRewardItem item = (IAPRewardItem)base.ItemForRowAtIndexPath(listView, index);
		ItemVO it = vo.items[index];
		item.setItem(new int[] { 0, it.id, it.count }, index);
		return item;
	}

	public void OnClickClose()
	{
		GKFrameManager.Instance.Hide(window.id);
	}
}
