using System.Linq;
using Java;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The Unity Ads manager and the automatic ads.</summary>
public class AdsTests : GameTest
{
    /// <summary>
    /// Pause saves score 20 first, and health is dropped to 30 only afterwards. A resume that then
    /// shows 100 proves the shield is refilled rather than kept from the live value, and the score
    /// becomes 20 + 5 = 25.
    /// </summary>
    void SaveRunAt(int score)
    {
        Frame();
        manager.score = score;
        manager.Pause();
        manager.health = 30;
    }

    [Fact]
    public void AFinishedRewardedVideoResumesWithAFullShield()
    {
        SaveRunAt(20);
        // Banner calls are counted before the click, so the check below needs exactly one new
        // "bannerAd shown" entry and no more.
        int banners = AndroidLog.calls.Count(c => c == "bannerAd shown");
        Do("click ShowRewardedVideo");
        Assert.Equal(banners + 1, AndroidLog.calls.Count(c => c == "bannerAd shown"));
        Assert.Contains("[Unity Ads] showing rewardedVideo", Log);
        Assert.False(scene.nameScreen.gameObject.activeSelf || manager.HighScoreManager.activeSelf);
        Assert.Equal((25, 100), (manager.score, manager.health));
        Assert.True(scene.player.activeSelf && scene.spawner.enabled);

        Do("click ShowBanner");
        Assert.Contains("[Unity Ads] banner banner at BOTTOM_CENTER", Log);
        Do("click ShowInterstitialAd");
        Assert.Contains("[Unity Ads] showing video", Log);
    }

    [Fact]
    public void ASkippedAdResumesAndSwitchesTheSpawnerBackOn()
    {
        SaveRunAt(20);
        scene.ads.OnUnityAdsDidFinish("video", ShowResult.Skipped);
        Assert.Equal(25, manager.score);
        Assert.True(scene.spawnerObject.activeSelf && scene.spawner.enabled);
    }

    [Fact]
    public void NoAdsKeepsAdsOffFromTheNextStart()
    {
        Frame();
        Do("click NoAds");
        // The flag already reads yes straight after the click, while ads stay on for this run; it
        // reads no only once the scene is loaded again.
        Assert.Equal("yes", scene.ads.AdsOn);

        scene = Scene.Load();
        SaveRunAt(20);
        Assert.Equal("no", scene.ads.AdsOn);
        Assert.False(Advertisement.isInitialized);
        Do("click ShowRewardedVideo");
        Assert.Contains("Ads Not On", Log);
        Assert.Equal(25, manager.score);
        Assert.True(scene.spawner.enabled);

        // Placed disabled in a run with ads off, where Advertisement was never initialized, so the
        // interstitial is expected to report that it is not ready.
        var unityAds = Place<UnityAds>(Vector3.zero, u => u.enabled = false);
        unityAds.ShowInterstitialAd();
        Assert.Contains("Interstitial ad not ready at the moment!", Log);
    }

    [Fact]
    public void UnityAdsShowsTheBannerThenTheRewardedVideoThenTheBannerCallAgain()
    {
        Place<UnityAds>(Vector3.zero);
        Frame();
        // The second IndexOf starts at banner + 1, so it finds the later banner entry and not the
        // first one again.
        int banner = Log.IndexOf("banner banner"), video = Log.IndexOf("showing rewardedVideo"), again = Log.IndexOf("banner banner", banner + 1);
        Assert.True(banner >= 0 && banner < video && video < again);
        Object.FindObjectOfType<UnityAds>().ShowInterstitialAd();
        Assert.Contains("[Unity Ads] showing video", Log);
    }
}
