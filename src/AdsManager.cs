/*
 * Shows Unity Ads banner, interstitial and rewarded placements, gated by an "ADS" PlayerPrefs flag
 * that Start reads into AdsOn and that defaults to "yes". Start registers this object as the Ads
 * listener and initializes the SDK only when ads are on. When an ad can actually be shown, the
 * game resumes later through the listener callbacks, mainly OnUnityAdsDidFinish. When ads are off
 * or the placement is not ready, the show methods resume MyGameManager and re-enable
 * SpawnerRockScript themselves. NoAds only stores "no", so ads stop from the next Start that reads
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;


public class AdsManager : MonoBehaviour, IUnityAdsListener
{
    public bool testMode;
   
    /// <summary>
    /// Every show method compares this with the exact string "yes"; any other value, including the
    /// "no" written by NoAds, takes the ad-free path.
    /// </summary>
    public string AdsOn;

    // Initialize the Ads listener and service:
    void Start()
    {
        // Paired with RemoveListener in OnDestroy so the SDK callbacks below stop once this object
        // is destroyed.
        Advertisement.AddListener(this);
        // Replaces any manager assigned in the inspector; every resume and reward path goes
        // through this reference.
        manager = FindObjectOfType<MyGameManager>();
        AdsOn = PlayerPrefs.GetString("ADS", "yes");
        
        Debug.Log("Ads On: " + AdsOn);
        if(AdsOn == "yes") { 
            InitializeAds();
        }
        
    }
    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }
    public void InitializeAds()
    {
        // testMode asks the SDK for test ads; gameId comes from the inspector field below.
        Advertisement.Initialize(gameId, testMode);
    }
    #region Banner Ads
    public string gameId = "YOUR_GAME_ID";
    public string placementId = "banner";
    #endregion
    #region RewardedVideo
    /// <summary>
    /// OnUnityAdsDidFinish matches the literal "rewardedVideo", not this field, so FillHealth only
    /// runs while this value equals that literal.
    /// </summary>
    public string myPlacementId = "rewardedVideo";
    #endregion
    #region Interstitial
    public string intPlacementId = "video";
    #endregion
    #region SecondCanvas
    public GameObject SecondCanvas;
    public GameObject HighScoreManager;
    #endregion
    public MyGameManager manager;

    /// <summary>
    /// Only the interstitial not-ready path enables the spawner through this field; the other paths
    /// look it up by the tag "soawner".
    /// </summary>
    public GameObject spawner;
    
    #region Banner

    /// <summary>
    /// Polls every 0.5 seconds with no time limit until the banner placement is ready, then docks
    /// it at bottom center.
    /// </summary>
    IEnumerator ShowBannerWhenReady()
    {
        if(AdsOn == "yes") {
            // Only logs; the waiting is done by the IsReady loop, not by this check.
            if (Advertisement.isInitialized)
            {
                Debug.Log("Initialized");
            }
            while (!Advertisement.IsReady(placementId))
            {
                yield return new WaitForSeconds(0.5f);
                Debug.Log("Banner!");
            }
           
            Advertisement.Banner.SetPosition(BannerPosition.BOTTOM_CENTER);
            Advertisement.Banner.Show(placementId);
        }
        
    }
    #endregion
    #region Interstitial
    /// <summary>
    /// If the interstitial shows, resuming is left to the listener callbacks; otherwise the game
    /// resumes at once and rock spawning is re-enabled.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (AdsOn == "yes")
        {
            if (Advertisement.IsReady(intPlacementId))
            {
                Advertisement.Show(intPlacementId);
            }
            else
            {
                Debug.Log("Interstitial ad not On");
                manager.Resume();

                spawner.GetComponent<SpawnerRockScript>().enabled = true;

            }
        }
        else
        {
            Debug.Log("Rewarded video is Off.");
            manager.Resume();
            GameObject.FindGameObjectWithTag("soawner").GetComponent<SpawnerRockScript>().enabled = true;

        }
    }
    #endregion
    #region rewardedVideo
    /// <summary>
    /// Both canvases are hidden on every branch, so the end screen closes whether or not a video
    /// actually plays.
    /// </summary>
    public void ShowRewardedVideo()
    {
        // Check if UnityAds ready before calling Show method:
        if (AdsOn == "yes")
        {
            if (Advertisement.IsReady(myPlacementId))
            {
                SecondCanvas.SetActive(false);
                HighScoreManager.SetActive(false);
                Advertisement.Show(myPlacementId);
            }
            else
            {

                Debug.Log("Ads Not On");
                SecondCanvas.SetActive(false);
                HighScoreManager.SetActive(false);
                manager.Resume();
                GameObject.FindGameObjectWithTag("soawner").GetComponent<SpawnerRockScript>().enabled = true;

            }
        }
        else
        {
            Debug.Log("Ads Not On");
            SecondCanvas.SetActive(false);
            HighScoreManager.SetActive(false);
            manager.Resume();
            GameObject.FindGameObjectWithTag("soawner").GetComponent<SpawnerRockScript>().enabled = true;
        }
    }
    #endregion
    #region Banner
    public void ShowBanner()
    {
        if(AdsOn == "yes")
        {
            // A call made before the SDK finishes initializing starts nothing and is not retried.
            if(Advertisement.isInitialized)
                StartCoroutine(ShowBannerWhenReady());
        }
       
    }
    #endregion
    #region No Ads
    public void NoAds()
    {
        // AdsOn is not updated here, so ads keep showing this session until the next Start.
        PlayerPrefs.SetString("ADS", "no");
    }
    #endregion
    #region listener
    public void OnUnityAdsReady(string placementId)
    {
    }
    /// <summary>
    /// Resuming on error keeps play going when no finish callback follows.
    /// </summary>
    public  void OnUnityAdsDidError(string message)
    {
        manager.Resume();
    }
    public void OnUnityAdsDidStart(string placementId)
    {
        // Optional actions to take when the end-users triggers an ad.
    }

    /// <summary>
    /// Every result resumes the game; only a Finished ad on "rewardedVideo" also refills health,
    /// and only Skipped re-enables the spawner here.
    /// </summary>
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {
        // Define conditional logic for each ad completion status:
        if (showResult == ShowResult.Finished)
        {
            // Reward the user for watching the ad to completion.
            if (placementId == "rewardedVideo")
            {
                manager.Resume();


                manager.FillHealth();
            }
            else
            {
                manager.Resume();
            }
        }
        else if (showResult == ShowResult.Skipped)
        {
            // Do not reward the user for skipping the ad.

            manager.Resume();
            GameObject.FindGameObjectWithTag("soawner").GetComponent<SpawnerRockScript>().enabled = true;
        }
        else if (showResult == ShowResult.Failed)
        {
            manager.Resume();
        }
    }
        #endregion
}
