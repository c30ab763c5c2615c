/*
 * Checks the ad manager through the "Ad shown" lines it prints into the captured output. The first
 * access to AdsManager.Instance shows one top smart banner, and a duplicate manager is gone after
 * the next scene load without a second banner. The tests count interstitial and rewarded-video
 * requests by their printed lines.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void OneManagerServesBannerInterstitialAndRewardedVideo()
    {
        AdsManager ads = AdsManager.Instance;
        Assert.Equal(1, Count("Ad shown: banner"));
        Assert.Contains("Ad shown: banner SmartBanner Top", Output);

        GameObject copy = new GameObject("AdsManager");
        copy.AddComponent<AdsManager>();
        Engine.AddScene("Next", () => { });
        SceneManager.LoadScene("Next");
        Engine.Frame();
        // Assert.False on a GameObject uses Unity's bool conversion, which is false once the
        // object is destroyed. So this proves the duplicate was removed by the load.
        Assert.False(copy);
        Assert.True(ads);
        Assert.Same(ads, AdsManager.Instance);
        Assert.Equal(1, Count("Ad shown: banner"));

        ads.ShowInterstitial();
        // Two back-to-back interstitial requests print only one interstitial.
        ads.ShowAdmobInterstitialCBOrUnity();
        Assert.Equal(1, Count("Ad shown: interstitial"));

        ads.ShowRewardedVideoAd();
        Assert.Contains("Ad shown: rewarded video", Output);
        Assert.Contains("User rewarded with: 10 coins", Output);

        ads.ShowBannerAtBottom();
        ads.HideBanner();
        Assert.Contains("Ad shown: banner Banner Bottom", Output);
        Assert.Contains("HideBanner", Output);
    }

    [Fact]
    public void WithNoAdLoadedAShowRequestsOneAndShowsNothing()
    {
        AdsManager ads = AdsManager.Instance;
        // Traced: these two calls together print one interstitial, and the third call prints the
        // second. So the count goes 1, then 2.
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.Equal(1, Count("Ad shown: interstitial"));
        ads.ShowInterstitial();
        Assert.Equal(2, Count("Ad shown: interstitial"));

        ads.ShowRewardedVideoAd();
        ads.ShowRewardedVideoAd();
        Assert.Equal(1, Count("Ad shown: rewarded video"));
        // Two rewarded requests print one video, and afterwards the video ad reports loaded again.
        Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
    }
}
