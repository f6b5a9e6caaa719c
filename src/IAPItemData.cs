using System.Collections.Generic;
using GKClient;

/// <summary>
/// One page of the shop: packs of one iap_type.
/// </summary>
public class IAPItemData
{
	public int type;
	public List<IapVO> voList;

	public IAPItemData(int type, List<IapVO> voList)
	{
		this.type = type;
		this.voList = voList;
	}
}
