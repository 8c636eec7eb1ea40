// Stand-ins for the Android side of the SDK, which can't be had here: one class for each Java class
// the C# bridge names, with only the calls it makes. Sign-in answers with a local user; billing
// answers unpaid unless a test marks a product paid (BrirevioSDK.MarkPaid); ads, share, reports
// and extras log what they were asked (AndroidLog) and call their listeners back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Java
{
    /// <summary>What the stand-ins were asked, in order; each line is also logged.</summary>
    public static class AndroidLog
    {
        public static readonly List<string> calls = new List<string>();
        internal static void Record(string line)
        {
            calls.Add(line);
            Debug.Log("[Android] " + line);
        }
    }
}

namespace Java.android.app
{
    public class Activity { }
}

namespace Java.java.util
{
    public class ArrayList
    {
        readonly List<object> items;
        public ArrayList(IEnumerable<object> items) { this.items = items.ToList(); }
        public int size() => items.Count;
        public object get(int index) => items[index];
    }
}

namespace Java.com.unity3d.player
{
    public class UnityPlayer
    {
        /// <summary>
        /// Here currentActivity is an empty object with no members, unlike Unity's player, where
        /// this static field holds the running Android Activity.
        /// </summary>
        public static readonly android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace Java.com.brirevio.sdk
{
    public class User
    {
        readonly string id, name, token;
        public User(string id, string name, string token) { this.id = id; this.name = name; this.token = token; }
        public string getUserId() => id;
        public string getUserName() => name;
        public string getUserToken() => token;
    }

    /// <summary>A paid order: the pay result and, until consumed, an item of the inventory.</summary>
    public class Purchase
    {
        internal readonly string userId, productId, cpOrderId;
        public Purchase(string userId, string productId, string cpOrderId) { this.userId = userId; this.productId = productId; this.cpOrderId = cpOrderId; }
        public string getItemType() => "inapp";
        public string getProductId() => productId;
        public string getCpOrderId() => cpOrderId;
        public string getProductName() => productId;
        public string getExtension() => "";
    }

    public class Inventory
    {
        readonly java.util.ArrayList purchases;
        public Inventory(IEnumerable<Purchase> owned) { purchases = new java.util.ArrayList(owned); }
        public java.util.ArrayList getPurchaseInfos() => purchases;
    }

    public class BrirevioSDK
    {
        static readonly BrirevioSDK instance = new BrirevioSDK();
        static readonly HashSet<string> paid = new HashSet<string>();
        readonly List<Purchase> owned = new List<Purchase>();
        int orders;
        internal static User user;

        public static BrirevioSDK getInstance() => instance;

        /// <summary>For tests only: the next payment for this product goes through.</summary>
        public static void MarkPaid(string productId) => paid.Add(productId);

        public void init(android.app.Activity activity, AndroidJavaProxy listener)
        {
            user ??= new User("local-" + Environment.UserName, Environment.UserName, Guid.NewGuid().ToString("N"));
            AndroidLog.Record("init: signed in " + user.getUserId());
            listener.Invoke("onInitialized", user);
        }

        public void login() => AndroidLog.Record("login");
        public bool isSupport(string feature) => feature == "exit";
        public void exit() => AndroidLog.Record("exit: the SDK's exit dialog");
        public bool isAdsEnabled() => true;

        public void pay(string productId, string userId, AndroidJavaProxy listener)
        {
            AndroidLog.Record("pay " + productId + " for " + userId);
            if (productId == null || !paid.Remove(productId))
            {
                listener.Invoke("onPayFailed", "payment for " + productId + " was not completed");
                return;
            }
            var purchase = new Purchase(userId, productId, "order-" + ++orders);
            owned.Add(purchase);
            listener.Invoke("onPaid", purchase);
        }

        public void queryInventory(string userId, object moreItems, AndroidJavaProxy listener)
        {
            AndroidLog.Record("queryInventory for " + userId);
            listener.Invoke("onSuccess", new Inventory(owned.Where(p => p.userId == userId).ToList()));
        }

        public void consumePurchase(string productId, string cpOrderId, AndroidJavaProxy listener)
        {
            AndroidLog.Record("consumePurchase " + productId + " " + cpOrderId);
            var purchase = owned.FirstOrDefault(p => p.productId == productId && p.cpOrderId == cpOrderId);
            if (purchase == null)
            {
                listener.Invoke("onFailure", "no unconsumed purchase of " + productId + " with order " + cpOrderId);
                return;
            }
            owned.Remove(purchase);
            listener.Invoke("onSuccess");
        }

        public void ShareRegToQQ_WX() => AndroidLog.Record("ShareRegToQQ_WX: share targets registered");

        public void ShareToShow(android.app.Activity context, string shareId, AndroidJavaProxy listener)
        {
            AndroidLog.Record("ShareToShow " + shareId);
            if (string.IsNullOrEmpty(shareId)) listener.Invoke("onFailed", "no share id");
            else listener.Invoke("onSucceed");
        }
    }
}

namespace Java.com.brirevio.sdk.plugin
{
    public class BrirevioAds
    {
        static readonly BrirevioAds instance = new BrirevioAds();
        public static BrirevioAds getInstance() => instance;
        public void bannerAd() => AndroidLog.Record("bannerAd shown");
        public void interstitialAd() => AndroidLog.Record("interstitialAd shown");

