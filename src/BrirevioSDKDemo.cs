/*
 * Connects the game to the Brirevio SDK for login, purchases, ads, sharing and exit. Awake keeps
 * this object across scene loads, starts SDK init and wires the two input fields to the productId
 * and score fields. A successful init stores the user and runs AfterInitialized, which reads the
 * ads flag and queries inventory, consuming each returned purchase and crediting 100 gold to
 * PlayerPrefs "golds" for "100golds". The UI buttons call the pay, ad, share and exit methods, and
 * the purchase methods use userInfo, which only an init success sets. The rewarded video calls
 * manager.AfterReward whether it finishes or fails.
 */
using System;
using com.brirevio.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BrirevioSDKDemo : MonoBehaviour
{
    public InputField productIdField,
        scoreField;

    /// <summary>
    /// adsEnabled is read from the SDK in AfterInitialized and only drives the log in HandleAds.
    /// </summary>
    private bool initialized,
        adsEnabled;

    /// <summary>
    /// Null until an init success callback runs; Buy, BuyOneGold and AfterInitialized read
    /// userInfo.userId from it.
    /// </summary>
    private UserInfo userInfo;

    /// <summary>
    /// Set only when the matching input field ends editing, so productId stays null until then.
    /// </summary>
    private string productId, score;

    public MyGameManager manager;
    
    void Awake()
    {
        // Keeps this object, and the SDK callbacks that point at it, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);


        // Success stores the user and chains straight into AfterInitialized; failure only logs.
        BrirevioSDK.GetInstance().Init(new IInitListener((userInfo) =>
        {
            // InitSucceed
            this.userInfo = userInfo;
            initialized = true;
            AfterInitialized();
        }, (message) =>
        {
            // InitFailed
            Debug.Log("Apptti SDK initialized");
        }));

        // Each listener reads the field's current text when editing ends and stores it.
        productIdField.onEndEdit.AddListener((a) => { ProductIdEndEdit(productIdField.text); });
        scoreField.onEndEdit.AddListener((a) => { ScoreEndEdit(scoreField.text); });
    }

    void Start()
    {
        
    }
    private void AfterInitialized()
    {
        this.adsEnabled = BrirevioSDK.GetInstance().IsAdsEnabled();
        // The query is asynchronous, so HandleAds below runs as soon as the request is issued, not
        // after results arrive.
        BrirevioSDK.GetInstance().QueryInventory(userInfo.userId, new IQueryListener((purchaseInfos) =>
        {
            // QuerySucceed
            foreach (PurchaseInfo purchaseInfo in purchaseInfos)
            {
                // Delivery happens only in the consume success callback, so a purchase whose
                // consume fails credits nothing here.
                BrirevioSDK.GetInstance().ConsumePurchase(purchaseInfo, new IConsumeListener(() =>
                {
                    // ConsumeSucceed
                    if (purchaseInfo.productId.Equals("100golds"))
                    {
                    
                        // Only "100golds" credits gold, 100 per purchase; other product ids are
                        // only logged.
                        IncreaseGolds(100, "query");
                        Debug.Log("[AfterQuery] Consume success, deliver one gold to player!");
                    }
                    else
                    {
                        Debug.Log("[AfterQuery] Consume success, deliver " + purchaseInfo.productId + " to player!");
                    }
                }, (message) =>
                {
                    // ConsumeFailed
                    Debug.Log(message);
                }));
            }
        }, (message) =>
        {
            // QueryFailed
            Debug.Log(message);
        }));
        HandleAds();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape key was pressed.");
            // Same branch as ExitButton: the SDK exit runs only when the SDK asks for it;
            // otherwise the game only logs and keeps running.
            if (BrirevioSDK.GetInstance().ShouldUseSDKExit())
            {
                BrirevioSDK.GetInstance().Exit();
            }
            else
            {
                Debug.Log("Game exit");
                
            }
        }
    }

    public void BuyOneGold()
    {
        Debug.Log("BuyOneGold");
        // Pay, then consume with the product id and order id from the pay result; gold is added
        // only after the consume succeeds.
        BrirevioSDK.GetInstance().Pay("100golds", userInfo.userId, new IPayListener((payResult) =>
        {
            Debug.Log("onPaid");
            // PaySucceed
            BrirevioSDK.GetInstance().ConsumePurchase(payResult.productId, payResult.cpOrderId, new IConsumeListener(() =>
            {
                Debug.Log("onConsumed");
                // ConsumeSucceed
                IncreaseGolds(100, "paid");
                Debug.Log("Consume success, deliver one hundred gold to player!");
            }, (message) =>
            {
                // ConsumeFailed
                Debug.Log("Failed to consume => " + message);
            }));
        }, (message) =>
        {
            // PayFailed
            Debug.Log(message);
        }));
    }

    public void Buy()
    {
        Debug.Log("Buy");
        // Uses whatever productId the input field last held; success is only logged, no item is
        // credited.
        BrirevioSDK.GetInstance().Pay(productId, userInfo.userId, new IPayListener((payResult) =>
        {
            Debug.Log("onPaid");
            // PaySucceed
            BrirevioSDK.GetInstance().ConsumePurchase(payResult.productId, payResult.cpOrderId, new IConsumeListener(() =>
            {
                Debug.Log("onConsumed");
                // ConsumeSucceed
                Debug.Log("Consume success, deliver " + productId + " to player!");
            }, (message) =>
            {
                // ConsumeFailed
                Debug.Log("Failed to consume => " + message);
            }));
        }, (message) =>
        {
            // PayFailed
            Debug.Log(message);
        }));
    }

    public void InitializeButton()
    {
        Debug.Log("InitializeButton");
        // Unlike the init in Awake, success here does not call AfterInitialized, so no inventory
        // query or ads-flag refresh follows.
        BrirevioSDK.GetInstance().Init(new IInitListener((userInfo) =>
        {
            // InitSucceed
            this.userInfo = userInfo;
            initialized = true;
        }, (message) =>
        {
            // InitFailed
            Debug.Log(message);
        }));
    }

    public void ExitButton()
    {
        Debug.Log("ExitButton");
        if (BrirevioSDK.GetInstance().ShouldUseSDKExit())
        {
            BrirevioSDK.GetInstance().Exit();
        }
        else
        {
            Debug.Log("Game exit");
        }
    }

    public void HandleAds()
    {
        if (!adsEnabled)
        {
            Debug.Log("Ads is not enabled");
        }
    }
    public void BannerAd()
    {
        BrirevioSDK.GetInstance().BannerAd();
    }

    public void InterstitialAd()
    {
        BrirevioSDK.GetInstance().InterstitialAd();
    }

    public void VideoAd()
    {
        // Finished and failed both call AfterReward, so the game continues the same way whether or
        // not the video played.
        BrirevioSDK.GetInstance().RewardedVideoAd(new IAdsListener(() =>
        {// PlayAdsFinished
            manager.AfterReward();
            //user reward here
        }, () =>
        {// PlayAdsFailed
             manager.AfterReward();
        }));
    }

    public void Share()
    {
        BrirevioSDK.GetInstance().ShareToShow("1234567", new IShareUiListener(() =>
        {
            Debug.Log("Share onSucceed");
        }, message =>
        {
            Debug.Log("Share onFailed:" + message);
        }));
    }

    public void ShowMoreGame()
    {
        BrirevioSDK.GetInstance().MoreGame();
    }

    private void IncreaseGolds(int amount, String reason)
    {
        // Read-modify-write with a default of 0: a stored 250 becomes 350 after one 100-gold
        // credit.
        PlayerPrefs.SetInt("golds", PlayerPrefs.GetInt("golds", 0) + amount);
    }

    public void ProductIdEndEdit(string productId)
    {
        Debug.Log("productId update to " + productId);
        this.productId = productId;
    }

    public void ScoreEndEdit(string score)
    {
        Debug.Log("score update to " + score);
        this.score = score;
    }
}
