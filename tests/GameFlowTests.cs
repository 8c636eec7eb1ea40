/*
 * Plays the example scene through input commands (wait, type, click, drag, hold) and checks the
 * manager, spawner and saved prefs at each stage. The stages run from intro and name entry,
 * through play, scoring and level changes, to game over, ad resume, pause and resume across a
 * scene reload, exit and share. Most tests click skip to reach play at once, while the name-entry
 * tests first wait out 23 seconds of intro.
 */
using System.IO;
using System.Linq;
using Java;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game as a player runs it through the example scene.</summary>
public class GameFlowTests : GameTest
{
    [Fact]
    public void IntroScrollsFor20SecondsThenShowsTheGrowingNameScreen()
    {
        // At 10 s the intro is about 1100 up. At 21 s its z is read, and it must not change over
        // the next 0.9 s. The name screen appears only between 21.9 s and 22.1 s, when the intro
        // text is cleared.
        Run(10);
        Assert.InRange(scene.intro.transform.position.y, 1099f, 1101f);
        Run(11);
        float stopped = scene.intro.transform.position.z;
        Run(0.9f);
        Assert.Equal(stopped, scene.intro.transform.position.z);
        Assert.False(scene.nameScreen.gameObject.activeInHierarchy);
        Run(0.2f);
        Assert.Equal("", scene.intro.txt.text);
        Assert.True(scene.nameScreen.gameObject.activeInHierarchy);
        Run(1.5f);
        // 1.5 s after appearing, the name screen image has grown to a scale between 1 and 1.03.
        Assert.InRange(scene.nameScreen.image.localScale.x, 1f, 1.03f);
    }

    [Fact]
    public void NameEntryShowsTheNameAndTheStartButtonOnce()
    {
        Do("wait 23", "type Han", "click name");
        Assert.Equal("Han", manager.playerName);
        Assert.Equal("Han 滑动移动和拍摄的按钮！", scene.nameScreen.instructionTxt.text);
        Assert.Equal("开始Han", scene.nameScreen.startBtnTxt.text);
        Assert.True(scene.nameScreen.startBtn.activeSelf);
        // The name field is destroyed once the name is taken, so it is entered only once.
        Assert.True(scene.nameField == null);
    }

    [Fact]
    public void AnEmptyNameKeepsThePilotsName()
    {
        // Typing nothing keeps the default name Pilot, and the start button then shows no name.
        Do("wait 23", "type ", "click name");
        Assert.Equal("Pilot", manager.playerName);
        Assert.Equal("开始", scene.nameScreen.startBtnTxt.text);
    }

    [Fact]
    public void AFreshGameWipesTheSavedRunAndStartsPlay()
    {
        // A saved score of 120 must be wiped to 0 by starting fresh from the name screen; the
        // start also shows a banner through the Android log.
        PlayerPrefs.SetInt("score", 120);
        Do("wait 23", "type Han", "click name", "click start");
        Assert.Equal(0, manager.ShowPrefsScore());
        Assert.True(scene.player.activeSelf && scene.gameCamera.activeInHierarchy && !scene.introCamera.activeSelf);
        Assert.True(scene.spawnerObject.activeSelf && scene.spawner.enabled);
        Assert.True(manager.CockpitInterior.isPlaying);
        Assert.Contains("bannerAd shown", AndroidLog.calls);
    }

    [Fact]
    public void StratGameTakesTheSavedShieldAndSkipStartsWithoutTheIntro()
    {
        Do("click skip");
        Assert.True(scene.player.activeSelf && scene.gameCamera.activeInHierarchy && !scene.introCamera.activeSelf && !manager.canvas2.activeSelf);

        // StratGame reads the saved health, here 40, instead of filling the shield to 100.
        PlayerPrefs.SetInt("health", 40);
        manager.StratGame();
        Assert.Equal(40, manager.health);
        Assert.True(scene.spawner.enabled && manager.shield.activeSelf);
    }

    [Fact]
    public void DragMovesAndTiltsTheShipWithinTheClamp()
    {
        // A drag of 108 moves the ship to x ≈ 16.2 with a 10° roll. The larger drag of 300 by −400
        // must stop at the clamp corner (20, −5, 0).
        Do("click skip", "drag 108 0");
        Assert.InRange(scene.player.transform.position.x, 16.19f, 16.21f);
        Assert.InRange(scene.player.transform.eulerAngles.z, 9.99f, 10.01f);
        Do("drag 300 -400");
        Assert.Equal(new Vector3(20, -5, 0), scene.player.transform.position);
    }

