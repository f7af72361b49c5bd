using UnityEngine;
using GoogleMobileAds.Api;
using System;
#pragma warning disable

/// <summary>
/// Keeps the game object alive across scene loads and requests one top banner once the device
/// reports any network reachability.
/// </summary>
public class AdmobManager : MonoBehaviour
{
    [SerializeField] private string appID=
    "ca-app-pub-3940256099942544~3347511713";
    [SerializeField] private string bannerID=
    "ca-app-pub-3940256099942544/6300978111";
    // These ad units are configured to always serve test ads.
    private BannerView bannerView;
    private bool vanInternet;
    private void Awake() {
        // Without this the banner's owner would be destroyed on the next scene load.
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        // When offline at startup nothing is requested here, and Update keeps polling until a
        // connection appears.
        if (Application.internetReachability != NetworkReachability.NotReachable){
            MobileAds.Initialize(appID);
            RequestBanner();
            vanInternet=true;
        }            
    }
    private void Update() {
        // Once vanInternet is true this block never runs again, so Initialize and RequestBanner
        // run at most once per instance.
        if (vanInternet==false){
            if (Application.internetReachability != NetworkReachability.NotReachable){
                MobileAds.Initialize(appID);
                RequestBanner();
                vanInternet=true;
            }else{
                vanInternet=false;
            }
        }
    }
    private void RequestBanner(){
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(bannerID, AdSize.Banner , AdPosition.Top);
        // Called when an ad request has successfully loaded.
        this.bannerView.OnAdLoaded += new EventHandler<EventArgs>(this.HandleOnAdLoaded);
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(this.HandleOnAdFailedToLoad);
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += new EventHandler<EventArgs>(this.HandleOnAdOpened);
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += new EventHandler<EventArgs>(this.HandleOnAdClosed);
        //Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += new EventHandler<EventArgs>(this.HandleOnAdLeavingApplication);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
    }

    #region Banner callback handlers
    /// <summary>
    /// The banner handlers only log. Nothing else in the game reacts to a banner loading or
    /// failing.
    /// </summary>
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        print("HandleAdLeavingApplication event received");
    }
    #endregion
}
