using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Persistent singleton that owns the banner, interstitial and rewarded-video ads. Other code
/// reaches it through adcontrol.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public String BANNERID = "YOUR_BANNER_AD_UNIT_ID";
    private String VIDEOID = "YOUR_REWARDED_AD_UNIT_ID";
    public String INTERSTITITALID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private bool isLoadAds = false;

    private int interstitialCount = 0;

    public static AdsManager adcontrol;
    private BannerView bannerView;
    private AdRequest request;

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// The first instance becomes adcontrol. Any later copy destroys its own GameObject, so one
    /// manager survives scene loads.
    /// </summary>
    void Awake()
    {
        if (adcontrol == null)
        {
            adcontrol = this;
        }
        else
        {
            if (adcontrol != this)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // The interstitial is loaded up front so the first ShowInterstitialAd call has an ad
        // ready.
        interstitial = new InterstitialAd(INTERSTITITALID);
        AdRequest interstitialRequest = new AdRequest.Builder().Build();
        interstitial.LoadAd(interstitialRequest);

        // RewardBasedVideoAd is a shared instance. The handlers are attached once, before the
        // first request.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
      
        // RewardBasedVideoAd instance
        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        this.RequestRewardBasedVideo();

      
    }

    /// <summary>
    /// Loads a rewarded video under VIDEOID into the shared instance. Start calls it, and so does
    /// the closed handler, so that a watched video is followed by a fresh one.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, VIDEOID);
       
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        this.RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
      
        String type = args.Type;
        double amount = args.Amount;
    }

   
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    ///// Banner
    public void StartBanner()
    {
        // Marks the banner as created, so later ShowBanner calls reuse this BannerView instead of
        // building another.
        isLoadAds = true;
        bannerView = new BannerView(BANNERID , AdSize.SmartBanner, AdPosition.Bottom);
       
        request = new AdRequest.Builder()
        .Build();
        this.bannerView.LoadAd(this.request);
    }

    public void showVideo()
    {
        // Shows only a loaded video. Otherwise the call does nothing and no reward event fires.
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    
    }

    /// <summary>
    /// The first call creates and loads the banner. Later calls just show the existing one.
    /// </summary>
    public void ShowBanner()
    {
        Debug.Log("Show Banner");
        if (isLoadAds == true)
        {
            bannerView.Show();
        }
        else
        {
            StartBanner();
        }

    }

    private void RefreshBanner()
    {
    }

    /// <summary>
    /// Hide and Destroy use bannerView, so StartBanner or ShowBanner must have run first.
    /// </summary>
    public void HideBanner()
    {
        Debug.Log("Hide Banner");
        bannerView.Hide();
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
        isLoadAds = false;
    }

    
    /// <summary>
    /// An interstitial is shown once, so afterwards a fresh one is built and loaded.
    /// </summary>
    public void ShowInterstitialAd()
    {
        Debug.Log("ShowInterstitialAd");
        interstitialCount++;
        this.interstitial.Show();
        StartCoroutine(_loadInterstitialAd());
    }

    private IEnumerator _loadInterstitialAd()
    {

        // Waits half a second before replacing interstitial with a new, loading instance.
        yield return new WaitForSeconds(0.5f);
        interstitial = new InterstitialAd(INTERSTITITALID);
        AdRequest interstitialRequest = new AdRequest.Builder().Build();
        interstitial.LoadAd(interstitialRequest);
    }

    
}