    [Fact]
    public void TheLevelBannerIsTypedThenClearedAndTheSpawnerSwitchedOn()
    {
        Do("click skip");
        // The level banner is typed letter by letter: part of it by 0.38 s and all of it by 0.88
        // s. Frames are then counted until the spawner object turns on; at fixedDeltaTime each,
        // that must be about 2 s, with the text cleared by then.
        Run(0.38f);
        Assert.Equal("关卡1_星", scene.playerMove.WarningText.text);
        Run(0.5f);
        Assert.Equal("关卡1_星体带前方 ", scene.playerMove.WarningText.text);
        int frames = 0;
        for (; !scene.spawnerObject.activeSelf; frames++) Frame();
        Assert.Equal("", scene.playerMove.WarningText.text);
        Assert.InRange(frames * Time.fixedDeltaTime, 1.9f, 2.1f);
    }

    [Fact]
    public void HoldingSpaceFiresOneForwardBoltEachInterval()
    {
        // Holding space for 1 s must give exactly 3 bolts, all ahead of z 2. One click on fire
        // then adds a fourth.
        Do("click skip", "hold space 1");
        var bolts = GameObject.FindGameObjectsWithTag("laserbolt");
        Assert.Equal(3, bolts.Length);
        Assert.All(bolts, b => Assert.True(b.transform.position.z > 2));
        Do("click fire");
        Assert.Equal(4, Count("laserbolt"));
    }

    [Fact]
    public void TheTurretFiresAtMostOnceASecondWhileItsRayMeetsSomething()
    {
        Do("click skip");
        Place<MuzzelFire>(new Vector3(0, 0, 20), m => m.beam = scene.prefabs["LaserBolt"]);
        // In 2.5 s the turret fires 2 bolts, at most one a second, and logs "Did  HitPlayer" with
        // the two spaces as written.
        Run(2.5f);
        Assert.Equal(2, Count("laserbolt"));
        Assert.Contains("Did  HitPlayer", Log);
    }