        public void rewardedVideoAd(AndroidJavaProxy listener)
        {
            AndroidLog.Record("rewardedVideoAd played");
            listener.Invoke("onAdsLoaded");
            listener.Invoke("onAdsComplete");
        }
    }

    public class BrirevioShare
    {
        static readonly BrirevioShare instance = new BrirevioShare();
        public static BrirevioShare getInstance() => instance;
    }

    public class BrirevioNotification
    {
        static readonly BrirevioNotification instance = new BrirevioNotification();
        public static BrirevioNotification getInstance() => instance;
        public void showMoregame() => AndroidLog.Record("showMoregame");
    }

    public class Score
    {
        readonly string userId, score, userName, createTime;
        readonly int id;
        public Score(string userId, int id, string score, string userName)
        {
            this.userId = userId; this.id = id; this.score = score; this.userName = userName;
            createTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
        }
        public string getUserId() => userId;
        public int getId() => id;
        public string getScore() => score;
        public string getUserName() => userName;
        public string getCreateTime() => createTime;
        internal long Value => long.TryParse(score, out var v) ? v : 0;
    }

    public class BrirevioLeaderboard
    {
        static readonly BrirevioLeaderboard instance = new BrirevioLeaderboard();
        readonly Dictionary<int, List<Score>> boards = new Dictionary<int, List<Score>>();
        public static BrirevioLeaderboard getInstance() => instance;

        List<Score> Board(int id) => boards.TryGetValue(id, out var b) ? b : boards[id] = new List<Score>();
        static string Me => sdk.BrirevioSDK.user?.getUserId() ?? "";

        public void submitScore(string userName, int leaderboardId, string score)
        {
            AndroidLog.Record("submitScore " + userName + " " + score + " to board " + leaderboardId);
            var board = Board(leaderboardId);
            board.Add(new Score(Me, board.Count + 1, score, userName));
        }

        /// <summary>The best first, loadCount a page; pages count from 1.</summary>
        public void loadLeaderboard(int leaderboardId, int loadCount, int page, AndroidJavaProxy listener)
        {
            AndroidLog.Record("loadLeaderboard " + leaderboardId + " page " + page);
            var best = Board(leaderboardId).OrderByDescending(s => s.Value).Skip(Math.Max(0, page - 1) * loadCount).Take(loadCount);
            listener.Invoke("onSuccess", new java.util.ArrayList(best));
        }

        public void loadCurrentPlayerLeaderboardScore(int leaderboardId, AndroidJavaProxy listener)
        {
            AndroidLog.Record("loadCurrentPlayerLeaderboardScore " + leaderboardId);
            var mine = Board(leaderboardId).Where(s => s.getUserId() == Me).OrderByDescending(s => s.Value).Take(1);
            listener.Invoke("onSuccess", new java.util.ArrayList(mine));
        }
    }
}

namespace Java.com.brirevio.sdk.extra
{
    public class ExtraAT
    {
        public static void ext_method_one(android.app.Activity activity) => AndroidLog.Record("ext_method_one");

        public static void ext_method_two(android.app.Activity activity, string key, AndroidJavaProxy listener)
        {
            AndroidLog.Record("ext_method_two " + key);
            if (string.IsNullOrEmpty(key)) listener.Invoke("onFailure", "no key");
            else listener.Invoke("onSuccess");
        }
    }
}

namespace Java.com.brirevio.sdk.upload
{
    public class ReportData
    {
        static readonly ReportData instance = new ReportData();
        public static ReportData getInstance() => instance;
        public void at_register(bool status) => AndroidLog.Record("at_register " + status);
        public void at_createRole(string roleName) => AndroidLog.Record("at_createRole " + roleName);
        public void at_updateLevel(int level) => AndroidLog.Record("at_updateLevel " + level);
    }
}
