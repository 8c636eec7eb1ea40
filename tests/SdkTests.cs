/*
 * Exercises the SDK demo from two sides: by clicking scene buttons through Do and by calling the
 * SDK bridge directly. Payments depend on MarkPaid beforehand, and gold is counted in PlayerPrefs,
 * which each test gets fresh. Listener callbacks are queued and fire only on the next Frame, while
 * reports and extras land at once in AndroidLog.calls, which the base constructor clears.
 */
using System.Collections.Generic;
using com.brirevio.sdk;
using Java;
using UnityEngine;
using Xunit;
using JavaSdk = Java.com.brirevio.sdk.BrirevioSDK;

/// <summary>The SDK demo's buttons, the C# bridge to the Android side, reports and extras.</summary>
public class SdkTests : GameTest
{
    [Fact]
    public void UnpaidPurchasesSayWhyAndGrantNothing()
    {
        // Nothing was marked paid, so the payment fails and golds stays 0.
        Do("click BuyOneGold", "wait 0.1");
        Assert.Contains("payment for 100golds was not completed", Log);
        // Typing in the field changes which product the Buy button asks for.
        Do("click ProductIdField", "type sword", "click Buy", "wait 0.1");
        Assert.Contains("productId update to sword", Log);
        Assert.Contains("payment for sword was not completed", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("golds"));
    }

    [Fact]
    public void APaidHundredGoldsIsConsumedAndAddsAHundredGold()
    {
        // Marks the product as paid, so the next payment for it succeeds.
        JavaSdk.MarkPaid("100golds");
        Do("click BuyOneGold", "wait 0.1");
        Assert.Contains("productId=100golds cpOrderId=order-", Log);
        Assert.Contains("Consume success, deliver one hundred gold to player!", Log);
        Assert.Equal(100, PlayerPrefs.GetInt("golds"));
        // A second click leaves the total at 100, so one paid mark does not grant twice.
        Do("click BuyOneGold", "wait 0.1");
        Assert.Equal(100, PlayerPrefs.GetInt("golds"));
    }

    [Fact]
    public void APurchaseLeftUnconsumedIsDeliveredByTheNextStartsInventoryQuery()
    {
        // Paying with null listeners leaves the purchase paid but never consumed.
        UserInfo user = null;
        BrirevioSDK.GetInstance().Init(new IInitListener(u => user = u, null));
        Assert.Equal("local-" + System.Environment.UserName, user.userId);
        JavaSdk.MarkPaid("100golds");
        BrirevioSDK.GetInstance().Pay("100golds", user.userId, new IPayListener(null, null));

        // A fresh scene plays a new start whose inventory query finds that purchase, consumes it
        // and adds 100 golds, though its log speaks of one gold.
        scene = Scene.Load();
        Run(0.1f);
        Assert.Contains("itemType=inapp", Log);
        Assert.Contains("[AfterQuery] Consume success, deliver one gold to player!", Log);
        Assert.Equal(100, PlayerPrefs.GetInt("golds"));
    }

    [Fact]
    public void TheDemoButtonsReachTheSdk()
    {
        // "hold escape" is a second way to exit, which is why two exit calls are counted.
        Do("click InitializeButton", "click BannerAd", "click InterstitialAd", "click Share", "click ShowMoreGame",
            "click ExitButton", "hold escape", "click VideoAd", "wait 0.1");
        Assert.Contains("InitializeButton", Log);
        foreach (var call in new[] { "bannerAd shown", "interstitialAd shown", "ShareToShow 1234567", "showMoregame", "rewardedVideoAd played" })
            Assert.Contains(call, AndroidLog.calls);
        Assert.Equal(2, AndroidLog.calls.FindAll(c => c.StartsWith("exit")).Count);
        Assert.Contains("Escape key was pressed.", Log);
        Assert.Contains("Share onSucceed", Log);
        Assert.True(scene.player.activeSelf);
        Assert.Equal(100, manager.health);
    }

    [Fact]
    public void CallbacksComeBackThroughTheQueueAsTheGamesTypes()
    {
        var sdk = BrirevioSDK.GetInstance();
        sdk.SubmitScore("Han", 7, "30");
        sdk.SubmitScore("Leia", 7, "120");
        sdk.SubmitScore("Luke", 7, "75");
        List<LeaderboardScore> best = null, second = null, mine = null;
        sdk.LoadLeaderboard(7, 2, 1, new ILeaderboardListener(l => best = l));
        sdk.LoadLeaderboard(7, 2, 2, new ILeaderboardListener(l => second = l));
        sdk.LoadCurrentPlayerLeaderboardScore(7, new ILeaderboardListener(l => mine = l));
        // Nothing is delivered until a frame drains the callback queue.
        Assert.Null(best);
        Frame();
        // With page size 2, page 1 holds the top two scores, highest first, and page 2 holds the
        // remaining one.
        Assert.Equal(new[] { "Leia 120", "Luke 75" }, best.ConvertAll(s => s.userName + " " + s.score));
        Assert.Equal("Han", Assert.Single(second).userName);
        // Every score was submitted as the local user, whose best of the three is 120.
        Assert.Equal(("120", "local-" + System.Environment.UserName), (mine[0].score, mine[0].userId));

        string failure = null, shareFailure = null;
        // Consuming an order that was never paid fails with a message, and so does sharing with an
        // empty id, again only after the next frame.
        sdk.ConsumePurchase(new PurchaseInfo("inapp", "order-x", "sword", ""), new IConsumeListener(null, m => failure = m));
        sdk.ShareToShow("", new IShareUiListener(null, m => shareFailure = m));
        Assert.Null(failure);
        Frame();
        Assert.Equal(("no unconsumed purchase of sword with order order-x", "no share id"), (failure, shareFailure));
    }

    [Fact]
    public void ReportsAndExtrasReachTheirStandIns()
    {
        // Reports and extras are recorded at once, so no frame is needed before checking them.
        BrirevioUpload.GetInstance().at_register(true);
        BrirevioUpload.GetInstance().at_createRole("Han");
        BrirevioUpload.GetInstance().at_updateLevel(3);
        BrirevioExtra.Extra_Method_One();
        bool succeeded = false;
        string failed = null;
        BrirevioExtra.Extra_Method_Two("gold", new ExtraListener(() => succeeded = true, m => failed = m));
        Assert.True(succeeded);
        BrirevioExtra.Extra_Method_Two("", new ExtraListener(() => { }, m => failed = m));
        Assert.Equal("no key", failed);
        // The last six recorded calls, in order, include the failed empty-key call.
        Assert.Equal(new[] { "at_register True", "at_createRole Han", "at_updateLevel 3", "ext_method_one", "ext_method_two gold", "ext_method_two " },
            AndroidLog.calls.GetRange(AndroidLog.calls.Count - 6, 6));
    }
}