    [Fact]
    public void RocksScoreWhenShotAndHurtThePlayerOnContact()
    {
        Do("click skip");
        var rock = Spawn("Rock1", new Vector3(0, 5, 10));
        Spawn("LaserBolt", new Vector3(0, 5, 10));
        Frame();
        // A shot rock scores 1, is destroyed and leaves a Blast clone. A Rock2 touching the player
        // costs 1 shield, shakes the camera, plays the hit sound and vibrates; the shake flag is
        // cleared again within 0.25 s.
        Assert.Equal(1, manager.score);
        Assert.True(rock == null);
        Assert.Contains(Engine.Components<ParticleSystem>(), p => p.name == "Blast(Clone)");

        Spawn("Rock2", new Vector3(0, 0, 1.5f));
        Frame();
        Assert.Equal(99, manager.health);
        Assert.True(scene.gameCamera.GetComponent<Animator>().GetBool("shake"));
        Assert.True(scene.player.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("[device] vibrate", Log);
        Run(0.25f);
        Assert.False(scene.gameCamera.GetComponent<Animator>().GetBool("shake"));
    }

    [Fact]
    public void TheSpawnerSendsRocksAfterItsHoldBack()
    {
        Do("wait 23", "type Han", "click name", "click start");
        // The spawner holds back for the first 10 s of play, and by 11.2 s at least one rock
        // exists, every rock below z 75.
        Run(10);
        Assert.Equal(0, Count("Rock"));
        Run(1.2f);
        Assert.True(Count("Rock") >= 1);
        Assert.All(GameObject.FindGameObjectsWithTag("Rock"), r => Assert.True(r.transform.position.z < 75));
    }

    [Fact]
    public void ExactScoresSwitchLevelsAndTheirAdsRunThroughTheSdk()
    {
        Do("click skip");
        // Level changes fire on exact scores. At 5 the manager is on level 2 with 3 spawns every 4
        // s; setting 7 is then expected to read back as 5.
        manager.score = 5;
        Frame();
        Assert.Equal((2, 3, 4f), (manager.level, scene.spawner.n, scene.spawner.timeBtwnSpawns));
        manager.score = 7;
        Frame();
        Assert.Equal(5, manager.score);

        manager.score = 30;
        Frame();
        // Score 50 plays the rewarded video and adds 5 to give 55, with level 3 and 4 spawns.
        manager.score = 50;
        Run(0.1f);
        Assert.Contains("rewardedVideoAd played", AndroidLog.calls);
        Assert.Equal((3, 4, 55), (manager.level, scene.spawner.n, manager.score));

        manager.score = 70;
        Frame();
        scene.spawner.n = 6;
        // With n set to 6, score 351 must end on level 6 with n 7 and score 366. It also shows an
        // interstitial and leaves the spawner on.
        manager.score = 351;
        Frame();
        Assert.Equal((6, 7, 366), (manager.level, scene.spawner.n, manager.score));
        Assert.Contains("interstitialAd shown", AndroidLog.calls);
        Assert.True(scene.spawner.enabled);

        manager.score = 150;
        Frame();
        manager.score = 250;
        Run(0.1f);
        // At 250 the score becomes 255. Setting 250 again afterwards is expected to stay 250, so
        // that step fires only once.
        manager.TakeDamage(30);
        Frame();
        Assert.Equal((255, 70), (manager.score, manager.health));
        manager.score = 250;
        Frame();
        Assert.Equal(250, manager.score);
    }

    [Fact]
    public void NoShieldEndsTheGameOnTheHighScoreScreen()
    {
        Do("click skip");
        var fighter = Spawn("Fighter", new Vector3(0, 0, 60));
        manager.score = 20;
        // Health 0 ends the run in one frame. It saves score 20, removes the fighter in flight,
        // swaps to the intro camera with the final explosion and opens the high score panel with
        // the spawner off.
        manager.health = 0;
        Frame();
        Assert.Equal(20, PlayerPrefs.GetInt("score"));
        Assert.True(scene.introCamera.activeSelf && !scene.player.activeSelf && manager.finalExplosion.activeSelf);
        Assert.True(fighter == null);
        Assert.Equal("最熟练的飞行员: ", manager.instructionTxt.text);
        Assert.True(manager.HighScorePanel.activeSelf && manager.HighScoreManager.activeSelf);
        Assert.False(scene.spawner.enabled);
    }

    [Fact]
    public void WatchingTheAdResumesFromTheSavedScorePlusFive()
    {
        Do("click skip");
        manager.score = 20;
        manager.health = 0;
        Frame();
        // Clicking the rewarded ad after game over resumes from the saved 20 plus 5, with a full
        // shield and all high score panels closed.
        Do("click rewarded", "wait 0.1");
        Assert.False(manager.HighScorePanel.activeSelf || manager.HighScoreManager.activeSelf || manager.SecondCanvus.activeSelf);
        Assert.Equal((100, 25), (manager.health, manager.score));
        Assert.True(scene.player.activeSelf && scene.spawner.enabled);
    }

    [Fact]
    public void PauseSavesTheRunResumeReadsItBackAndItSurvivesARestart()
    {
        // A fresh load reads n as 10 from the prefs. Pause saves score 42, health 100 − 30 = 70, n
        // 4 and the name.
        Assert.Equal(10, manager.ShowPrefsN());
        manager.score = 42;
        manager.TakeDamage(30);
        scene.spawner.n = 4;
        manager.playerName = "Han";
        manager.Pause();
        Assert.Equal((42, 70, 4, "Han"), (manager.ShowPrefsScore(), manager.ShowPrefsHealth(), manager.ShowPrefsN(), manager.ShowPrefsName()));

        // After Scene.Load the saved score is still 42. Resume gives 42 + 5 = 47 and a full 100
        // shield rather than the saved 70, while n and the name come back as saved.
        scene = Scene.Load();
        Assert.Equal(42, manager.ShowPrefsScore());
        manager.Resume();
        Assert.Equal((47, 100, 4, "Han"), (manager.score, manager.health, scene.spawner.n, manager.playerName));
        manager.TakeDamage(150);
        // Health is not clamped: 100 − 150 leaves −50, and only FillHealth brings it back to 100.
        Assert.Equal(-50, manager.health);
        manager.FillHealth();
        Assert.Equal(100, manager.health);

        manager.ResetHSs();
        Assert.Equal((0, 100, 0, "飞行员"), (manager.ShowPrefsScore(), manager.ShowPrefsHealth(), manager.ShowPrefsN(), manager.ShowPrefsName()));
    }

    [Fact]
    public void ExitQuitsAndAsksTheSdksExit()
    {
        Do("click exit");
        Assert.True(Engine.quit);
        Assert.Contains("ExitButton", Log);
        Assert.Contains("exit: the SDK's exit dialog", AndroidLog.calls);
    }

    [Fact]
    public void ShareWritesAPngOfTheScreenAndSharesItWithTheScore()
    {
        manager.score = 12;
        Do("click share");
        string file = Path.Combine(Application.temporaryCachePath, "shared img.png");
        byte[] png = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        // Reads the image's width and height from the low two bytes of their big-endian fields in
        // the PNG header. This holds only for screen sizes under 65536.
        Assert.Equal((Screen.width, Screen.height), ((png[18] << 8) | png[19], (png[22] << 8) | png[23]));
        Assert.Contains("text: 嗨！我得分：在银河战役中；你能做得更好吗 12 在银河战役中", Log);
        Assert.Contains("Share result: Shared, selected app: stand-in share sheet", Log);
    }
}
