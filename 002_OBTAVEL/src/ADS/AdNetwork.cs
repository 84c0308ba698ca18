namespace OBTAVEL.ADS
{
    /// <summary>
    /// Ad providers, in the settings' providers order; DUMMY is the provider that shows nothing.
    /// </summary>
    public enum AdNetwork
    {
        GoogleAds,
        DUMMY
    }
}
