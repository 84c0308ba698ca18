namespace OBTAVEL.IAP
{
    /// <summary>
    /// Numbered as the store's product types, to which it is cast.
    /// </summary>
    public enum ProductType
    {
        Consumable = 0,
        NonConsumable = 1
    }
}
