namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Listener interface for receiving callback events from the native SDK.
    /// </summary>
    interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
