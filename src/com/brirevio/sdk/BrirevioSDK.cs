/*
 * Wraps Android Java singletons for login, payment, ads, leaderboards and sharing behind one Unity
 * object. GetInstance creates that object on first use and keeps it across scene loads. Except in
 * Init, each listener passed in is wrapped so that its callbacks only enqueue the caller's action.
 * Update then drains the queue, so those actions run inside Unity's frame loop. Calls without
 * listeners go straight to Java.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.brirevio.sdk {
    public class BrirevioSDK : MonoBehaviour {
        /// <summary>
        /// Each Java object is fetched once from its class's getInstance, when this class is first
        /// used.
        /// </summary>
        private static readonly AndroidJavaObject sdkObj = new AndroidJavaClass("com.brirevio.sdk.BrirevioSDK")
                .CallStatic<AndroidJavaObject>("getInstance");

        private static readonly AndroidJavaObject adsObj = new AndroidJavaClass("com.brirevio.sdk.plugin.BrirevioAds")
                .CallStatic<AndroidJavaObject>("getInstance");

        private static readonly AndroidJavaObject shareObj = new AndroidJavaClass("com.brirevio.sdk.plugin.BrirevioShare")
                .CallStatic<AndroidJavaObject>("getInstance");

        private static readonly AndroidJavaObject pushObj = new AndroidJavaClass("com.brirevio.sdk.plugin.BrirevioNotification")
                .CallStatic<AndroidJavaObject>("getInstance");

        private static readonly AndroidJavaObject leaderObj = new AndroidJavaClass("com.brirevio.sdk.plugin.BrirevioLeaderboard")
                .CallStatic<AndroidJavaObject>("getInstance");

        private static BrirevioSDK instance;

        /// <summary>
        /// Creates one persistent host object on first use; DontDestroyOnLoad keeps it, and with it
        /// the queue drain in Update, alive across scene changes. If the object is destroyed,
        /// Unity's null check makes the next call create a new one.
        /// </summary>
        public static BrirevioSDK GetInstance() {
            if (instance == null) {
                GameObject gameObject = new GameObject("BrirevioSDK");
                DontDestroyOnLoad(gameObject);
                instance = gameObject.AddComponent<BrirevioSDK>();
            }
            return instance;
        }

        /// <summary>
        /// Holds deferred callback actions; 8 is only the starting capacity, and the queue grows as
        /// needed.
        /// </summary>
        private Queue<Action> queue = new Queue<Action>(8);

        // ----------------------- SDK ------------------------

        public void Init(IInitListener initListener) {
            // The current activity is fetched for this call and disposed afterwards by using.
            // initListener is passed unwrapped, so its callbacks are not deferred to Update.
            using (AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")) {
                sdkObj.Call("init", new object[] { jo, initListener });
            }
        }

        public void Login() {
            sdkObj.Call("login");
        }

        public bool ShouldUseSDKExit() {
            return sdkObj.Call<bool>("isSupport", "exit");
        }

        public void Exit() {
            sdkObj.Call("exit");
        }

        public void Pay(string productId, string userId, IPayListener payListener) {
            sdkObj.Call("pay", new object[] {
                productId,
                userId,
                new IPayListener(
                    payResult => queue.Enqueue(() => payListener.onPaidAction(payResult)),
                    message => queue.Enqueue(() => payListener.onPayFailedAction(message))
                )
            });
        }

        public void QueryInventory(string userId, IQueryListener queryListener) {
            // The Java call receives null as its second argument.
            sdkObj.Call("queryInventory", new object[] {
                userId,
                null,
                new IQueryListener(
                    queryList => queue.Enqueue(() => queryListener.onSuccessAction(queryList)),
                    message => queue.Enqueue(() => queryListener.onFailureAction(message))
                )
            });
        }

        public void ConsumePurchase(String productId, String cpOrderId, IConsumeListener consumeListener) {
            sdkObj.Call("consumePurchase", new object[] {
                productId,
                cpOrderId,
                new IConsumeListener(
                    () => queue.Enqueue(() => consumeListener.onSuccessAction()),
                    message => queue.Enqueue(() => consumeListener.onFailureAction(message))
                )
            });
        }

        public void ConsumePurchase(PurchaseInfo purchaseInfo, IConsumeListener consumeListener) {
            // The listener is wrapped here and again by the overload this calls, so a result
            // passes through the queue twice. The outer action enqueues the inner one, and because
            // Update loops until Count is 0, both run in the same drain.
            ConsumePurchase(purchaseInfo.productId, purchaseInfo.cpOrderId, new IConsumeListener(
                () => queue.Enqueue(() => consumeListener.onSuccessAction()),
                message => queue.Enqueue(() => consumeListener.onFailureAction(message))
            ));
        }

        // ----------------------- ADS ------------------------

        public bool IsAdsEnabled() {
            // This is answered by the core SDK object, not by the ads object.
            return sdkObj.Call<bool>("isAdsEnabled");
        }

        public void BannerAd() {
            adsObj.Call("bannerAd");
        }

        public void InterstitialAd() {
            adsObj.Call("interstitialAd");
        }

        public void RewardedVideoAd(IAdsListener listener) {
            adsObj.Call("rewardedVideoAd", new IAdsListener(
                    () => queue.Enqueue(() => listener.onAdsLoadedAction()),
                    () => queue.Enqueue(() => listener.onAdsCompleteAction())
                ));
        }

        public void MoreGame() {
            pushObj.Call("showMoregame");
        }

        // ----------------------- LEADERBOARD ------------------------

        public void SubmitScore(string userName, int leaderboardId, string score) {
            leaderObj.Call("submitScore", userName, leaderboardId, score);
        }

        public void LoadCurrentPlayerLeaderboardScore(int leaderboardId,
                ILeaderboardListener iLeaderboardListener) {
            // Only a success callback is forwarded; no failure reaches the leaderboard listener
            // from here.
            leaderObj.Call("loadCurrentPlayerLeaderboardScore", leaderboardId, new ILeaderboardListener(
                list => queue.Enqueue(() => iLeaderboardListener.onSuccessAction(list))
            ));
        }

        public void LoadLeaderboard(int leaderboardId, int loadCount, int page, ILeaderboardListener iLeaderboardListener) {
            leaderObj.Call("loadLeaderboard", leaderboardId, loadCount, page, new ILeaderboardListener(
                list => queue.Enqueue(() => iLeaderboardListener.onSuccessAction(list))
            ));
        }

        // ----------------------- SHARE ------------------------

        public void ShareRegToQQ_WX() {
            sdkObj.Call("ShareRegToQQ_WX");
        }

        public void ShareToShow(string shareID, IShareUiListener iShareUiListener) {
            // As in Init, the activity reference is disposed after the call.
            using (AndroidJavaObject context = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")) {
                sdkObj.Call("ShareToShow", context, shareID, new IShareUiListener(
                    () => queue.Enqueue(() => iShareUiListener.onSucceedAction()),
                    paramString => queue.Enqueue(() => iShareUiListener.onFailedAction(paramString))
                ));
            }
        }

        /// <summary>
        /// Lets other code schedule an action to run in this object's next Update.
        /// </summary>
        public void Push(Action action) {
            queue.Enqueue(action);
        }

        private void Update() {
            // Count is checked on each pass, so actions enqueued during the drain run in the same
            // Update. If an action throws, the rest stay queued for the next frame.
            while (queue.Count > 0) {
                Action action = queue.Dequeue();
                action();
            }
        }
    }
}
