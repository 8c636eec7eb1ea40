// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad network that can't be had
// here: nothing is ready before Initialize, every placement is ready after it, and Show tells each
// listener that the ad started and then finished; banner calls only log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public enum BannerPosition { TOP_LEFT, TOP_CENTER, TOP_RIGHT, BOTTOM_LEFT, BOTTOM_CENTER, BOTTOM_RIGHT, CENTER }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        public static bool isInitialized { get; private set; }

        /// <summary>
        /// No listener ever gets OnUnityAdsReady or OnUnityAdsDidError in this stub, whereas Unity
        /// Ads reports readiness to its listeners.
        /// </summary>
        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("[Unity Ads] initialized " + gameId + (testMode ? " in test mode" : ""));
        }

        public static bool IsReady() => isInitialized;
        public static bool IsReady(string placementId) => isInitialized;
        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);
        public static void RemoveListener(IUnityAdsListener listener) => listeners.Remove(listener);

        public static void Show(string placementId)
        {
            Debug.Log("[Unity Ads] showing " + placementId);
            foreach (var l in listeners.ToList()) l.OnUnityAdsDidStart(placementId);
            // Finished is a fixed result, given within Show even before Initialize. The real
            // service reports it only after the ad has played.
            foreach (var l in listeners.ToList()) l.OnUnityAdsDidFinish(placementId, ShowResult.Finished);
        }

        internal static void Reset()
        {
            listeners.Clear();
            isInitialized = false;
            Banner.position = BannerPosition.BOTTOM_CENTER;
        }

        public static class Banner
        {
            internal static BannerPosition position = BannerPosition.BOTTOM_CENTER;
            public static void SetPosition(BannerPosition bannerPosition) => position = bannerPosition;
            public static void Show(string placementId) => Debug.Log("[Unity Ads] banner " + placementId + " at " + position);
        }
    }
}
