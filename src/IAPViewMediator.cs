/*
 * Drives IAPView. OnCreate stores the view type and sets the window title, and it builds the view
 * at once if PaymentProxy already holds packs. If IAP is not yet initialized, it starts
 * initialization with the indicator shown and polls checkIAPInitializ every 0.1 s; otherwise it
 * schedules a refresh. "purchaseUIInitialzed" rebuilds the view only when the pack list has
 * changed, and "PURCHASE_COMPLETE" schedules a refresh on the view.
 */
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;

public class IAPViewMediator : GKContentMediator
{
	public new const string NAME = "IAPViewMediator";
	
	IAPViewTypeConstants type;
    public IAPViewMediator(object view) : base(NAME, view)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    
    protected override void OnCreate(object data)
    {
    	type = (IAPViewTypeConstants)data;
    	// The GIFT type gets an empty window title, because the view then shows its own title
    	// label.
    	SetTitle(type == IAPViewTypeConstants.GIFT ? string.Empty : SELSAVIO.I18N.I18n.T("common.get_gold"));
		// With no packs held yet, the view stays empty until the purchase UI notification arrives.
		if (PaymentProxy.Instance.iapList.Count > 0)
		{
			IAPView.clearData();
			IAPView.initData(type);
		}
		
		if (!PaymentProxy.Instance.isIAPInitialized())
		{
			IAPView.ShowDialogIndicator();
			PaymentProxy.Instance.InitIAPForLogic();
			IAPView.InvokeRepeating("checkIAPInitializ", 0.0f, 0.1f);
		}
		else 
		{
			UpdateIapList();
		}
    }
    
    public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
    {
        Dictionary<string, System.Action<INotification>> interest = new Dictionary<string, System.Action<INotification>>();
        // The key must match the sender's spelling exactly as it stands.
        interest.Add("purchaseUIInitialzed", InitIapList);
        interest.Add("PURCHASE_COMPLETE", UpdateIapList);
        return interest;
    }
    
    private void InitIapList(INotification noti = null)
    {
		if (IAPView != null)
		{
			List<IapVO> iapList = PaymentProxy.Instance.getIapList(type);
			// The list has changed when the count differs, an Id is new or a LimitLeft has changed.
			// Only then is the view rebuilt.
			bool changed = (IAPView.preIDList.Count != iapList.Count);
			if (!changed)
			{
				foreach (IapVO iapVO in iapList)
				{
					if (!IAPView.preIDList.ContainsKey(iapVO.Id) || IAPView.preIDList[iapVO.Id] != iapVO.LimitLeft)
					{
						changed = true;
						break;
					}
				}
			}
			if (changed)
			{
				IAPView.clearData();
				IAPView.initData(type);
			}
		}
    }
    
    private void UpdateIapList(INotification noti = null)
    {
		if (IAPView != null)
		{
			// The refresh runs through the view's Invoke, so a clearData on the view before it
			// fires cancels it.
			IAPView.Invoke("timeRefreshIapList", 0.1f);
		}
    }
    
    private IAPView IAPView
    {
    	get { return m_viewComponent as IAPView; }
    }
}
