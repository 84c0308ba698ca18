namespace OBTAVEL.Security
{
    /// <summary>
    /// Opens the rate-me scene after its scenes.
    /// </summary>
    public abstract class RataMeBaseOffer : BaseOffer
    {
    }
}
