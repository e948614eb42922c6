using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    private BannerView bannerView;
    private InterstitialAd interstitial;

    // Use this for initialization
    void Start()
    {
        RequestBanner();
        bannerView.Show();
        RequestInterstitial();
    }

    public bool DoShowInterstitial()
    {
        return ShowInterstitial();
    }

  // Initialize a BannerView.
  private void RequestBanner()
  {
#if UNITY_ANDROID
    string adUnitId = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
            string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_HERE";
#else
            string adUnitId = "unexpected_platform";
#endif

    // Create a smart banner at the bottom of the screen.
    this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

    // Called when an ad request has successfully loaded.
    this.bannerView.AdLoaded += this.HandleAdLoaded;
    // Called when an ad request failed to load.
    this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
    // Called when an ad is clicked.
    this.bannerView.AdOpened += this.HandleAdOpened;
    // Called when the ad is closing.
    this.bannerView.AdClosing += this.HandleAdClosing;
    // Called when the ad is closed.
    this.bannerView.AdClosed += this.HandleAdClosed;
    // Called when the ad click caused the user to leave the application.
    this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;

    AdRequest request = createAdRequest();

    // Load the banner with the request.
    this.bannerView.LoadAd(request);
  }

    // Initialize an InterstitialAd.
    private void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
            string adUnitId = "INSERT_IOS_BANNER_AD_UNIT_HERE";
#else
            string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.AdOpened += this.HandleInterstitialOpened;
        // Called when the ad is closing.
        this.interstitial.AdClosing += this.HandleInterstitialClosing;
        // Called when the ad is closed.
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;

        AdRequest request = createAdRequest();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    private AdRequest createAdRequest()
    {
      return new AdRequest.Builder()
              .AddTestDevice(AdRequest.TestDeviceSimulator)
              .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
              .AddKeyword("game")
              .SetGender(Gender.Male)
              .SetBirthday(new DateTime(1985, 1, 1))
              .TagForChildDirectedTreatment(false)
              .AddExtra("color_bg", "9B30FF")
              .Build();
    }

    private bool ShowInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
            return true;
        }
        else
        {
            print("Interstitial is not ready yet.");
            return false;
        }
    }

    #region banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        this.interstitial.Destroy();
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

}
