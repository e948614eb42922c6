// Stands in for the rest of the Google Mobile Ads plugin: the banner and the interstitial, which hand
// each call on to their client and raise their events as it fires them.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public abstract class AdEvents : IAdListener
    {
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        void IAdListener.FireAdLoaded() => AdLoaded?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdFailedToLoad(string message) => AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });

        void IAdListener.FireAdOpened() => AdOpened?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdClosing() => AdClosing?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdClosed() => AdClosed?.Invoke(this, EventArgs.Empty);

        void IAdListener.FireAdLeftApplication() => AdLeftApplication?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : AdEvents
    {
        readonly IGoogleMobileAdsBannerClient client;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client = new AdNetworkClient(this);
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request) => client.LoadAd(request);

        public void Show() => client.ShowBannerView();
    }

    public class InterstitialAd : AdEvents
    {
        readonly IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new AdNetworkClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request) => client.LoadAd(request);

        public bool IsLoaded() => client.IsLoaded();

        public void Show() => client.ShowInterstitial();

        public void Destroy() => client.DestroyInterstitial();
    }
}
