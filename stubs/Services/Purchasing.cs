// A stand-in for the store's billing service, not the service: it charges nothing and pays nothing.
// Every purchase the game starts is answered OnPurchaseFailed(PaymentDeclined); only a test's own call
// to StoreStandIn.Pay delivers a purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
	}

	public class ProductDefinition
	{
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
		public ProductDefinition(string id, ProductType type) { this.id = storeSpecificId = id; this.type = type; }
	}

	// the store has no catalogue here: empty strings
	public class ProductMetadata
	{
		public string localizedPriceString => "";
		public string localizedTitle => "";
		public string localizedDescription => "";
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; } = new ProductMetadata();
		public bool availableToPurchase => true;
		public string receipt { get; internal set; }
		internal Product(ProductDefinition definition) { this.definition = definition; }
	}

	public class ProductCollection
	{
		public Product[] all { get; }
		internal ProductCollection(Product[] all) { this.all = all; }
		public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			definitions.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		// reports OnInitialized at once with the added products: available, no receipt
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (StoreStandIn.Unreachable)
			{
				StoreStandIn.current = null;
				return;
			}
			StoreStandIn store = new StoreStandIn(listener, builder.definitions.Select(d => new Product(d)).ToArray());
			StoreStandIn.current = store;
			listener.OnInitialized(store, store);
		}
	}

	public class StoreStandIn : IStoreController, IExtensionProvider
	{
		internal static StoreStandIn current;
		readonly IStoreListener listener;

		public ProductCollection products { get; }

		internal StoreStandIn(IStoreListener listener, Product[] all)
		{
			this.listener = listener;
			products = new ProductCollection(all);
		}

		// unpaid: every purchase is declined
		public void InitiatePurchase(Product product) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); }
		public void InitiatePurchase(string productId) { InitiatePurchase(products.WithID(productId)); }

		// FOR TESTS ONLY: while set, Initialize gets no answer, as when the service cannot be reached.
		public static bool Unreachable;

		// FOR TESTS ONLY: delivers a paid purchase of the product to the listener of the last Initialize.
		public static PurchaseProcessingResult Pay(string productId) => current.listener.ProcessPurchase(new PurchaseEventArgs(Find(productId)));

		// FOR TESTS ONLY: gives the product a receipt, as a purchase made earlier has (read when purchases are restored).
		public static void SetReceipt(string productId, string receipt) { Find(productId).receipt = receipt; }

		static Product Find(string productId)
		{
			if (current == null) throw new InvalidOperationException("the store was not initialized");
			return current.products.WithID(productId) ?? throw new ArgumentException("no such product: " + productId);
		}
	}
}
