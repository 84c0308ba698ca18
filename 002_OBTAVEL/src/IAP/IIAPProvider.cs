namespace OBTAVEL.IAP
{
    /// <summary>
    /// A store connection that BillingManagerBase hands purchases and restores to; the one with
    /// the highest priority serves.
    /// </summary>
    public interface IIAPProvider
    {
        byte priority { get; }

        void OnPreparationPurchase(ProductProperties prop);

        void OnPreparationProductsRestore();
    }
}
