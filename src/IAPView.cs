/*
 * Paged shop view for in-app purchase packs. initData fetches the packs for one view type and
 * groups runs of consecutive packs that share an iap_type. It then cuts each group into pages: one
 * pack per page for SPECIAL, two for ADVANCE and six for other types. Each page becomes a list row
 * with its own page point, and setPageUI marks the focused page's point and title. Arrow clicks
 * and drag starts go through changePage, which uses isPageMoving to ignore input until setPageUI
 * runs again. preIDList records each pack's LimitLeft so the mediator can tell whether a refreshed
 * list differs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;

[SELSAVIO.MVC.Register(typeof (IAPViewMediator))]
[ContentID("iapview")]
[RequireComponent(typeof (__RegisterMediator))]
public class IAPView : BaseListView
{
	public UIToggle SendServerRequest_debug;
	public static int refreshIapTime = 10;								// 礼包剩余购买时间刷新间隔时间

	/// <summary>
	/// changePage modes: step left, step right, jump to the page named by a point object, or react
	/// to the start of a drag.
	/// </summary>
	const int MOVE_TYPE_LEFT = 0;
	const int MOVE_TYPE_RIGHT = 1;
	const int MOVE_TYPE_DIRECT = 2;
	const int MOVE_TYPE_DRAG = 3;
	
	public Transform pagePointTemp;
	public Transform pagePointsParent;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject indicator;
	
	public UILabel lblTitle;
	public UISprite spTitle;

	/// <summary>
	/// The template point's x is the centre of the row of page points.
	/// </summary>
	float pagePointCenterX;
	float pagePointY;
	/// <summary>
	/// Set when a page move starts and cleared in setPageUI; while set, changePage returns at once.
	/// </summary>
	bool isPageMoving;
	UIPanel pagePointsPanel;
	
	List<IAPItemData> itemDataList = new List<IAPItemData>();	
	int currentIndex = -1;						// 当前页
	object lockObject = new object();
	
	/// <summary>
	/// Maps each pack Id to its LimitLeft as of the last initData; Add throws on a repeated Id, so
	/// clearData must empty this before each rebuild.
	/// </summary>
	public Dictionary<int,int> preIDList = new Dictionary<int, int>();

	int jumpPageID = -1;
	/// <summary>The jump page of a shop that wakes now (Utils.ShowSecondBuildingJob sets it around the opening).</summary>
	public static int nextJumpPageID = -1;

	public void Awake()
	{
		base.Awake();
		// The static value is read once here; SetJumpPage can replace it later.
		jumpPageID = nextJumpPageID;
		
		isFocusItem = true;
		
		listView.onListViewDragBegin = onDragBegin;
		// The end of a drag calls setPageUI, which clears isPageMoving and updates the page point.
		listView.onListViewDragFinished = setPageUI;

		// The template is hidden because it is only cloned by initPagePoints.
		pagePointTemp.gameObject.SetActive(false);
		pagePointCenterX = pagePointTemp.localPosition.x;
		pagePointY = pagePointTemp.localPosition.y;
		pagePointsPanel = pagePointsParent.GetComponent<UIPanel>();

		lblTitle.gameObject.SetActive(false);
		spTitle.gameObject.SetActive(false);
	}
		
	public void initData(IAPViewTypeConstants type)
	{
		window.ChangeMaskClickEvent(false);
		
		initUI();
		
		Indicator indicator = gameObject.GetComponentInChildren<Indicator>();
		if (null != indicator)
		{
			indicator.gameObject.SetActive(false);
		}

		
		Dictionary<int,List<IapVO>> groupList = new Dictionary<int, List<IapVO>>();
		List<IapVO> iapList = PaymentProxy.Instance.getIapList(type);
		// Marker group type; the first pack opens a group unless its iap_type equals this value.
		int groupType = -888;
		List<IapVO> voList = null;
		
		foreach (IapVO iapVO in iapList)
		{
			preIDList.Add(iapVO.Id,iapVO.LimitLeft);
			// Groups are runs of equal iap_type, so each type's packs must be contiguous in
			// iapList; a type that appears again after another type reaches groupList.Add with an
			// existing key, which throws.
			if (groupType != iapVO.IapGDS.iap_type)
			{
				if (voList != null)
				{
					groupList.Add(groupType,voList);
				}
				voList = new List<IapVO>();
				groupType = iapVO.IapGDS.iap_type;
			}
			voList.Add(iapVO);
		}
		if (voList != null && voList.Count > 0)
		{
			groupList.Add(groupType,voList);
		}
		
		foreach (int groupKey in groupList.Keys)
		{
			List<IapVO> groupPacks = groupList[groupKey];
			switch ((IAPTypeConstants)groupKey)
			{
				case IAPTypeConstants.SPECIAL: 
				{
					foreach (IapVO vo in groupPacks)
					{
						List<IapVO> pagePacks = new List<IapVO>();
						pagePacks.Add(vo);
						itemDataList.Add(new IAPItemData(groupKey,pagePacks));
					}
					break;	
				}
				case IAPTypeConstants.ADVANCE: 
				{
					// Example: 5 ADVANCE packs give pages of 2, 2 and 1.
					for (int i = 0 ; i < groupPacks.Count ; i+=2)
					{
						List<IapVO> pagePacks = new List<IapVO>();
						for (int j =0 ; j < 2; j++)
						{
							if (i+j < groupPacks.Count)
							{
								pagePacks.Add(groupPacks[i+j]);
							}
						}
						itemDataList.Add(new IAPItemData(groupKey,pagePacks));
					}
					break;	
				}
				default:
				{
					// Example: 13 packs give pages of 6, 6 and 1.
					for (int i = 0 ; i < groupPacks.Count ; i+=6)
					{
						List<IapVO> pagePacks = new List<IapVO>();
						for (int j =0 ; j < 6; j++)
						{
							if (i+j < groupPacks.Count)
							{
								pagePacks.Add(groupPacks[i+j]);
							}
						}
						itemDataList.Add(new IAPItemData(groupKey,pagePacks));
					}
					break;	
				}
			}
			
		}
		// The scroll is reset before reloading, so the rebuilt pages start at the first row.
		listView.ResetPosition();
		listView.ReloadData();
		
		lblTitle.gameObject.SetActive(type == IAPViewTypeConstants.GIFT);
		spTitle.gameObject.SetActive(type == IAPViewTypeConstants.GIFT);
		
		initPagePoints();
		
		// The first page is marked here; JumpToPage may then move the focus and mark another page.
		setPageUI();
		JumpToPage();
		
		// 活动礼包后台关闭导致道具列表为空,直接关闭界面
		if (itemDataList == null || itemDataList.Count == 0)
		{
			GKFrameManager.Instance.Hide(this.window.id);
		}
	}
	
	public override ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
	{
		IAPItem item = (IAPItem) base.ItemForRowAtIndexPath(listView, index);
		// Each row gets a depth one above the page-point panel.
		item.initData(itemDataList[index],pagePointsPanel.depth+1);
        return item;
	}
	
	protected override int GetTotalNum(GKListView listView)
	{
		if (itemDataList == null)
		{
			return 0;
		}
        return itemDataList.Count;
	}
	
	public override void clearData()
	{
		base.clearData();
		currentIndex = -1;
		itemDataList.Clear();
		preIDList.Clear();
		// DestroyImmediate removes the child at once, so childCount drops; Destroy would wait
		// until the end of the frame and this loop would not end.
		while (pagePointsParent.childCount > 0)
		{
			DestroyImmediate(pagePointsParent.GetChild(0).gameObject);
		}
		// Cancels every pending Invoke on this component, including timeRefreshIapList and
		// checkIAPInitializ.
		CancelInvoke();
	}
	
	public void OnClickPaymentBuy(IapVO iapVO)
	{
		PaymentProxy.Instance.BuyProductID(PaymentProxy.Instance.getPrefabProductID(iapVO) ,iapVO.Id);
	}

	public void OnClickPaymentMore(IapVO iapVO)
	{
		// Opens the offer dialog with the pack; IAPRewardViewMediator casts that data back to
		// IapVO.
		GKFrameManager.Instance.Show("iaprewardview_dialog", "iaprewardview_content", iapVO, "bigtransformwindow");
	}
	
	public void OnClickLeftArrow()
	{
		changePage(MOVE_TYPE_LEFT);
	}
	
	public void OnClickRightArrow()
	{
		changePage(MOVE_TYPE_RIGHT);
	}
	
	public void OnClickPagePoint(GameObject go)
	{
	}
	
	void onDragBegin()
	{
		changePage(MOVE_TYPE_DRAG);
	}
	
	void changePage(int type, GameObject go = null)
	{
		lock (lockObject)
		{
			if (isPageMoving)
			{
				return;
			}
			// Example: focused on page 0, a left click clamps to 0, matches the focused page and
			// returns; with 3 pages, a right click on page 2 also returns.
			int focusIndex = 0;
			int focusedIndex = listView.FocusedItemIndex;
			if (type == MOVE_TYPE_LEFT)
			{
				focusIndex = focusedIndex;
				focusIndex--;
				if (focusIndex < 0)
				{
					focusIndex = 0;
				}
			}
			else if (type == MOVE_TYPE_RIGHT)
			{
				focusIndex = focusedIndex;
				int count = itemDataList.Count;
				focusIndex++;
				if (focusIndex > count-1)
				{
					focusIndex = count-1;
				}
			}
			else if (type == MOVE_TYPE_DIRECT)
			{
				// The point object's name must be a page index.
				focusIndex = System.Convert.ToInt32(go.name);
			}
			else if (type == MOVE_TYPE_DRAG)
			{
				// The drag target is only set to differ from the focused page, so a drag always
				// continues; the list scrolls itself, and the drag-finished callback runs
				// setPageUI.
				focusIndex = focusedIndex+1;
			}
			if (focusIndex == focusedIndex)
			{
				return;
			}
			isPageMoving = true;
			if (type == MOVE_TYPE_DIRECT)
			{
				// The jump is instant, so the page marks are updated right away.
				listView.Focus(focusIndex,0,true);
				setPageUI();
			}
			else if (type == MOVE_TYPE_DRAG)
			{
				hideArrows();
			}
			else
			{
				listView.Focus(focusIndex,0.5f);
				hideArrows();
			}
		}
	}
	
	void setPageUI()
	{
		// Guards the itemDataList[index] read below when there are no pages.
		if (itemDataList == null || itemDataList.Count == 0)
		{
			return;
		}
		int index = listView.FocusedItemIndex;
		setArrows(index);
		isPageMoving = false;
		// currentIndex is -1 after clearData, and then there is no old point to switch off.
		if (currentIndex >= 0)
		{
			Transform currentPoint = pagePointsParent.Find(currentIndex.ToString());
			if (currentPoint != null)
			{
				// An active "off" child shows the point as not selected.
				currentPoint.Find("off").gameObject.SetActive(true);
			}
		}
		Transform point = pagePointsParent.Find(index.ToString());
		if (point != null)
		{
			point.Find("off").gameObject.SetActive(false);
		}
		this.currentIndex = index;
	    // The title comes from the first pack on the page; every page holds at least one pack.
	    setIAPTitle(itemDataList[index].voList[0].Name);
	}
	
	void hideArrows()
	{
		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
	}
	
	void setArrows(int index)
	{
		leftArrow.SetActive(false);
		rightArrow.SetActive(false);
	}
	
	void initPagePoints()
	{
		int pageCount = itemDataList.Count;
		if (pageCount > 0)
		{
			int pointWidth = 38;
			// Example: 3 pages around centre 0 give points at -38, 0 and 38.
			float pointX = pagePointCenterX - (pageCount - 1) * 0.5f * pointWidth;
			for (int i = 0; i < pageCount; i++)
			{
				Transform point = UnityEngine.Object.Instantiate(pagePointTemp);
				point.parent = pagePointsParent;
				point.Reset();
				// Points are named by page index, so setPageUI can find them.
				point.gameObject.name = i.ToString();
				point.gameObject.SetActive(true);
				
				point.localPosition = new Vector3(pointX, pagePointY, 0);
				pointX += pointWidth;
			}
		}
	}

	public void timeRefreshIapList()
	{
		PaymentProxy.Instance.InitIAPForUI(ShowDialogIndicator, HideDialogIndicator);
	}
	
	public void delayTimeRefreshIapList()
	{
		Invoke("timeRefreshIapList", 1.5f);
	}

	public void ShowDialogIndicator()
	{
		GameObject dialog = null;
		GameObject indicator = null;
		// Unity's overloaded equality makes this false once the object is destroyed, so a late
		// callback passes null objects.
		if (this != null)
		{
			dialog = gameObject;
			indicator = this.indicator;
		}
		NetIndicatorManager.Instance.ShowCustomIndicator("IAPVIEW_INDICATOR", dialog, indicator);
	}

	public void HideDialogIndicator()
	{
		GameObject dialog = null;
		if (this != null )
		{
			dialog = this.gameObject;
		}
		NetIndicatorManager.Instance.HideCustomIndicator("IAPVIEW_INDICATOR", dialog);
	}

	/// <summary>
	/// The mediator polls this every 0.1 s until IAP is initialized; the view list is then
	/// refreshed and the polling stops.
	/// </summary>
	public void checkIAPInitializ()
	{
		if (PaymentProxy.Instance.isIAPInitialized())
		{
			HideDialogIndicator();
			timeRefreshIapList();
			CancelInvoke("checkIAPInitializ");
		}
	}

	public void SetJumpPage(int pageID)
	{
		jumpPageID = pageID;
	}

	private void JumpToPage()
	{
		// Only the QUEUE id jumps, focusing the first page with a pack whose Id equals jumpPageID.
		switch ((IAPIDConstants)jumpPageID)
		{
			case IAPIDConstants.QUEUE:
			{
				for (int i = 0, max = itemDataList.Count; i < max; i++)
				{
					if (itemDataList[i].voList.Find(a => a.Id == jumpPageID) != null)
					{
						listView.Focus(i,0,true);
						setPageUI();
						break;
					}
				}
				
				break;
			}
			default: break;
		}
	}

	public void OnDestroy()
	{
		// Polling still running means the indicator is still shown, so it is hidden before
		// teardown.
		if (IsInvoking("checkIAPInitializ"))
		{
			HideDialogIndicator();
		}
		CancelInvoke();
	}

	public void setIAPTitle(string name)
	{
		lblTitle.text = name;
		// The title background is kept 216 wider than the text.
		spTitle.width = lblTitle.width + 216;
	}
}
