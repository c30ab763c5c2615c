/*
 * Shows AdMob banner, interstitial and rewarded video ads from one Unity object that persists
 * across scene loads. Awake on the first instance initializes the SDK and shows a banner chosen by
 * the two inspector enums. It then loads an interstitial and attaches the rewarded-video callbacks
 * before requesting the first video. Later copies destroy themselves, so the ad fields belong to a
 * single object. ShowInterstitial and ShowRewardedVideoAd display an ad only once it has finished
 * loading; otherwise they request a new one.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    private static AdsManager instance = null;
    [SerializeField]
    private string BannerAdId;
    [SerializeField]
    private string InterstitialAdId;
    [SerializeField]
    private string RewardedVideoId;

    /// <summary>
    /// Creates a GameObject carrying this component when none exists yet. AddComponent runs Awake
    /// at once, which stores the new component as the instance, so the getter and Awake settle on
    /// one object.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (AdsManager.instance == null)
            {
                GameObject instanceObject = new GameObject("AdsManager");
                AdsManager.instance = instanceObject.AddComponent<AdsManager>();
            }
            return instance;
        }
    }

    public BannerAt Banner_Position;
    public BannerSize Banner_Size;

    public enum BannerAt
    {
        Top,
        Bottom,

    }
    public enum BannerSize
    {
        Smart,
        Simple,

    }
    private void Awake()
    {
        // Unity's bool conversion is false for null or destroyed objects, so a copy replaces the
        // instance only when the earlier one is gone. Otherwise the whole duplicate GameObject is
        // removed, not just this component.
        if (instance)
        {
            //Destroy this if we have another instance of this object.
            DestroyImmediate(gameObject);
        }
        else
        {
            //Init instance.
            instance = this;
            // Keeping the object alive across scene loads lets the banner, interstitial and
            // rewarded-video state outlive the first scene.
            DontDestroyOnLoad(gameObject);

            string appId = "YOUR_ADMOB_APP_ID";

            // Initialize the Google Mobile Ads SDK.
            MobileAds.Initialize(appId);


            // The four branches cover every pairing of the two enums, so exactly one banner is
            // built and shown at startup. For example, Smart with Bottom reaches
            // ShowSmartBannerAtBottom.
            if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }
            InitInterstitial();
            // Handlers are attached before the first load request so that the load and failure
            // callbacks for that request reach this object.
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;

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
    }
    /// <summary>
    /// Each Init method assigns a new BannerView to AdmobBanner and starts loading it with an empty
    /// request. The Show methods call one of them and then Show, so HideBanner acts on whichever
    /// banner was built last.
    /// </summary>
    public void InitSmartBannerAtTop()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }
    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
         AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }
    public void InitBannerAtTop()
    {
       AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }
    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }
    public void ShowSmartBannerAtTop()
    {
        InitSmartBannerAtTop();

        AdmobBanner.Show();
    }
    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();

        AdmobBanner.Show();
    }
    public void ShowBannerAtTop()
    {
        InitBannerAtTop();

        AdmobBanner.Show();
    }
    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();

        AdmobBanner.Show();
    }
    public void HideBanner()
    {
        AdmobBanner.Hide();
        Debug.Log("HideBanner");
    }
    BannerView AdmobBanner;
    InterstitialAd AdmobInterstitial;

    public void InitInterstitial()
    {
        // The shown or failed interstitial is released before its replacement is requested.
        if (AdmobInterstitial != null)
        {
            AdmobInterstitial.Destroy();
        }
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(request);
    }
    /// <summary>
    /// When no ad is ready, this call shows nothing and only starts a new load, so the caller has
    /// to call again later to display it.
    /// </summary>
    public void ShowInterstitial()
    {

        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {

            InitInterstitial();
        }
    }
    /// <summary>
    /// Unlike ShowInterstitial, an ad that has not loaded yet is left alone, and no new request is
    /// made.
    /// </summary>
    public void ShowAdmobInterstitialCBOrUnity()
    {
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
    }
    #region Rewarded Video

    /// <summary>
    /// This is the SDK's shared rewarded-video object taken in Awake. The ad unit ID is passed with
    /// each load request rather than when the object is obtained.
    /// </summary>
    RewardBasedVideoAd rewardBasedVideo;

    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdStarted;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<Reward> OnAdRewarded;

    public event EventHandler<EventArgs> OnAdLeavingApplication;
    private void RequestRewardBasedVideo()
    {

        AdRequest request = new AdRequest.Builder().Build();


        this.rewardBasedVideo.LoadAd(request, RewardedVideoId);
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    { 
           
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
               
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
       
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
       

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
      
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
       
    }

    /// <summary>
    /// Logs the reward from the SDK. With an Amount of 10 and a Type of coins, the log reads "User
    /// rewarded with: 10 coins".
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: " + amount.ToString() + " " + type);
        

       
    }



    /// <summary>
    /// Shows the video only once it has loaded. Otherwise it requests one, so nothing appears on
    /// this call and it must be triggered again after loading.
    /// </summary>
    public void ShowRewardedVideoAd()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            RequestRewardBasedVideo();
        }
    }

    #endregion
}
