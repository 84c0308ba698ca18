/*
 * Base class for purchase providers. A subclass supplies a priority and handlers for purchase and
 * restore requests, registers itself with TryInit, and reports results through the protected
 * static helpers. Those helpers forward to BillingManagerBase's internal callbacks.
 */
namespace OBTAVEL.IAP
{
	public abstract class IAPProviderBase : IIAPProvider
	{
		public abstract byte priority { get; }

		public abstract void OnPreparationProductsRestore();

		public abstract void OnPreparationPurchase(ProductProperties prop);

		/// <summary>
		/// Returns false when a higher-priority provider is already registered. The new instance is
		/// then not attached to any request event.
		/// </summary>
		protected static bool TryInit(IIAPProvider new_provider)
		{
			return BillingManagerBase.TrySubscribeProvaider(new_provider);
		}

		protected static void PurchaseSucceded(string sku)
		{
			BillingManagerBase.PurchaseSucceded(sku);
		}

		protected static void PurchaseCancelled(string sku)
		{
			BillingManagerBase.PurchaseCancelled(sku);
		}
	
		protected static void PurchaseFailed()
		{
			BillingManagerBase.PurchaseFailed();
		}

		protected static void ResultProductsRestore(bool success)
		{
			BillingManagerBase.ResultProductsRestore(success);
		}
	
		protected static void DebugLog(string s, bool error = false)
		{
			BillingManagerBase.DebugLog(s, error);
		}
	}
}
