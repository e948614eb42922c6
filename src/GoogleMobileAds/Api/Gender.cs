namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible gender types for gender targeting, specified through <see cref="GoogleMobileAds.Api.AdRequest.Builder"/>.
    /// </summary>
    public enum Gender {
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
