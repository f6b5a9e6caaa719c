/*
 * Implements the Unity IAP store listener for the game's own purchase flow. InitIAPForLogic maps a
 * fixed list of price-tier IDs through PaymentProxy, registers them, and starts UnityPurchasing;
 * OnInitialized or OnInitializeFailed later sets or clears the shared controller and extensions.
 * On a purchase, ProcessPurchase works out the game's iap id, stores it in pendingIapDic and
 * PlayerPrefs, sends the receipt to the game server and leaves the transaction pending. The server
 * callbacks then call setAfterServerVerify, which clears both records and confirms the purchase
 * with the store. A second set of methods covers the three fixed consumable, nonconsumable and
 * subscription IDs and only logs.
 */
using SELSAVIO;
using SELSAVIO.MVC;
using UnityEngine.Purchasing;
using UnityEngine;
using System;
using System.Collections.Generic;

public class IPayment : IStoreListener {
	/// <summary>
	/// Null until OnInitialized runs and set back to null by OnInitializeFailed, so getProduct
	/// returns null and setAfterServerVerify cannot confirm before a successful initialization.
	/// </summary>
	protected IStoreController controller;
	private IExtensionProvider extensions;
	private ConfigurationBuilder builder;

	/// <summary>
	/// Set while UnityPurchasing.Initialize is in flight so a second InitIAPForLogic call does not
	/// start another; both initialization callbacks clear it.
	/// </summary>
	private bool isIAPiniting = false;
	private static Action<bool> bur;

    public static string kProductIDConsumable = "consumable";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";

	private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
	private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

	/// <summary>
	/// Price-tier IDs; each one goes through PaymentProxy.getPrefabProductID before it is
	/// registered with the store.
	/// </summary>
	private readonly string[] ElvazaProductID = {
		"com.elvaza.rok.0.99",
		"com.elvaza.rok.4.99",
		"com.elvaza.rok.9.99",
		"com.elvaza.rok.19.99",
		"com.elvaza.rok.49.99",
		"com.elvaza.rok.99.99",
	};

	public IPayment() {

	}

	/// <summary>
	/// Maps a store product ID to the game iap id of a purchase awaiting server verification. There
	/// is one entry per product ID, so while an entry exists, a new purchase of that product reuses
	/// its iap id.
	/// </summary>
	protected Dictionary<string, int> pendingIapDic = new Dictionary<string, int> ();


	/// <summary>
	/// The builder is built only once. Mapped IDs that come out the same are registered once, and
	/// since getProductType returns Consumable, every product is added as consumable.
	/// </summary>
	public void InitIAPForLogic () {
		if (builder == null) {
			builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			List<string> idList = new List<string> ();
			for (int i = 0; i < ElvazaProductID.Length; i++) {
				string productID = PaymentProxy.Instance.getPrefabProductID (ElvazaProductID [i]);
				if (!idList.Contains(productID)) {
					ProductType type = getProductType ();
					if (type != ProductType.Subscription) {
						builder.AddProduct (productID, type);
					} else {
						builder.AddProduct(productID, ProductType.Subscription,
						new IDs
						{
							{ kProductNameAppleSubscription, AppleAppStore.Name},
							{ kProductNameGooglePlaySubscription, GooglePlay.Name}
						});
					}
					idList.Add (productID);
				}
			}
		}

		// After either callback clears the flag, a later call initializes again with the same
		// builder.
		if (!isIAPiniting) {
			UnityPurchasing.Initialize (this, builder);
			isIAPiniting = true;
		}
	}

	virtual public string localizedPriceString(string productID)
	{
		Product x = getProduct (productID);
		if (x != null) {
			return x.metadata.localizedPriceString;
		} else {
			// Used when the store has no product data. It swaps the prefix for "$", so with an
			// empty prefix "com.elvaza.rok.0.99" becomes "$com.elvaza.rok.0.99".
			return ProductPrefix.Length == 0 ? "$" + productID : productID.Replace(ProductPrefix, "$");
		}
	}

	/// <summary>
	/// Applies percent as a markup on the price, e.g. a store price of 4.99 with percent 1 gives
	/// 9.98, formatted "9.98". Without store data, the prefix is stripped and the rest of the ID is
	/// parsed as the price, so IDs must then hold a number after the prefix.
	/// </summary>
	virtual public string originalPriceString(string productID, float percent)
	{
		Product x = getProduct (productID);
		float price = 0.99f;
		string currency = string.Empty;
		if (x != null) {
			currency = Utils.getCurrency(x.metadata.isoCurrencyCode);
			price = (float)x.metadata.localizedPrice;
		} else {
			currency = "$";
			string tmpStr = ProductPrefix.Length == 0 ? productID : productID.Replace(ProductPrefix, string.Empty);
			price = float.Parse(tmpStr);
		}
		float tmp = price * (1f + percent);
		return currency + tmp.ToString ("F");
	}

