// Stand-in for Unity's in-app purchasing service (UnityEngine.Purchasing): a store that answers at
// once. Initialize offers the products that the builder added; every purchase comes back unpaid
// (OnPurchaseFailed) unless a test's own call sets StoreStandIn.Pays, and then ProcessPurchase follows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {

	public interface IStoreListener {
		void OnInitialized (IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed (InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e);
		void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase (Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T> () where T : IStoreExtension;
	}

	public interface IStoreExtension {
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions (Action<bool> callback);
	}

	public interface IStoreConfiguration {
	}

	public interface IGooglePlayConfiguration : IStoreConfiguration {
		void SetPublicKey (string key);
	}

	public enum ProductType { Consumable }

	public enum PurchaseProcessingResult { Complete }

	public enum InitializationFailureReason { }

	public enum PurchaseFailureReason { PaymentDeclined }

	/// <summary>
	/// A product's id in each store, keyed by id.
	/// </summary>
	public class IDs : Dictionary<string, string> {
	}

	public static class GooglePlay {
		public const string Name = "GooglePlay";
	}

	public static class AppleAppStore {
		public const string Name = "AppleAppStore";
	}

	public class StandardPurchasingModule {

		public static StandardPurchasingModule Instance () {
			return new StandardPurchasingModule ();
		}
	}

	public class ConfigurationBuilder : IGooglePlayConfiguration {

		internal List<Product> products = new List<Product> ();

		public static ConfigurationBuilder Instance (StandardPurchasingModule module) {
			return new ConfigurationBuilder ();
		}

		public T Configure<T> () where T : IStoreConfiguration {
			return (T)(IStoreConfiguration)this;
		}

		/// <summary>
		/// The stand-in store keeps no key.
		/// </summary>
		public void SetPublicKey (string key) {
		}

		public ConfigurationBuilder AddProduct (string id, ProductType type, IDs storeIDs) {
			products.Add (new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
			return this;
		}
	}

	public class ProductDefinition {
		public string id;
		public string storeSpecificId;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection {

		internal List<Product> all;

		public Product WithID (string id) {
			return all.FirstOrDefault (p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public static class UnityPurchasing {

		public static void Initialize (IStoreListener listener, ConfigurationBuilder builder) {
			StoreStandIn store = new StoreStandIn { listener = listener, products = new ProductCollection { all = builder.products } };
			listener.OnInitialized (store, store);
		}
	}

	public class StoreStandIn : IStoreController, IExtensionProvider {

		/// <summary>
		/// Unpaid unless a test sets it.
		/// </summary>
		public bool Pays;
		internal IStoreListener listener;

		public ProductCollection products { get; internal set; }

		public void InitiatePurchase (Product product) {
			if (Pays) {
				listener.ProcessPurchase (new PurchaseEventArgs { purchasedProduct = product });
			} else {
				listener.OnPurchaseFailed (product, PurchaseFailureReason.PaymentDeclined);
			}
		}

		/// <summary>
		/// No store extension is offered here.
		/// </summary>
		public T GetExtension<T> () where T : IStoreExtension {
			return default (T);
		}
	}
}
