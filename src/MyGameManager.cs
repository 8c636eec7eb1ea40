/*
 * Holds score, health and level for a run and drives them from FixedUpdate, which refreshes the
 * HUD, ends the run at zero health, and switches on the exact score to change level by setting
 * spawnerScript's enemy set n, spawn interval and wave. Pause writes score, health, n, interval
 * and name to PlayerPrefs and stops spawning; Resume reads them back with 5 added to the score,
 * which moves play off the score that caused the pause. levelUp keeps a level change from
 * repeating while the score stays put, and AdStart lets one ad play per arming.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MyGameManager : MonoBehaviour
{
    public GameObject canvas1;
    public GameObject canvas2;
    public GameObject player;
    public int score;
    public int health = 100;
    public string playerName = "Pilot";

    public GameObject cam;
    public GameObject cam2;
    public Text scoreTxt;
    public Slider slider;
    public Text WarningText;
    public int level = 1;
    public int n;
    /// <summary>
    /// Set by the arming cases at 30, 70, 125, 150 and 155 and cleared when a level change runs, so
    /// each change happens once per arming.
    /// </summary>
    public bool levelUp = true;
    public GameObject spawner;
    public Text shieldTxt;
    public Text levelTxt;
    public GameObject finalExplosion;
    public Text instructionTxt;
    public GameObject StartBtn;
    public GameObject nameInput;
    public GameObject HighScorePanel;
    public GameObject HighScoreManager;

    public SpawnerRockScript spawnerScript;
    public AudioSource backGroundTheme;
    public AudioSource CockpitInterior;
    public GameObject shield;
    public AdsManager adManager;

    /// <summary>
    /// Cleared whenever an ad is requested in the level flow; re-armed at scores 70, 125, 150, 155,
    /// 352 and 355.
    /// </summary>
    public bool AdStart = true;
    public AudioSource backGroundMusic;

    public GameObject SecondCanvus;

    private void Start()
    {
        // Calls InitializeButton on the ad manager at startup, before any ad is requested.
        adManager.GetComponent<BrirevioSDKDemo>().InitializeButton();
    }

    /// <summary>
    /// Used by Resume to restart play: health comes from prefs (100 if none), the player replaces
    /// the intro view, the spawner is enabled, and enemy sets 6 and 7 get an immediate Spawn
    /// because their levels use 15 and 150 s intervals.
    /// </summary>
    public void StratGame()
    {
        shield.SetActive(true);
        health = PlayerPrefs.GetInt("health", 100);
        canvas2.SetActive(false);
        cam.SetActive(false);
        player.SetActive(true);
        CockpitInterior.Play();
        GetComponent<AudioSource>().Pause();
        shield.SetActive(true);
        com.brirevio.sdk.BrirevioSDK.GetInstance().BannerAd();

        HighScoreManager.SetActive(false);

        spawner.GetComponent<SpawnerRockScript>().enabled = true;
        if (spawnerScript.n == 7 || spawnerScript.n == 6)
        {
            spawnerScript.Spawn();
        }
    }

    /// <summary>
    /// ResetHSs runs first so no older run stays saved; unlike StratGame this also shows cam2 and
    /// the spawner object, and health returns to 100 only on the set 6 or 7 path.
    /// </summary>
    public void StratFreshGame()
    {
        ResetHSs();
        if (nameInput != null)
        {
            if (nameInput.GetComponent<Text>().text != "")
            {
                // playerName is what Pause saves and the leaderboard reads.
                playerName = nameInput.GetComponent<Text>().text;
            }
        }

        canvas2.SetActive(false);
        cam.SetActive(false);
        player.SetActive(true);
        cam2.SetActive(true);
        spawner.SetActive(true);
        CockpitInterior.Play();
        GetComponent<AudioSource>().Pause();
        shield.SetActive(true);
        com.brirevio.sdk.BrirevioSDK.GetInstance().BannerAd();

        spawner.GetComponent<SpawnerRockScript>().enabled = true;

        HighScoreManager.SetActive(false);

        if (spawnerScript.n == 7 || spawnerScript.n == 6)
        {
            spawnerScript.Spawn();
            health = 100;
        }
    }

    private void OnApplicationQuit()
    {
        adManager.GetComponent<BrirevioSDKDemo>().ExitButton();
    }

    void FixedUpdate()
    {
        // Labels and slider are rewritten every physics step, so other code may change score or
        // health directly.
        scoreTxt.text = "得分： " + score;
        shieldTxt.text = "防护罩： :" + health + " %";
        slider.value = health;
        // Game over: Pause saves the state, including the non-positive health that Resume later
        // replaces with 100, then cam and the leaderboard views are shown; this repeats each step
        // while health stays at or below 0.
        if (health <= 0)
        {
            Pause();
            cam.SetActive(true);
            player.SetActive(false);
            if (finalExplosion != null)
            {
                finalExplosion.SetActive(true);
            }
            spawner.GetComponent<SpawnerRockScript>().enabled = false;

            instructionTxt.text = "最熟练的飞行员: ";
            StartBtn.SetActive(false);
            HighScorePanel.SetActive(true);
            HighScoreManager.SetActive(true);

            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                Destroy(g);
            }
        }
        // Level 6: enemy set 7 gets one spawn on a 150 s interval and 10 bonus points. With an ad
        // armed, Pause saves for example 351 + 10 = 361, and Resume restores 366 with n 7, so
        // Spawn runs again.
        if (score > 350 && spawnerScript.n == 6)
        {
            level = 6;
            spawnerScript.n = 7;
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
            {
                Destroy(g);
            }
            player.transform.position = Vector3.zero;
            player.GetComponent<TestPlayerMove>().TypeMsg("关卡6_歼星舰!");
            spawnerScript.timeBtwnSpawns = 150;
            spawnerScript.Spawn();
            score += 10;
            
            levelUp = false;

            // 视频广告开始
            if (AdStart)
            {
                Pause();
                spawnerScript.waveNumber = 1;
                com.brirevio.sdk.BrirevioSDK.GetInstance().InterstitialAd();
                AdStart = false;
                // The interstitial gives no callback, so play resumes here.
                Resume();
            }
        }

        // 广告1
        if (score == 352 || score == 355)
        {
            AdStart = true;
        }

        // Cases match exact scores and run on every step the score rests on them, so one-time work
        // is guarded by levelUp or AdStart; a score that jumps past a case never triggers it.
        switch (score)
        {
            case 0:
                level = 1;
                // Random.Range with int bounds excludes the top, so n is 0, 1 or 2.
                spawnerScript.n = Random.Range(0, 3);
                spawnerScript.timeBtwnSpawns = 0.5f;
                break;
            case 1:
                level = 1;
                spawnerScript.n = Random.Range(0, 3);
                break;
            case 2:
                spawnerScript.n = Random.Range(0, 3);
                break;
            case 3:
                spawnerScript.n = Random.Range(0, 3);
                break;
            case 4:
                spawnerScript.n = Random.Range(0, 3);
                break;
            case 5:
                // Unguarded, so the rock sweep, settings and message repeat on every step the
                // score stays 5.
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("Rock"))
                {
                    Destroy(g);
                }
                level = 2;
                spawnerScript.n = 3;
                spawnerScript.timeBtwnSpawns = 4f;
                player.GetComponent<TestPlayerMove>().TypeMsg("关卡2_战机侵入!");
                break;
            case 6:
                // Landing on 6, 7 or 8 drops the score back to 5, so from 5 only a gain of 4 or
                // more, such as a 5-point kill reaching 10, gets past.
                score = 5;
                break;
            case 7:
                score = 5;
                break;
            case 8:
                score = 5;

                break;
            case 30:
                spawnerScript.waveNumber = 2;
                levelUp = true;
                break;
            case 50:
                // Level 3 runs once per arming: Pause saves 50 and clears enemies, and with an ad
                // armed play stays paused until Resume runs, for example through AfterReward,
                // restoring 55 so this case is left.
                if (levelUp)
                {
                    player.GetComponent<TestPlayerMove>().TypeMsg("关卡3_现代战斗机侵入!");
                    level = 3;
                    spawnerScript.n = 4;
                    spawnerScript.timeBtwnSpawns = 5f;
                    spawnerScript.Spawn();

                    levelUp = false;
                    Pause();
                    
                    // 视频广告开始
                    if (AdStart)
                    {
                        spawnerScript.waveNumber = 1;
                        AdStart = false;
                        Pause();
                        adManager.GetComponent<BrirevioSDKDemo>().VideoAd();
                    }
                    else
                    {
                        // No ad follows to resume play.
                        Resume();
                    }
                    levelUp = false;
                }
                // This sweep sits outside the levelUp guard, so it repeats each step the score
                // stays at 50.
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
                {
                    Destroy(g);
                }

                break;
            case 70:
                spawnerScript.timeBtwnSpawns = 2.5f;
                levelUp = true;
                // 广告开始
                AdStart = true;
                spawnerScript.waveNumber = 1;
                break;
            case 120:
                // Level 4 with enemy set 5 runs once per arming; a later Resume restores 125,
                // which re-arms both flags.
                if (levelUp)
                {
                    spawner.GetComponent<SpawnerRockScript>().Spawn();
                    levelUp = false;
                    level = 4;
                    spawnerScript.n = 5;
                    spawnerScript.waveNumber = 1;
                    spawnerScript.timeBtwnSpawns = 6f;
                    foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
                    {
                        Destroy(g);
                    }

                    player.GetComponent<TestPlayerMove>().TypeMsg("关卡4_现代战斗机侵入!");

                    Pause();
                    // 视频广告开始
                    if (AdStart)
                    {
                        spawnerScript.waveNumber = 1;
                        AdStart = false;
                        Pause();
                        adManager.GetComponent<BrirevioSDKDemo>().VideoAd();
                    }
                    else
                    {
                        Resume();
                    }
                }
                break;
            case 125:
                levelUp = true;
                // 广告开始
                AdStart = true;
                break;
            case 150:
                levelUp = true;
                spawnerScript.waveNumber = 1;
                spawnerScript.timeBtwnSpawns = 3f;
                AdStart = true;
                break;
            case 155:
                levelUp = true;
                spawnerScript.waveNumber = 1;
                spawnerScript.timeBtwnSpawns = 3f;
                AdStart = true;
                break;
            case 200:
                if (levelUp)
                {
                    // Level 5: enemy set 6 on a 15 s interval gets one Spawn call; no pause or ad
                    // happens here.
                    level = 5;
                    spawnerScript.waveNumber = 1;
                    spawnerScript.n = 6;
                    spawnerScript.timeBtwnSpawns = 15f;
                    spawnerScript.Spawn();
                    player.GetComponent<TestPlayerMove>().TypeMsg("关卡5_敌人中心!");
                    levelUp = false;
                }
                break;
            case 205:
                // Same settings as 200 without the Spawn call; levelUp stays set, so they and the
                // message repeat on each step at 205.
                if (levelUp)
                {
                    level = 5;
                    spawnerScript.waveNumber = 1;
                    spawnerScript.n = 6;
                    spawnerScript.timeBtwnSpawns = 15f;
                    player.GetComponent<TestPlayerMove>().TypeMsg("关卡5_敌人中心!");
                }
                break;

            // When the ad already ran and play is still paused, Resume reloads the saved score plus 5
            // (e.g. saved 250 gives 255), so the score leaves this case on the next step.
            case 250:
                if (AdStart)
                {
                    spawnerScript.waveNumber = 1;
                    AdStart = false;
                    Pause();
              
                  adManager.GetComponent<BrirevioSDKDemo>().VideoAd();
                }
                else if (!spawnerScript.enabled)
                {
                    Resume();
                }



                // levelUp here is whatever earlier cases left: still set after 205, cleared after
                // 200, so this extra Spawn runs at most once.
                if (levelUp)
                {
                    spawner.GetComponent<SpawnerRockScript>().Spawn();
                    levelUp = false;
                }
                break;
            case 255:
                // 视频广告
                if (AdStart)
                {
                    // Mirrors 250, so an ad not yet played at 250 can still play after Resume
                    // lands on 255; once AdStart is cleared, a paused state at 255 resumes to 260.
                    spawnerScript.waveNumber = 1;
                    AdStart = false;
                    Pause();
                  adManager.GetComponent<BrirevioSDKDemo>().VideoAd();
                }
                else if (!spawnerScript.enabled)
                {
                    Resume();
                }

                if (levelUp)
                {
                    spawner.GetComponent<SpawnerRockScript>().Spawn();
                    levelUp = false;
                }

                break;
        }
        if (spawnerScript.n == 6 && score > 350)
        {
            spawnerScript.n = 7;
            player.transform.position = Vector3.zero;
            spawnerScript.timeBtwnSpawns = 150;
            spawnerScript.Spawn();
        }

    }

    public void ShowRewarded()
    {
        adManager.GetComponent<BrirevioSDKDemo>().VideoAd();
    }

    public void TakeDamage(int damage)
    {
        // There is no lower bound: health may go negative, and FixedUpdate treats anything at or
        // below 0 as game over.
        health = health - damage;
    }

    // Shake Camera
    public void Shake()
    {
        StartCoroutine(WaitForAnimation());
    }

    IEnumerator WaitForAnimation()
    {
        // Play the Shake animation
        cam2.GetComponent<Animator>().SetBool("shake", true);
        // wait for the end of the Shake animation
        yield return new WaitForSeconds(0.2f);
        // return to the Idle animation
        cam2.GetComponent<Animator>().SetBool("shake", false);
    }

    // Pause and Save States
    public void Pause()
    {
        // These five keys are the state Resume reads back and ResetHSs rewrites; the enemy and
        // laser sweep plus the disabled spawner leave nothing active while paused.
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt("health", health);
        PlayerPrefs.SetInt("n", spawnerScript.n);
        PlayerPrefs.SetFloat("t", spawnerScript.timeBtwnSpawns);
        PlayerPrefs.SetString("name", playerName);
        backGroundMusic.Pause();
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("enemyLaser"))
        {
            Destroy(g);
        }
        spawner.GetComponent<SpawnerRockScript>().enabled = false;
    }
    // Skip before the game start
    public void SkipIntroduction()
    {
        canvas2.SetActive(false);
        cam.SetActive(false);
        player.SetActive(true);
        cam2.SetActive(true);
    }
    // Reactour and after reward
    public void Resume()
    {
        // StratGame runs first, so the health it loads from prefs is then replaced with 100.
        StratGame();
        spawner.SetActive(true);
        spawner.GetComponent<SpawnerRockScript>().enabled = true;

        // Adding 5 moves the score off the case that paused play: a saved 50 returns as 55, and
        // with nothing saved play starts at 5.
        score = PlayerPrefs.GetInt("score", 0) + 5;
        health = 100;
        spawnerScript.n = PlayerPrefs.GetInt("n", 0);
        playerName = PlayerPrefs.GetString("name", "飞行员");
        spawnerScript.timeBtwnSpawns = PlayerPrefs.GetFloat("t", 0.5f);
        backGroundMusic.Play();
        //重启activate
        if (spawnerScript.n >= 5)
        {
            // Enemy sets 5 and up get an immediate Spawn, as their intervals run from 6 to 150 s.
            spawnerScript.Spawn();
        }
    }

    public void AfterReward()
    {
        // Returns from the game-over screen: hides the leaderboard views, clears enemies and
        // lasers, then Resume reloads the state Pause saved when health ran out.
        health = 100;
        player.SetActive(true);
        cam.SetActive(false);
        SecondCanvus.SetActive(false);
        HighScoreManager.SetActive(false);
        HighScorePanel.SetActive(false);
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(g);
        }
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("enemyLaser"))
        {
            Destroy(g);
        }
        Resume();
    }

    public void FillHealth()
    {
        health = 100;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public int ShowPrefsScore()
    {
        // These readers use their own defaults (score 0, health 100, n 10, name "player"), which
        // differ from Resume's for n and name when nothing is saved.
        return PlayerPrefs.GetInt("score", 0);
    }

    public int ShowPrefsHealth()
    {
        return PlayerPrefs.GetInt("health", 100);
    }

    public int ShowPrefsN()
    {
        return PlayerPrefs.GetInt("n", 10);
    }

    public string ShowPrefsName()
    {
        return PlayerPrefs.GetString("name", "player");
    }

    //Reset High Scores
    public void ResetHSs()
    {
        // Resets only the saved run state in PlayerPrefs to starting values; the online
        // leaderboard is not contacted.
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("health", 100);
        PlayerPrefs.SetInt("n", 0);
        PlayerPrefs.SetFloat("t", 0.5f);
        PlayerPrefs.SetString("name", "飞行员");
    }
}
