/// <summary>
/// A shop page of time-limited packs: timeLabel counts down to the packs' next refresh.
/// </summary>
public class IAPAdvanceItem : IAPItem
{
	public UILabel timeLabel;

	public override void initData(IAPItemData data, int depth)
	{
		base.initData(data, depth);
		if (!IsInvoking("refreshTime"))
		{
			InvokeRepeating("refreshTime", 0f, 1f);
		}
	}

	protected void refreshTime()
	{
		timeLabel.text = Formatter.FormatTime(PaymentProxy.Instance.toNextTime(data.voList[0].IapGDS), false);
	}
}
