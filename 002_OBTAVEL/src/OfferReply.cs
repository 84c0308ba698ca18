namespace OBTAVEL
{
    /// <summary>
    /// What a scene offer did when it was shown between scenes.
    /// </summary>
    public enum OfferReply
    {
        None,
        /// <summary>It opened its own scene instead of the target.</summary>
        Show,
        /// <summary>It showed a full-screen ad, so the fade is dropped.</summary>
        ShowWithAds
    }
}
