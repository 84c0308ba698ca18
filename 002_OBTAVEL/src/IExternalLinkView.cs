namespace OBTAVEL
{
    /// <summary>
    /// A view of an external link (a promo or store button) whose visibility ExternalLinksManager
    /// decides.
    /// </summary>
    public interface IExternalLinkView
    {
        /// <summary>
        /// A static link is shown only when no other link wants to be.
        /// </summary>
        bool IsStatic { get; }

        void Show(bool visible);
    }
}
