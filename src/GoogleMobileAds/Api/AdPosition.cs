namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible locations for a Banner View.
    /// </summary>
    public enum AdPosition {
        Top = 0,
        Bottom = 1
    };
}
