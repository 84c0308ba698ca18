namespace OBTAVEL.ADS
{
    /// <summary>
    /// Where a banner sits; Default leaves the provider's own place.
    /// </summary>
    public enum AdPosition
    {
        Default,
        BottomCenter
    }
}
