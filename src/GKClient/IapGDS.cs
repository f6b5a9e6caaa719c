namespace GKClient
{
	/// <summary>A purchase pack's configuration, as the server sends it with the pack list.</summary>
	public class IapGDS
	{
		public int iap_id;
		/// <summary>IAPTypeConstants value.</summary>
		public int iap_type;
		/// <summary>Bonus percent shown on the pack.</summary>
		public int iap_value;
		public string iap_name;
		/// <summary>The game's product id, e.g. "com.elvaza.rok.4.99"; the platform maps it to its own.</summary>
		public string product_id;
		/// <summary>Unix time at which the offer ends; 0 = it renews every hour.</summary>
		public int end_time;
	}
}
