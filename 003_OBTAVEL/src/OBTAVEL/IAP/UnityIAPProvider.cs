/*
 * Connects the OBTAVEL billing layer to Unity IAP. InitProvider builds a product catalogue from
 * BillingManager.Products_SKU and starts UnityPurchasing with an instance of this class as the
 * listener. OnInitialized stores the controller and extensions in static fields, which
 * IsInitialized and the purchase and restore methods check. Purchase requests arrive through
 * OnPreparationPurchase, and store callbacks report back through PurchaseSucceded or
 * PurchaseFailed. The nested GooglePurchaseData unpacks a Google Play receipt string into its
 * fields.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace OBTAVEL.IAP
{
	public class UnityIAPProvider : IAPProviderBase, UnityEngine.Purchasing.IStoreListener
	{
		/// <summary>
		/// Parses a Google receipt through three nested JSON layers: the receipt, then its Payload,
		/// then the payload's json string.
		/// </summary>
		private class GooglePurchaseData
		{
			[Serializable]
			private struct GooglePurchaseReceipt
			{
				public string Payload;
			}
			
			[Serializable]
			private struct GooglePurchasePayload
			{
				public string json;
				public string signature;
			}

			[Serializable]
			public struct GooglePurchaseJson
			{
				public string autoRenewing;
				public string orderId;
				public string packageName;
				public string productId;
				public string purchaseTime;
				public string purchaseState;
				public string developerPayload;
				public string purchaseToken;
			}

			public string inAppPurchaseData;
			public string inAppDataSignature;
			public GooglePurchaseJson json;
			
			public GooglePurchaseData(string receipt)
			{
				try 
				{
					// Each layer's string field holds the next JSON document, so the layers must
					// be parsed in this order.
					GooglePurchaseReceipt purchaseReceipt 	= JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
					GooglePurchasePayload purchasePayload 	= JsonUtility.FromJson<GooglePurchasePayload>(purchaseReceipt.Payload);
					GooglePurchaseJson purchaseJson			= JsonUtility.FromJson<GooglePurchaseJson>(purchasePayload.json);
					
					inAppPurchaseData = purchasePayload.json;
					inAppDataSignature= purchasePayload.signature;
					json = purchaseJson;
				} 
				catch 
				{
					// On any parse error both strings are emptied, which makes IsPurchased return
					// false.
					Debug.LogWarning("Could not parse receipt: " + receipt);
					inAppPurchaseData = string.Empty;
					inAppDataSignature = string.Empty;
				}	
			}

			public string ToString()
			{
				return "productId: "	+ json.productId		+ "\n" +
				       "purchaseState: "+ json.purchaseState	+ "\n" + 
				       "autoRenewing:  "+ json.autoRenewing	+ "\n" +
				       "purchaseTime:  "+ json.purchaseTime	+ "\n" +
				       "packageName:  " + json.packageName;
			}

			/// <summary>
			/// Returns true only when data and signature are non-empty and purchaseState parses to
			/// 0. For example, "0" gives true, while "1", an empty state or a non-numeric state
			/// gives false.
			/// </summary>
			public bool IsPurchased()
			{
				int status = -1;
				return  !string.IsNullOrEmpty(inAppPurchaseData) &&
						!string.IsNullOrEmpty(inAppDataSignature) &&
						int.TryParse(json.purchaseState, out status) && status == 0;
			}
		}
		
		#region Static fields

		/// <summary>
		/// These are static, so the references set on the listener instance are shared with the
		/// static helpers.
		/// </summary>
		private static IStoreController m_StoreController;
		private static IExtensionProvider m_StoreExtensionProvider;

		#endregion

		public override byte priority { get { return 10; } }
			
		[OBTAVEL.AwakeStatic(false)]
		public static void InitProvider()
		{
			AwakeStatic.Done(typeof(UnityIAPProvider));

			UnityIAPProvider provider = new UnityIAPProvider();
			
			// Unity IAP is started only when it is not yet initialized and TryInit accepts this
			// provider.
			if (IsInitialized() == false && TryInit(provider))
			{
				var builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance () );

				var products_props = BillingManager.Products_SKU;
				
				DebugLog("Products enqueued: " + Utils.ConvertToString(products_props), false);
				
				for (int i = 0; i < products_props.Length; i++)
				{
					var sku  = products_props[i].sku;
					var type = products_props[i].type;

					DebugLog("Adding product " + sku + " as " + type, false);
					// Each SKU is registered with its type converted to Unity's ProductType.
					builder.AddProduct( sku, ConvertType(type) );
				}
			
				UnityPurchasing.Initialize(provider, builder);
			}
		}
		
		public static bool IsInitialized()
		{
			return (m_StoreController  != null && m_StoreExtensionProvider != null);
		}
		
		private static UnityEngine.Purchasing.ProductType ConvertType(ProductType type)
		{
			// The cast maps by numeric value, so each OBTAVEL ProductType member becomes the Unity
			// member with the same underlying number.
			return (UnityEngine.Purchasing.ProductType) type;
		}

		public void OnInitialized(IStoreController controller,
		                          IExtensionProvider extensions)
		{
			DebugLog("OnInitialized: PASS", false);
			// Purchasing has succeeded initializing. Collect our Purchasing references.
			m_StoreController = controller;
			m_StoreExtensionProvider = extensions;
		}

		public void OnInitializeFailed(InitializationFailureReason error)
		{
			DebugLog("OnInitializeFailed InitializationFailureReason:" + error, true);
		}

		/// <summary>
		/// Passes the product id to the base class and returns Complete, which tells Unity IAP the
		/// transaction is finished and need not be delivered again.
		/// </summary>
		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
		{
			PurchaseSucceded(args.purchasedProduct.definition.id);
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			DebugLog(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
				product.definition.storeSpecificId, failureReason), true);
			// Tells the base class the pending purchase ended without success.
			PurchaseFailed();
		}
		
		public override void OnPreparationProductsRestore()
		{
			if (IsInitialized() == false)
			{
				DebugLog("RestorePurchases FAIL. Not initialized.", true);
				ResultProductsRestore(false);
				return;
			}

			// Restoring works only through the Apple extension, so it runs only on iOS and macOS
			// players. The result arrives later in ResultProductsRestore.
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
			    Application.platform == RuntimePlatform.OSXPlayer)
			{
				DebugLog("RestorePurchases started ...", false);
				var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
				apple.RestoreTransactions(UnityIAPProvider.ResultProductsRestore);
			}
			else
			{
				// Other platforms report failure at once; the log line is skipped in the Editor.
				if (!Application.isEditor)
					DebugLog("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform, true);

				ResultProductsRestore(false);
			}
		}
		
		/// <summary>
		/// Looks the product up by its sku. Each path either fails at once through PurchaseFailed
		/// or hands off to InitiatePurchase, whose outcome later arrives in ProcessPurchase or
		/// OnPurchaseFailed.
		/// </summary>
		public override void OnPreparationPurchase(OBTAVEL.IAP.ProductProperties prop)
		{
			string productId = prop.sku;
			
			DebugLog("Trying to purchase " + productId, false);

			if (IsInitialized())
			{
				// pick the product from the whole initialized product catalogue
				Product product = m_StoreController.products.WithID(productId);
				
				// Is it ok on this platfrom for this cataloged product?
				if (product != null && product.availableToPurchase)
				{
					DebugLog( string.Format("Purchasing product asynchronously: '{0}'", product.definition.id), false);
					// asynchronous confirmation purchase
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
					if (!Application.isEditor)
						DebugLog("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase", true);
					PurchaseFailed();
				}
			}
			else
			{
				DebugLog("BuyProductID FAIL. Not initialized.", true);
				PurchaseFailed();
			}
		}
	}
}
