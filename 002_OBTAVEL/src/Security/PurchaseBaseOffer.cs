namespace OBTAVEL.Security
{
    /// <summary>
    /// Opens the purchase dialogue scene after its scenes.
    /// </summary>
    public abstract class PurchaseBaseOffer : BaseOffer
    {
    }
}
