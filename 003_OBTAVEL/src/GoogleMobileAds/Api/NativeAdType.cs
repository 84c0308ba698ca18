namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad format for custom native ad template. It's always set to CustomTemplate.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Ad format is a custom native template format.
        /// </summary>
        CustomTemplate
    }
}
