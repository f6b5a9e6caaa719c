/*
 * Keeps a special offer item's refresh-time badge sized to its text. setRefreshTime widens the
 * background to fit the icon and the label. It then places the icon near the left edge and the
 * label just to the icon's right.
 */
using UnityEngine;
using SELSAVIO;
using GKClient;

public class IAPSpecialItem : IAPAdvanceItem
{
	public UITexture picTexture;
	public UILabel onlyone;
	public UISprite onlyoneBg;
	public GameObject onlyoneObj;
	public GameObject freshObj;
	public UILabel payBuilder;
	public GameObject payBuilderObj;
	public UILabel desc;
	public UISprite freshTimeBg;
	public UISprite freshTimeIcon;
	
	int preTimeLabelWidth;

	public void setRefreshTime()
	{
		// The layout is redone only when the label width has changed since the last call.
		if (preTimeLabelWidth != timeLabel.width)
		{
			preTimeLabelWidth = timeLabel.width;
			int iconWidth = freshTimeIcon.width;
			// Example: icon 40 and label 60 give a width of 125; the icon x is -62.5+30 = -32.5,
			// and the label x is -32.5+(40+60)*0.5 = 17.5.
			freshTimeBg.width = iconWidth + preTimeLabelWidth + 25;
			Vector3 pos = freshTimeIcon.transform.localPosition;
			pos.x = -freshTimeBg.width * 0.5f + 30;
			freshTimeIcon.transform.localPosition = pos;
			pos = timeLabel.transform.localPosition;
			pos.x = freshTimeIcon.transform.localPosition.x + (freshTimeIcon.width + timeLabel.width) * 0.5f;
			timeLabel.transform.localPosition = pos;
		}
	}
}
