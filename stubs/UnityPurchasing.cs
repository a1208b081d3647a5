// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that cannot be reached here.
// Initialising hands the listener a controller with the builder's products; every purchase answers
// unpaid through OnPurchaseFailed. Nothing here ever calls ProcessPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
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
	}

	public interface IStoreExtension { }

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete }
	public enum InitializationFailureReason { PurchasingUnavailable }
	public enum PurchaseFailureReason { PaymentDeclined }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();
		public void Add(string id, string store) { byStore[store] = id; }
		public IEnumerator GetEnumerator() { return byStore.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id, storeSpecificId;
	}

	public class Product
	{
		public ProductDefinition definition;
		public bool availableToPurchase = true;
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
		public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs = null)
		{
			// The product type and storeIDs are ignored here, and storeSpecificId is always the
			// plain id, whereas Unity takes the store-specific id from the IDs entry for the
			// current store.
			products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Console.WriteLine("[store] initialised with " + string.Join(", ", builder.products.all.Select(p => p.definition.id)));
			Store store = new Store(listener, builder.products);
			// Initialize calls OnInitialized right away, before it returns, whereas Unity IAP
			// reports initialisation later and asynchronously.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			public ProductCollection products { get; }
			public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

			public void InitiatePurchase(Product product)
			{
				Console.WriteLine("[store] " + product.definition.id + ": unpaid");
				// Every purchase fails at once with PaymentDeclined. Unity would pass it to the
				// store and, on success, call ProcessPurchase.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return default; }
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	// The receipt validator's namespace; PurchasingScript imports it and uses nothing from it.
	internal static class Unused { }
}
