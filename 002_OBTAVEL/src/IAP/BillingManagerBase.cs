/*
 * Routes in-app purchases between game code and one registered purchase provider, and records what
 * has been bought. Purchase looks up a configured ProductProperties entry by product name and
 * raises OnPreparationPurchase, whose only subscriber is the provider's handler, attached in
 * TrySubscribeProvaider. The provider reports back through PurchaseSucceded, PurchaseCancelled,
 * PurchaseFailed and ResultProductsRestore. Those methods store a 0/1 flag in PlayerPrefs per
 * product name and raise the public events. Ads-related products also switch OnAdsEnabled.
 * ProductProperties describes one product and compares equal by product name alone.
 */
using System;
using UnityEngine;

namespace OBTAVEL.IAP
{
	public abstract class BillingManagerBase
	{
		#region Study Events

		/// <summary>
		/// Raised by Purchase and handled by the current provider. Purchase treats a null event as
		/// having no provider.
		/// </summary>
		public static event PurchaseCallback OnPreparationPurchase;

		public static event PurchaseCallback OnPurchaseSucceded;
		/// <summary>
		/// Fires for provider-reported failures and also for local failures in Purchase, such as an
		/// unknown product or no provider.
		/// </summary>
		public static event Action OnPurchaseFailure;
		public static event PurchaseCallback OnPurchaseCanceled;

		public static event Action OnPreparationProductsRestore;
		public static event Action<bool> OnResultProductsRestore;

		/// <summary>
		/// Raised with false after an ads-related purchase succeeds. Raised with true after a
		/// cancellation when no other ads-related product is still recorded as purchased.
		/// </summary>
		public static event Action<bool> OnAdsEnabled;

		[Obsolete("Use OnAdsEnabled instead.")]
		public static event Action<bool> OnToggleADS
		{
			add { OnAdsEnabled += value; }
			remove { OnAdsEnabled -= value; }
		}

		#endregion

		/// <summary>
		/// Prefix for PlayerPrefs keys. For example, product "NoAds" is stored under
		/// "BillingManager:Product:NoAds".
		/// </summary>
		private const string product_pref = "BillingManager:Product:";

		/// <summary>
		/// The single active provider. It is replaced only by one of equal or higher priority.
		/// </summary>
		internal static IIAPProvider provider;

		public static ProductProperties[] Products_SKU
		{
			get { return OBTAVELSettings.settings.products_SKU; }
		}
		
		[Obsolete("Check this param in ProductProperties instead.", true)]
		public static string[] ads_related_products
		{
			get { return null; }
		}

		/// <summary>
		/// Linear search over the configured products. When nothing matches, it logs an error and
		/// returns the "Empty" sentinel rather than null, so callers test the product name.
		/// </summary>
		public static ProductProperties GetPropertyByName(string product_name)
		{
			foreach (var prop in Products_SKU)
			{
				if (prop.product == product_name)
				{
					return prop;
				}
			}
			
			DebugLog($"Purchase {product_name} failed - no identifier found", true);
			return ProductProperties.empty;
		}

		[Obsolete("Renamed to GetPropertyBySku().")]
		public static ProductProperties GetProperty(string sku_alias)
		{
			return GetPropertyBySku(sku_alias);
		}

		/// <summary>
		/// Same fallback as GetPropertyBySku's name counterpart: an unknown sku yields the "Empty"
		/// sentinel after logging an error.
		/// </summary>
		public static ProductProperties GetPropertyBySku(string sku_alias)
		{
			foreach (var prop in Products_SKU)
			{
				if (prop.sku.Equals(sku_alias))
				{
					return prop;
				}
			}

			DebugLog($"Purchase {sku_alias} failed - no identifier found", true);
			return ProductProperties.empty;
		}

		/// <summary>
		/// An unknown sku reports NonConsumable, because that is the sentinel's type.
		/// </summary>
		public static ProductType GetProductType(string sku_alias)
		{
			return GetPropertyBySku(sku_alias).type;
		}

