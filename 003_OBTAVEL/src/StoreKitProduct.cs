/// <summary>
/// A product as StoreKit hands it to ProductsLoadedEventHandler; the game reads none of its details.
/// </summary>
public class StoreKitProduct
{
}
