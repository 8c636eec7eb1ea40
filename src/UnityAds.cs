/*
 * Initializes Unity Ads in Start, then runs one coroutine that polls for readiness. It shows the
 * banner when ready, then the rewarded placement, then the banner again once the rewarded
 * placement is ready again. ShowInterstitialAd shows the interstitial only if it is ready,
 * otherwise it logs a message. The callback-named methods have empty bodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public string placementId = "banner";
    public string myPlacementId = "rewardedVideo";
    public string intPlacementId = "video";
    public bool testMode = true;
    // Initialize the Ads service:
    void Start()
    {
        Advertisement.Initialize(gameId, testMode);
        StartCoroutine(ShowBannerWhenReady());
    }
    
    IEnumerator ShowBannerWhenReady()
    {
        // Readiness is checked at once, and the wait happens only while the placement isn't ready,
        // every 10 s.
        while (!Advertisement.IsReady(placementId))
        {
            yield return new WaitForSeconds(10f);
        }

        Advertisement.Banner.Show(placementId);

        while (!Advertisement.IsReady(myPlacementId))
        {
            yield return new WaitForSeconds(15f);
        }

        Advertisement.Show(myPlacementId);

        // After the rewarded ad is shown, this waits until that placement is ready again, checking
        // every 30 s, before showing the banner once more.
        while (!Advertisement.IsReady(myPlacementId))
        {
            yield return new WaitForSeconds(30f);
        }

        Advertisement.Banner.Show(placementId);
    }

    IEnumerator ShowInterstitialWhenReady()
    {
        while (!Advertisement.IsReady(intPlacementId))
        {
            yield return new WaitForSeconds(5f);
        }

        Advertisement.Banner.Show(intPlacementId);
    }

    public void ShowInterstitialAd()
    {
        {
            // Check if UnityAds ready before calling Show method:
            if (Advertisement.IsReady(intPlacementId))
            {
                Advertisement.Show(intPlacementId);
            }
            else
            {
                Debug.Log("Interstitial ad not ready at the moment! Please try again later!");
            }
        }

    }
    public void OnDestroy()
    {
    }

    public void OnUnityAdsReady(string myPlacementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string myPlacementId)
    {
    }

    public void OnUnityAdsDidFinish(string myPlacementId, ShowResult showResult)
    {
    }
}
