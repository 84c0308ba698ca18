/*
 * A callback type that is handed a product's properties.
 */
namespace OBTAVEL.IAP
{
    public delegate void PurchaseCallback(ProductProperties prop);
}
