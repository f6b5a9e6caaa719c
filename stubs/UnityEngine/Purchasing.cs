// Stand-in for Unity IAP (UnityEngine.Purchasing): a made-up store that answers every purchase unpaid unless a test sets UnityPurchasing.Pays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { NoProductsAvailable }
	public enum PurchaseFailureReason { ExistingPurchasePending, PaymentDeclined }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IPurchasingModule { }
	public interface IStoreExtension { }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IAppleExtensions : IStoreExtension
	{
		void RegisterPurchaseDeferredListener(Action<Product> callback);
		void RestoreTransactions(Action<bool> callback);
	}
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}
	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public class AppleAppStore { public const string Name = "AppleAppStore"; }
	public class GooglePlay { public const string Name = "GooglePlay"; }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return instance; }
	}

	/// <summary>Store-specific ids: id per store name.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (string s in stores) ids[s] = id; }
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> defs = new List<ProductDefinition>();
		ConfigurationBuilder() { }
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type) { return AddProduct(id, type, null); }
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// Only the GooglePlay id is taken as the store-specific id, whatever store runs; Unity
			// picks the id listed under the current store's name.
			string store = id;
			if (storeIDs != null)
				foreach (KeyValuePair<string, string> kv in storeIDs)
					if (kv.Key == GooglePlay.Name)
						store = kv.Value;
			defs.RemoveAll(d => d.id == id);
			defs.Add(new ProductDefinition(id, store, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		internal ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	/// <summary>Made-up store metadata: a product id ending in a price such as "0.99" costs that many US dollars; other ids have no price.</summary>
	public class ProductMetadata
	{
		internal ProductMetadata(string id)
		{
			localizedTitle = id;
			localizedPriceString = isoCurrencyCode = "";
			Match m = Regex.Match(id, @"(?<!\d)\d+\.\d\d$");
			if (!m.Success)
				return;
			localizedPrice = decimal.Parse(m.Value, CultureInfo.InvariantCulture);
			localizedPriceString = "$" + m.Value;
			isoCurrencyCode = "USD";
		}
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition) { this.definition = definition; metadata = new ProductMetadata(definition.id); }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		/// <summary>
		/// Always true in this stub; in Unity it reflects whether the store offers the product.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		/// <summary>Set when a (test-paid) purchase goes through; null otherwise.</summary>
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; private set; }
	}

	public static class UnityPurchasing
	{
		/// <summary>Test switch: false (default) answers every purchase with OnPurchaseFailed(PaymentDeclined); true pays.</summary>
		public static bool Pays;
		/// <summary>Product ids whose purchase was completed or confirmed, in order.</summary>
		public static readonly List<string> Confirmed = new List<string>();

		/// <summary>Answers at the next frame, on the main thread: OnInitialized with the builder's products, or OnInitializeFailed when it has none.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Store store = new Store(listener);
			foreach (ProductDefinition d in builder.defs)
				store.products.list.Add(new Product(d));
			EngineHost.Post(delegate {
				if (store.products.list.Count == 0)
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				else
					listener.OnInitialized(store, store);
			});
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener listener;
			readonly ProductCollection collection = new ProductCollection();
			readonly List<Product> pending = new List<Product>();
			Product buying;
			static int lastTransaction;

			internal Store(IStoreListener listener) { this.listener = listener; }
			public ProductCollection products { get { return collection; } }

			/// <summary>Answers at the next frame: unpaid, OnPurchaseFailed; paid, ProcessPurchase with a receipt (Pending waits for ConfirmPendingPurchase).</summary>
			public void InitiatePurchase(Product product)
			{
				if (buying != null || pending.Contains(product)) {
					EngineHost.Post(delegate { listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending); });
					return;
				}
				buying = product;
				EngineHost.Post(delegate {
					buying = null;
					if (!Pays) {
						listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
						return;
					}
					product.transactionID = "T" + (++lastTransaction).ToString("D6");
					product.receipt = "{\"Store\":\"fake\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + product.definition.storeSpecificId + "\"}";
					if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete)
						Confirmed.Add(product.definition.id);
					else
						pending.Add(product);
				});
			}

			public void ConfirmPendingPurchase(Product product)
			{
				if (pending.Remove(product))
					Confirmed.Add(product.definition.id);
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }
			/// <summary>
			/// The callback is dropped, so a deferred purchase is never reported here, unlike Unity
			/// on Apple stores.
			/// </summary>
			public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
			/// <summary>Nothing was bought earlier, so restoring succeeds with nothing to restore.</summary>
			public void RestoreTransactions(Action<bool> callback) { EngineHost.Post(delegate { callback(true); }); }
		}
	}
}