		public static void Purchase(string product_name)
		{
			DebugLog($"Trying to purchase {product_name}");

			ProductProperties prop = GetPropertyByName(product_name);

			// Rejects the "Empty" sentinel returned for unknown names, and also any configured
			// entry whose name is null or empty.
			if (!string.IsNullOrEmpty(prop.product) && prop.product != ProductProperties.empty_product_name)
			{
				// A null event means no provider handler is attached. Both checks send the request
				// straight to failure.
				if (OnPreparationPurchase == null || provider == null)
				{
					DebugLog(product_name + " purchase failed because there are no purchasing providers.", true);
					PurchaseFailed();
					return;
				}

				DebugLog("Purchase " + prop);
				OnPreparationPurchase(prop);
			}
			else
			{
				DebugLog("Attempt to buy an empty product.", true);
				PurchaseFailed();
			}
		}

		/// <summary>
		/// With no provider subscribed, nothing happens and OnResultProductsRestore is not raised.
		/// </summary>
		public static void RestoreProducts()
		{
			if (OnPreparationProductsRestore != null)
			{
				OnPreparationProductsRestore();
			}
		}

		/// <summary>
		/// A missing key defaults to 0, so a product never bought, or an unknown name, reads as
		/// false.
		/// </summary>
		public static bool IsProductPurchased(string product_name)
		{
			string product_pref = GetProductPref(product_name);
			bool res = PlayerPrefs.GetInt(product_pref, 0) == 1;
			DebugLog($"IsProductPurchased: {product_pref} - {res}");

			return res;
		}

		/// <summary>
		/// An unknown sku resolves to "Empty", a key this class does not write, so the result is
		/// false.
		/// </summary>
		public static bool IsSKUPurchased(string sku)
		{
			return IsProductPurchased(GetPropertyBySku(sku).product);
		}

		/// <summary>
		/// A new provider with lower priority than the current one is refused. Equal or higher
		/// priority replaces it, and the old handlers are detached first so only one provider
		/// receives requests. For example, current 5 and new 3 returns false; current 5 and new 5
		/// replaces.
		/// </summary>
		protected static internal bool TrySubscribeProvaider(IIAPProvider new_provider)
		{
			if (provider != null)
			{
				if (provider.priority > new_provider.priority)
				{
					return false;
				}

				OnPreparationPurchase -= provider.OnPreparationPurchase;
				OnPreparationProductsRestore -= provider.OnPreparationProductsRestore;
			}
			
			provider = new_provider;
			OnPreparationPurchase += provider.OnPreparationPurchase;
			OnPreparationProductsRestore += provider.OnPreparationProductsRestore;

			return true;
		}

		/// <summary>
		/// Unknown skus are ignored and raise no event. The flag is saved before the events, so
		/// handlers already see IsProductPurchased as true.
		/// </summary>
		protected static internal void PurchaseSucceded(string sku)
		{
			DebugLog($"purchaseSuccededEvent: '{sku}'");
			ProductProperties prop = GetPropertyBySku(sku);

			if (prop.product == ProductProperties.empty_product_name)
			{
				return;
			}

			SavePurchaseState(prop.product, true);

			if (prop.ads_related && OnAdsEnabled != null)
			{
				OnAdsEnabled(false);
			}

			if (OnPurchaseSucceded != null)
			{
				OnPurchaseSucceded(prop);
			}
		}

		/// <summary>
		/// Acts only if the product is currently recorded as purchased; otherwise it does nothing
		/// and raises no event.
		/// </summary>
		protected static internal void PurchaseCancelled(string sku)
		{
			ProductProperties prop = GetPropertyBySku(sku);
			if (prop.product == ProductProperties.empty_product_name)
			{
				return;
			}

			string purchasedItemIndex = prop.product;

			DebugLog($"purchaseCanceledEvent: '{purchasedItemIndex}'");
			if (IsProductPurchased(purchasedItemIndex))
			{
				DebugLog($"purchaseCancellation: '{purchasedItemIndex}' was purchased");
				SavePurchaseState(purchasedItemIndex, false);
			
				// Ads come back only when ShouldCancelAdmob finds no other ads-related product
				// still owned.
				if (prop.ads_related && OnAdsEnabled != null && ShouldCancelAdmob(purchasedItemIndex))
				{
					OnAdsEnabled(true);
				}

				if (OnPurchaseCanceled != null)
				{
					OnPurchaseCanceled(prop);
				}
			}
		}

