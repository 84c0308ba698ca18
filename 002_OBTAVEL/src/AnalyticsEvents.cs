namespace OBTAVEL
{
    /// <summary>
    /// Events reported through AnalyticsManager.LogEvent.
    /// </summary>
    public enum AnalyticsEvents
    {
        StartApplication,
        LogScreen,
        LevelStart,
        Offer_Video_Done
    }
}
