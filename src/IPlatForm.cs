using UnityEngine;
using System.Collections.Generic;
using SELSAVIO;

public abstract class IPlatForm {
	/// <summary>
	/// Platfrom OS
	/// </summary>
	protected enum OSEnum {
		IOS = 0,
		ANDROID = 1,
		EDITOR = 2,
		UWP = 3,
		KINDLE = 4,
		WEBGL = 5,
		GAMEROOM = 6,
		TAPTAP = 7,
	}

	/// <summary>
	/// Platform packages
	/// </summary>
	protected enum PlatformRules {
		ELVAZA = 0,
		OASIS = 1,
		ARABIC = 2,
		MG = 3,
		IRON = 4,
	}

	protected string m_platformToken;
    protected string m_platformUID;
	protected int m_platform;
	protected int m_package; 

	/// <summary>
	/// 不同平台返回登录参数
	/// </summary>
	public abstract Dictionary<string, object> ILineSvrArgs();

	/// <summary>
	/// 登陆平台接口(非SDK接入登陆可继续方法体而不实现具体)
	/// </summary>
	virtual public void ILoginPlatForm()
	{
	}
	/// <summary>
	/// 镜像平台类型接口
	/// </summary>
	protected int m_os {
		get {
			#if UNITY_ANDROID
			return (int)OSEnum.ANDROID;
			#else
			return (int)OSEnum.IOS;
			#endif
		}
	}
	/// <summary>
	/// 返回平台类型接口
	/// </summary>
	virtual public int IGetOS()
	{
		return m_os;
	}

    virtual public void ISwitchUser(System.Action callback = null)
    {

    }

	/// <summary>
	/// 上传用户数据
	/// </summary>
	virtual public void IUploadUserData() {

	}

	virtual public void ITrackTutorialCompletionEvent(string af_success, string af_content_id){
		
	}

	virtual public void IEntranceSceneHandler(){
		
	}

	virtual public void IRestartGameHandler(){
		
	}


	/// <summary>
	/// 切换语言接口
	/// </summary>
	virtual public void IChangeLanguage(int lang) {

	}

	/// <summary>
	/// 维度TRACK埋点
	/// </summary>
    public virtual void ITrackEvent(string eventname, Dictionary<string, string> parameters) {

    }

	/// <summary>
	/// 城堡TRACK埋点
	/// </summary>
	public virtual void ITrackCastleLevelEvent(int level) {

	}

	/// <summary>
	/// 城堡6你以后TRACK埋点
	/// </summary>
	public virtual void ITrackCastleLevel6Event(int level, int exp) {

	}

	/// <summary>
	/// 英雄TRACK埋点
	/// </summary>
	public virtual void ITrackHeroLevelEvent(int level) {

	}

	/// <summary>
	/// 登陆GameServer成功TRACK埋点
	/// </summary>
	virtual public void ITrackLoginGameServerEvent() {

	}
	/// <summary>
	/// 充值成功TRACK 埋点
	/// </summary>
	virtual public void ITrackPaymentSuccessEvent() {

	}
	/// <summary>
	/// 购买道具TRACK埋点
	/// </summary>
	virtual public void ITrackPurchaseEvent(string contentID, string contentType, string revenue, string currency) {

	}

    /// <summary>
    /// 登录后回调
    /// </summary>
    virtual public void ILoginPlatFormCallBack(string UserInfo) {

	}

	/// <summary>
	/// 支付后回调
	/// </summary>
	virtual public void INotifyPaymentSuccess() {

	}

	/// <summary>
	/// 充值平台回调
	/// </summary>
	virtual public void IPaymentCallBack(string result) {

	}

	/// <summary>
	/// 接收充值数据
	/// </summary>
    virtual public void IReceivePaymentRefresh() {

	}

	/// <summary>
	/// Buys the product.
	/// </summary>
	abstract public void IBuyProductID(string productID, int iap_id);

	/// <summary>
	/// Is the IAP initialized.
	/// </summary>
	abstract public bool IisIAPInitialized();

	/// <summary>
	/// Init the IAP for logic.
	/// </summary>
	abstract public void IInitIAPForLogic();

	/// <summary>
	/// 返回价格.
	/// </summary>
	abstract public string IlocalizedPriceString(string productID);

	/// <summary>
	/// 得到原价.
	/// </summary>
	abstract public string IoriginalPriceString(string productID, float percent);

	/// <summary>
	/// GetProductID.
	/// </summary>
	abstract public string IGetProductID(string OriginID);
}