		protected static internal void PurchaseFailed()
		{
			if (OnPurchaseFailure != null)
			{
				OnPurchaseFailure();
			}
		}

		/// <summary>
		/// PlayerPrefs.Save writes the change to disk immediately, instead of waiting for a normal
		/// shutdown.
		/// </summary>
		private static void SavePurchaseState(string product_name, bool purchased)
		{
			DebugLog($"SavePurchaseState: {product_name} - {purchased}");

			PlayerPrefs.SetInt(GetProductPref(product_name), purchased ? 1 : 0);
			PlayerPrefs.Save();
		}

		private static string GetProductPref(string product_name)
		{
			return product_pref + product_name;
		}

		protected static internal void ResultProductsRestore(bool success)
		{
			DebugLog($"RestorePurchases continuing: {success}. If no further messages, no purchases available to restore.");

			if (OnResultProductsRestore != null)
			{
				OnResultProductsRestore(success);
			}
		}

		/// <summary>
		/// Returns false as soon as another ads-related product is owned, and true otherwise,
		/// including when no ads-related products exist. For example, if A and B are ads-related
		/// and B is owned, cancelling A returns false, so ads stay off.
		/// </summary>
		public static bool ShouldCancelAdmob(string product_name)
		{
			foreach (ProductProperties prop in OBTAVELSettings.settings.products_SKU)
			{
				if (prop.ads_related && prop.product != product_name && IsProductPurchased(prop.product))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Errors are always logged. Other messages are logged only when billing_manager_debug is
		/// set.
		/// </summary>
		protected static internal void DebugLog(string s, bool error = false)
		{
			string message = "BillingManager: " + s;

			if (error)
			{
				Debug.LogError(message);
			}
			else if (OBTAVELSettings.settings.billing_manager_debug)
			{
				Debug.Log(message);
			}
		}
	}

	[Serializable]
	public struct ProductProperties
	{
		public const string admob_product_name = "SKU_ADMOB";
		public const string empty_product_name = "Empty";

		[UnityEngine.Serialization.FormerlySerializedAs("product"), UnityEngine.SerializeField]
		private int productObsolete;
		public string product;
		public string sku;
		public ProductType type;
		public bool ads_related;

		public ProductProperties(string name, string sku, ProductType type, bool ads_related)
		{
			this.product = name;
			this.sku = sku;
			this.type = type;
			this.ads_related = ads_related;
			this.productObsolete = -10;
		}

		/// <summary>
		/// Builds a new sentinel on each call: name "Empty", empty sku, NonConsumable, not
		/// ads-related.
		/// </summary>
		public static ProductProperties empty
		{
			get { return new ProductProperties(empty_product_name, string.Empty, ProductType.NonConsumable, false); }
		}

		public override string ToString()
		{
			return $"{product} - {sku} [{type}]";
		}

		/// <summary>
		/// Equality, the hash and all the operators below use only the product name. Two entries
		/// with the same name but different skus are therefore equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is ProductProperties))
			{
				return false;
			}
	
			ProductProperties prop = (ProductProperties) obj;
			return product == prop.product;
		}

		public override int GetHashCode()
		{
			return product.GetHashCode();
		}

		public static bool operator ==(ProductProperties prop1, ProductProperties prop2)
		{
			return prop1.product == prop2.product;
		}

		public static bool operator !=(ProductProperties prop1, ProductProperties prop2)
		{
			return prop1.product != prop2.product;
		}

		/// <summary>
		/// Compares the product name with the enum member's name, so a member named NoAds matches
		/// product "NoAds".
		/// </summary>
		public static bool operator ==(ProductProperties prop, Enum productEnum)
		{
			return prop.product == productEnum.ToString();
		}

		public static bool operator !=(ProductProperties prop, Enum productEnum)
		{
			return prop.product != productEnum.ToString();
		}

		public static bool operator ==(Enum productEnum, ProductProperties prop)
		{
			return prop.product == productEnum.ToString();
		}

		public static bool operator !=(Enum productEnum, ProductProperties prop)
		{
			return prop.product != productEnum.ToString();
		}
	}
}