    /// <summary>
    /// Empty here; subclasses return their ID prefix, which both price fallbacks strip.
    /// </summary>
    virtual public string ProductPrefix
    {
        get
        {
            return string.Empty;
        }
    }

	virtual public void BuyProductID(string productID, int iap_id) {}


	public bool isIAPInitialized()
	{
		return (controller != null && extensions != null);
	}


	public ProductType getProductType() {
		return ProductType.Consumable;
	}

	/// <summary>
	/// Returns null before initialization, and WithID yields null for an ID the store does not
	/// know.
	/// </summary>
	public UnityEngine.Purchasing.Product getProduct(string productID){
		if (controller != null) {
			return controller.products.WithID (productID);
		} else {
			return null;
		}
	}

	protected bool IsInitialized()
	{
		return (controller != null && extensions != null);
	}

	/// <summary>
	/// The Apple deferred-purchase listener only logs; a deferred purchase finishes later through
	/// ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		GKLog.Printf ("$$$ IAP OnInitialized");
		this.controller = controller;
		this.extensions = extensions;
		isIAPiniting = false;
		var apple = extensions.GetExtension<IAppleExtensions>();
		if (apple != null) {
			apple.RegisterPurchaseDeferredListener(OnDeferred);
		}
	}

	/// <summary>
	/// Shows the reason as a toast and resets state, so isIAPInitialized reports false and
	/// InitIAPForLogic may be called again.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log ("$$$ IAP OnInitializeFailed");
		ToasterProxy.Instance.ShowToaster(error.ToString(), "common_tanhao", 2f);
		controller = null;
		extensions = null;
		isIAPiniting = false;
	}

	/// <summary>
	/// The result is always Pending, so the store keeps redelivering the transaction until
	/// setAfterServerVerify confirms it. When no iap id is found, nothing is sent and the purchase
	/// stays pending.
	/// </summary>
	virtual public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		lock (e) {

			Debug.Log ("$$$ IAP ProcessPurchase");
			bool needsaveSavingPrefab = true;

			string productID = e.purchasedProduct.definition.id;
			int iapid = 0;
			// Lookup order: the in-memory entry first, then PlayerPrefs. An id read from
			// PlayerPrefs is already saved, so needsaveSavingPrefab turns false only when that
			// read is nonzero.
			if (pendingIapDic.ContainsKey (productID)) {
				iapid = pendingIapDic [productID];
			} else {
				iapid = PaymentProxy.Instance.getIapIDFromPlayerPrefs (productID);
				needsaveSavingPrefab = iapid == 0;
			}

			// The GDS lookup runs only when no id was found so far and isIapSavingNotExisting
			// reports true; needsaveSavingPrefab stays true, so an id found here is saved.
			if (iapid == 0 && PaymentProxy.Instance.isIapSavingNotExisting ()) {
				iapid = PaymentProxy.Instance.getAdvanceIDFromGDS (productID);
			}

			Debug.Log ("$$$ IAP ProcessPurchase productID: " + productID + ", iapID:" + iapid);

			if (iapid == 0) {
				Debug.Log ("$$$ IAP ProcessPurchase can't find IAP ID for " + productID);
			} else {
				if (!pendingIapDic.ContainsKey (productID)) {
					pendingIapDic.Add (productID, iapid);
				}
				if (needsaveSavingPrefab) {
					PaymentProxy.Instance.savePurchasePlayerPrefs (iapid, productID);
				}
				SendPurchaseRequestToGameServer (e.purchasedProduct, iapid);
			}

			return PurchaseProcessingResult.Pending;
		}
	}

	/// <summary>
	/// Records are cleared only for products that are in pendingIapDic. The toast needs a non-null
	/// product, but the screen indicator is hidden in every case.
	/// </summary>
	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		Debug.Log ("$$$ IAP OnPurchaseFailed");

		if(i!=null)
		{
			string key = i.definition.id;

			if(pendingIapDic.ContainsKey(key))
			{
				PaymentProxy.Instance.deletePurchasePlayerPrefs(key);
				pendingIapDic.Remove(key);
			}

			ToasterProxy.Instance.ShowToaster(String.Format("Purchase {0} Failed. PurchaseFailureReason: {1}", i.metadata.localizedTitle, p.ToString()), "common_tanhao", 0f);
		}
		PaymentProxy.Instance.hideScreenIndicator ();
	}



	private void OnDeferred(Product item)
	{
		Debug.Log("Purchase deferred: " + item.definition.id);
	}

	//server
	virtual public void SendPurchaseRequestToGameServer(Product product, int iap_id)
	{
		Debug.Log ("---product.receipt:"+product.receipt+ ",product.transactionID:" + product.transactionID);
		// Sends the receipt, iap id and transaction id. The server's success answer leads to
		// purchaseVerifySuccessCallback and its error answer to purchaseVerifyfailedCallback.
		NetProxy.Instance.OnPayment(product.receipt, iap_id, product.transactionID,
			delegate(){
				purchaseVerifySuccessCallback(product, iap_id);
			},
			delegate (SELSAVIO.Net.ServerPacket.Error err) {
				purchaseVerifyfailedCallback(product, iap_id, err);
			}
		);

	}

	/// <summary>
	/// Confirms the purchase before any UI. The item name is looked up in iapList, then
	/// iapRandomList, and the toast appears only if one of them has the id. The completion
	/// notification is sent either way.
	/// </summary>
	protected void purchaseVerifySuccessCallback(Product product, int iap_id) {
		//Track GA Event
		string id = product.definition.id;
		string type = product.definition.type.ToString();
		string price = product.metadata.localizedPrice.ToString();
		string isoCurrencyCode= product.metadata.isoCurrencyCode;
		GKPlatform.Instance.TrackPurchaseEvent(id, type, price, isoCurrencyCode);

		//消耗服务端已处理的定单
		setAfterServerVerify(product, iap_id);
		//菊花
		PaymentProxy.Instance.hideScreenIndicator();

		//弹窗提示
		GKClient.IapVO iapVO = PaymentProxy.Instance.iapList.Find(i=>i.IapGDS.iap_id == iap_id);
		if (iapVO == null) {
			iapVO = PaymentProxy.Instance.iapRandomList.Find (i=>i.IapGDS.iap_id == iap_id);
		}
		if (iapVO != null) {
			Dictionary<string, object> paramas1 = new Dictionary<string, object> ();
			paramas1.Add ("name", SELSAVIO.I18N.I18n.T (iapVO.IapGDS.iap_name, null));
			ToasterProxy.Instance.ShowToaster (SELSAVIO.I18N.I18n.T ("toaster.purchase.successfully", paramas1), "common_tanhao", 0f);
		}

		Facade.Instance.SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", iap_id));
	}

	/// <summary>
	/// Any other error shows an alert and leaves the transaction pending in the store,
	/// pendingIapDic and PlayerPrefs, so it is redelivered to ProcessPurchase later.
	/// </summary>
	protected void purchaseVerifyfailedCallback(Product product, int iap_id, SELSAVIO.Net.ServerPacket.Error err) {

		if (err.error_no == 10003) {//重复处理某条定单的error no
			setAfterServerVerify(product, iap_id);
		} else {
			GKAlert.Show (err.error_msg, string.Empty, GKClient.ALERT_LEVEL.NOTICE, 2, string.Empty,
				null, null, string.Empty, NGUIText.Alignment.Center);
		}

		PaymentProxy.Instance.hideScreenIndicator();
	}

	/// <summary>
	/// Clears both local records, then confirms so the store stops redelivering. Needs a non-null
	/// controller.
	/// </summary>
	private void setAfterServerVerify(Product product, int iap_id) {
		string key = product.definition.id;
		if(pendingIapDic.ContainsKey(key))
		{
			pendingIapDic.Remove(key);
		}
		PaymentProxy.Instance.deletePurchasePlayerPrefs(key);
		controller.ConfirmPendingPurchase(product);
	}

	/// <summary>
	/// IStoreListener calls ProcessPurchase, not this method, so it runs only if called directly.
	/// It returns Complete for every ID, unrecognized ones included.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase1(PurchaseEventArgs args)
	{
		// A consumable product has been purchased
		if (string.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Or ... a non-consumable item has been purchased, which means this item is guaranteed to be available to the user when trying to restore a purchase
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Or ... a subscription product has been purchased
		else if (String.Equals(args.purchasedProduct.definition.id, kProductIDSubscription, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
		}
		// Or ... an unknown product has been purchased by this user.
		else
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Restored transactions arrive again through ProcessPurchase; the callback here only logs the
	/// result.
	/// </summary>
	public void RestorePurchases()
	{
		if (!IsInitialized())
		{
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log("RestorePurchases started ...");

			var apple = extensions.GetExtension<IAppleExtensions> ();

			apple.RestoreTransactions((result) => {
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// Uses a local builder with the three fixed IDs, separate from the builder field, and returns
	/// early once initialized.
	/// </summary>
	public void InitializePurchasing()
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.AddProduct(kProductIDConsumable, ProductType.Consumable);
		builder.AddProduct(kProductIDNonConsumable, ProductType.NonConsumable);
		builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
			{
				{ kProductNameAppleSubscription, AppleAppStore.Name},
				{ kProductNameGooglePlaySubscription, GooglePlay.Name}
			});

		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Starts a purchase only for a known product that is available to buy. The outcome arrives
	/// through ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	private void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = controller.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				Debug.Log(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				controller.InitiatePurchase(product);
			}
			else {
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}

}
