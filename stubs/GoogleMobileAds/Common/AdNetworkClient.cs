// Stands in for the ad network behind the Google Mobile Ads plugin: no real ad is shown, and every
// request is filled while the phone is online.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public class AdNetworkClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        // Whether the phone reaches the ad network; the host and tests set it.
        public static bool online = true;
        readonly IAdListener listener;
        string adUnitId;
        AdSize adSize;
        AdPosition position;
        bool loaded;

        internal AdNetworkClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad request for " + adUnitId + ": " + request);
            if (!online)
            {
                listener.FireAdFailedToLoad("Network Error");
                return;
            }
            loaded = true;
            listener.FireAdLoaded();
        }

        public bool IsLoaded() => loaded;

        public void ShowBannerView() => Console.WriteLine("Banner " + adUnitId + " shows: " + adSize + " at the " + position);

        public void HideBannerView() => Console.WriteLine("Banner " + adUnitId + " hidden");

        public void DestroyBannerView() => loaded = false;

        // Opens the interstitial, which the stand-in closes at once.
        public void ShowInterstitial()
        {
            loaded = false;
            listener.FireAdOpened();
            listener.FireAdClosing();
            listener.FireAdClosed();
        }

        public void DestroyInterstitial()
        {
            loaded = false;
            Console.WriteLine("Interstitial " + adUnitId + " destroyed");
        }
    }
}
