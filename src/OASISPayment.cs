/*
 * Singleton subclass of the payment listener that uses the "oas.mwoken." prefix and returns
 * Pending from ProcessPurchase without any handling. When the store has no product or an empty
 * price string, the prices shown come from a fixed HKD table.
 */
using UnityEngine.Purchasing;
using SELSAVIO;
using UnityEngine;

public class OASISPayment : IPayment {

	/// <summary>
	/// Double-checked locking: volatile makes a fully built instance visible to other threads, and
	/// the lock keeps two threads from both creating one.
	/// </summary>
	protected static volatile OASISPayment m_instance;
	protected static readonly object m_staticSyncRoot;
	static OASISPayment()
	{
		m_staticSyncRoot = new object();
	}
	public OASISPayment()
	{
		
	}

	public static OASISPayment Instance
	{
		get
		{
			if (m_instance == null)
			{
				lock (m_staticSyncRoot)
				{
					if (m_instance == null)
						m_instance = new OASISPayment();
				}
			}
			return m_instance;
		}
	}

	override public string ProductPrefix
	{
		get
		{
			return "oas.mwoken.";
		}
	}

	override public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		return PurchaseProcessingResult.Pending;
	}

	/// <summary>
	/// Fallback example: "oas.mwoken.1000.27468" with no store data gives the HKD currency string
	/// plus "40.00".
	/// </summary>
	override public string localizedPriceString(string productID)
	{
		Product x = getProduct (productID);
		if (x != null && x.metadata.localizedPriceString != string.Empty) {
			return x.metadata.localizedPriceString;
		} else {
			return Utils.getCurrency("HKD") + IapMapAmount(productID).ToString("F");
		}
	}

	/// <summary>
	/// E.g. "oas.mwoken.200.27467" with no store data and percent 0.25 gives 8 × 1.25 = 10, shown
	/// as "10.00".
	/// </summary>
	override public string originalPriceString(string productID, float percent)
	{
		Product x = getProduct (productID);
		float price = 0.99f;
		string currency = string.Empty;
		if (x != null && x.metadata.localizedPriceString != string.Empty) {
			currency = Utils.getCurrency(x.metadata.isoCurrencyCode);
			price = (float)x.metadata.localizedPrice;
		} else {
			currency = Utils.getCurrency("HKD");
			price = IapMapAmount(productID);
		}
		float tmp = price * (1f + percent);
		return currency + tmp.ToString ("F");
	}

	/// <summary>
	/// Any ID not in the table returns 1.
	/// </summary>
	private float IapMapAmount(string product_id) {
		switch (product_id) {
		case "oas.mwoken.200.27467": 
			return 8f;
		case "oas.mwoken.1000.27468": 
			return 40f;
		case "oas.mwoken.2000.27469": 
			return 80f;
		case "oas.mwoken.4000.27470": 
			return 159f;
		case "oas.mwoken.10000.27471": 
			return 398f;
		case "oas.mwoken.20000.27472": 
			return 798f;
		}
		return 1f;
	}

	public float GetProductPrice(string product_id) {
		return IapMapAmount (product_id);
	}
		
}
