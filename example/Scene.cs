// The example host's scene: what the game's Unity scene file would hold (objects, tags, prefabs and
// the wiring of the scripts' fields), built in code on the stand-in engine. The prefabs' art is
// left out: blasts and explosions are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every public field points at an object or script that Build creates, and stays null until Build
/// runs inside the callback that Load hands to Engine.LoadScene; outside code reaches the scene
/// through these fields, the buttons table and Screen.
/// </summary>
public class Scene
{
    public MyGameManager manager;
    public GameObject player, gameCamera, introCamera, spawnerObject;
    public TestPlayerMove playerMove;
    public MuzzleShoot muzzle;
    public SpawnerRockScript spawner;
    public CanvasMove intro;
    public SecondCanvasScript nameScreen;
    public InputField nameField, productIdField, scoreField;
    public AdsManager ads;
    public BrirevioSDKDemo sdkDemo;
    public ShareBtn share;
    public HighScore highScore;
    /// <summary>
    /// Keyed by the name given to Prefab, such as "Rock1" or "EnemyLaser"; a second Prefab call
    /// with the same name would replace the entry.
    /// </summary>
    public readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    /// <summary>The scene's buttons: the object that must be on screen, and the handler its click calls.</summary>
    public readonly Dictionary<string, (GameObject button, Action handler)> buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>
    /// Build points this at the name field, and nothing else in this class changes it.
    /// </summary>
    public InputField focused;

    /// <summary>Builds the scene, then wakes it as Unity does a loaded scene; extra adds to it before that.</summary>
    public static Scene Load(Action<Scene> extra = null)
    {
        var scene = new Scene();
        // extra runs after Build inside the same callback, so it sees every field Build set and
        // can replace any of them; a null extra is skipped. The returned object's fields are
        // filled only once that callback has run.
        Engine.LoadScene(() => { scene.Build(); extra?.Invoke(scene); });
        return scene;
    }

    /// <summary>
    /// The tag defaults to "Untagged", Unity's own default. Objects made with active false, such as
    /// Player, Spawner and the mothership guns, start switched off.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        // worldPositionStays is false, so the child keeps its local position rather than its world
        // one, and the localPosition values Build sets afterwards are offsets from the parent.
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static InputField Field(string name, Transform parent) => Make(name, parent).AddComponent<InputField>();

    /// <summary>
    /// Nothing on the returned object calls handler: the pair is only stored in buttons under key,
    /// and a repeated key replaces the earlier pair. Passing active false, as for the start button,
    /// makes the button start off screen.
    /// </summary>
    GameObject Button(string key, string name, Transform parent, Action handler, bool active = true)
    {
        var button = Make(name, parent, active);
        buttons[key] = (button, handler);
        return button;
    }

    /// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Engine.Prefab supplies the object, and a sphere collider is added only for a positive
    /// radius, so Blast and Explosion get none. The object is stored in prefabs under name and
    /// returned, since the value of the assignment is g.
    /// </summary>
    GameObject Prefab(string name, string tag = "Untagged", float radius = 0, bool trigger = false)
    {
        var g = Engine.Prefab(name);
        g.tag = tag;
        if (radius > 0)
        {
            var c = g.AddComponent<SphereCollider>();
            c.radius = radius;
            c.isTrigger = trigger;
        }
        return prefabs[name] = g;
    }

    /// <summary>
    /// Order matters only where a value is read at once: prefabs come first because the enemies
    /// store blast, explosion and the bolt prefabs. Button handlers are lambdas that read fields
    /// such as manager and share only when clicked, so they may name fields that are assigned
    /// further down.
    /// </summary>
    void Build()
    {
        // Prefabs
        var blast = Prefab("Blast");
        blast.AddComponent<ParticleSystem>();
        var explosion = Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();

        var bolt = Prefab("LaserBolt", "laserbolt", 0.5f);
        bolt.AddComponent<CFX_Demo_Translate>().speed = 40;

        var enemyBolt = Prefab("EnemyLaser", "enemyLaser", 0.4f);
        var enemyBoltMove = enemyBolt.AddComponent<MoveScript>();
        enemyBoltMove.fwdSpeed = -25;
        enemyBoltMove.blast = blast;

        var sphereBolt = Prefab("SphereBolt", "enemyLaser", 0.5f);
        sphereBolt.AddComponent<RotateSphereBlt>().F_speed = -0.5f;

        // Despite the name, the eight slots hold three rocks in slots 0 to 2, then Fighter,
        // ReturningFighter, Destroyer and the two motherships. The same array becomes the
        // spawner's RockS.
        var rocks = new GameObject[8];
        for (int i = 0; i < 3; i++)
        {
            rocks[i] = Prefab("Rock" + (i + 1), "Rock", 1);
            rocks[i].AddComponent<Rigidbody>();
            // Sets the private field tumble, which must be declared on RandomRotator itself,
            // because GetField with these flags does not see private fields of base classes. A
            // missing name leaves GetField null and the call throws.
            Serialized(rocks[i].AddComponent<RandomRotator>(), "tumble", 5f);
            var move = rocks[i].AddComponent<MoveScript>();
            // Each rock is faster than the last: i = 0, 1 and 2 give -12, -15 and -18 for Rock1,
            // Rock2 and Rock3.
            move.fwdSpeed = -12 - 3 * i;
            move.blast = blast;
        }

        rocks[3] = Prefab("Fighter", "Enemy", 1);
        var fighter = rocks[3].AddComponent<FighterStraight>();
        fighter.laserbeamEnemy = enemyBolt;
        fighter.explosion = explosion;

        rocks[4] = Prefab("ReturningFighter", "Enemy", 1);
        var returning = rocks[4].AddComponent<ReturningT_Fighter>();
        returning.laserbeamEnemy = enemyBolt;
        returning.explosion = explosion;

        // Destroyer and both motherships get trigger colliders, with radius 2 and 5; the rocks,
        // fighters and bolts keep solid ones.
        rocks[5] = Prefab("Destroyer", "Enemy", 2, true);
        var destroyer = rocks[5].AddComponent<DestructEnemy>();
        destroyer.laserbeamEnemy = enemyBolt;
        destroyer.muzzle1 = Make("Muzzle1", rocks[5].transform).transform;
        destroyer.muzzle1.localPosition = new Vector3(-1, 0, 1);
        destroyer.muzzle2 = Make("Muzzle2", rocks[5].transform).transform;
        destroyer.muzzle2.localPosition = new Vector3(1, 0, 1);
        destroyer.exp1 = Make("HitSparks", rocks[5].transform);
        destroyer.exp1.AddComponent<ParticleSystem>();
        // The two engine blasts start inactive, while the engines themselves and the hit sparks
        // start active.
        destroyer.expLEng = Make("LeftEngineBlast", rocks[5].transform, false);
        destroyer.expREng = Make("RightEngineBlast", rocks[5].transform, false);
        destroyer.lEng = Make("LeftEngine", rocks[5].transform);
        destroyer.rEng = Make("RightEngine", rocks[5].transform);
        destroyer.ExpFinal = explosion;

        rocks[6] = Prefab("Mothership", "Enemy", 5, true);
        var mothership = rocks[6].AddComponent<MotherShipMove>();
        mothership.explosion = explosion;
        mothership.guns = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            mothership.guns[i] = Make("Gun" + (i + 1), rocks[6].transform, false);
            // x = 4i - 2 puts Gun1 at x -2 and Gun2 at x 2, both one unit down and three back from
            // the mothership.
            mothership.guns[i].transform.localPosition = new Vector3(4 * i - 2, -1, -3);
            var gun = mothership.guns[i].AddComponent<MStrageting>();
            gun.Laser = sphereBolt;
            gun.t = 1.5f * i; // the second gun fires half a cycle later, so the two guns' bolts never meet
        }

        rocks[7] = Prefab("Mothership2", "Enemy", 5, true);
        rocks[7].AddComponent<MotherShip_Move>().explosion = explosion;

        // Cameras, sounds and effects
        introCamera = Make("IntroCamera");
        // The intro camera has no parent and sits ten units back on z.
        introCamera.transform.position = new Vector3(0, 0, -10);
        introCamera.AddComponent<Camera>();
        var theme = Make("Theme").AddComponent<AudioSource>();
        var music = Make("Music").AddComponent<AudioSource>();
        var cockpit = Make("CockpitInterior").AddComponent<AudioSource>();
        var finalExplosion = Make("FinalExplosion", null, false);
        finalExplosion.AddComponent<ParticleSystem>();

        // HUD
        var hud = Make("HUD").transform;
        var scoreText = Label("ScoreText", hud);
        var shieldText = Label("ShieldText", hud);
        var levelText = Label("LevelText", hud);
        var warningText = Label("WarningText", hud);
        var slider = Make("ShieldSlider", hud).AddComponent<Slider>();

        // Player, its muzzle, light, shield and the game camera
        player = Make("Player", null, false, "Player");
        player.AddComponent<SphereCollider>().radius = 1;
        var playerSound = player.AddComponent<AudioSource>();
        playerMove = player.AddComponent<TestPlayerMove>();
        var pointLight = Make("PointLight", player.transform);
        pointLight.AddComponent<Light>();
        // The light itself is on, but its FlashingLight script starts disabled.
        pointLight.AddComponent<FlashingLight>().enabled = false;
        muzzle = Make("Muzzle", player.transform).AddComponent<MuzzleShoot>();
        muzzle.transform.localPosition = new Vector3(0, 0, 1.5f);
        muzzle.laserBeam = bolt;
        muzzle.timeBetweenShots = 0.25f;
        var shield = Make("Shield", player.transform, false);
        // As a child of the player, the game camera moves with it, 1 unit up and 3 back. It starts
        // inactive and carries the "MainCamera" tag.
        gameCamera = Make("GameCamera", player.transform, false, "MainCamera");
        gameCamera.transform.localPosition = new Vector3(0, 1, -3);
        gameCamera.AddComponent<Camera>();
        gameCamera.AddComponent<Animator>();

        // The spawner, switched on when the game starts
        spawnerObject = Make("Spawner", null, false, "soawner");
        spawnerObject.transform.position = new Vector3(0, 0, 75);
        spawner = spawnerObject.AddComponent<SpawnerRockScript>();
        // RockS gets the rocks array itself, not a copy.
        spawner.RockS = rocks;
        spawner.Msg = "关卡1_星体带前方 ";

        playerMove.r2D2Sound = playerSound;
        playerMove.slider = slider;
        playerMove.WarningText = warningText;
        playerMove.Spawner = spawnerObject;
        playerMove.scoreTxt = scoreText;
        playerMove.pointLight = pointLight;

        // Intro canvas: the scrolling story, then the name screen
        var introCanvas = Make("IntroCanvas");
        var story = Make("StoryCanvas", introCanvas.transform);
        intro = story.AddComponent<CanvasMove>();
        intro.txt = Label("StoryText", story.transform, "银河战役: 敌舰逼近，飞行员，准备出击！");
        var nameCanvas = Make("NameCanvas", introCanvas.transform, false);
        intro.secondCanvas = nameCanvas;
        nameScreen = nameCanvas.AddComponent<SecondCanvasScript>();
        nameScreen.image = Make("Panel", nameCanvas.transform).transform;
        // The panel starts at scale zero.
        nameScreen.image.localScale = Vector3.zero;
        nameField = Field("NameField", nameCanvas.transform);
        // The typed-name label is a child of the field. Later the manager gets this label's object
        // as nameInput, while the name screen's nameinput is the field's own object.
        var typedName = Label("NameText", nameField.transform);
        nameScreen.nameinput = nameField.gameObject;
        nameScreen.instructionTxt = Label("Instruction", nameCanvas.transform, "输入你的名字");
        Button("name", "NameButton", nameCanvas.transform, () => nameScreen.NameInput());
        // The start button starts hidden. Its lambda reads manager only when clicked, and by then
        // Build has set it.
        var startButton = Button("start", "StartButton", nameCanvas.transform, () => manager.StratFreshGame(), false);
        nameScreen.startBtn = startButton;
        nameScreen.startBtnTxt = Label("StartButtonText", startButton.transform);
        Button("skip", "SkipButton", introCanvas.transform, () => manager.SkipIntroduction());
        focused = nameField;

        // Game-over screen
        var highScorePanel = Make("HighScorePanel", null, false);
        var title = Label("HighScoreTitle", highScorePanel.transform);
        Button("rewarded", "WatchAdButton", highScorePanel.transform, () => manager.ShowRewarded());
        var highScoreManager = Make("HighScoreManager", null, false);
        highScore = highScoreManager.AddComponent<HighScore>();
        // The ten cells form five name and score pairs: an even i gives a Name cell and an odd i a
        // Score cell, so i = 0 is Row1Name, i = 1 is Row1Score, i = 8 is Row5Name and i = 9 is
        // Row5Score.
        highScore.highscoresList = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            var cell = Label("Row" + (i / 2 + 1) + (i % 2 == 0 ? "Name" : "Score"), highScoreManager.transform);
            cell.gameObject.AddComponent<Blink>();
            highScore.highscoresList[i] = cell;
        }

        // Ads and the SDK
        var adManager = Make("AdManager");
        ads = adManager.AddComponent<AdsManager>();
        ads.testMode = true;
        ads.SecondCanvas = nameCanvas;
        ads.HighScoreManager = highScoreManager;
        ads.spawner = spawnerObject;
        // The SDK demo shares the AdManager object with AdsManager, and its two input fields are
        // children of that object.
        sdkDemo = adManager.AddComponent<BrirevioSDKDemo>();
        productIdField = Field("ProductIdField", adManager.transform);
        scoreField = Field("ScoreField", adManager.transform);
        sdkDemo.productIdField = productIdField;
        sdkDemo.scoreField = scoreField;

        // The lambda names share, the field this same statement assigns. It reads the field at
        // click time, so it gets the ShareBtn added here.
        share = Button("share", "ShareButton", hud, () => share.TakeShotAndShare()).AddComponent<ShareBtn>();
        Button("fire", "FireButton", hud, () => muzzle.Shoot());
        Button("exit", "ExitButton", hud, () => manager.ExitGame());

        // The manager
        var managerObject = Make("GameManager", null, true, "manager");
        manager = managerObject.AddComponent<MyGameManager>();
        managerObject.AddComponent<AudioSource>();
        // canvas1 is the story canvas and canvas2 is its parent, the whole intro canvas.
        manager.canvas1 = story;
        manager.canvas2 = introCanvas;
        manager.player = player;
        manager.cam = introCamera;
        manager.cam2 = gameCamera;
        manager.scoreTxt = scoreText;
        manager.slider = slider;
        manager.WarningText = warningText;
        manager.spawner = spawnerObject;
        manager.shieldTxt = shieldText;
        manager.levelTxt = levelText;
        manager.finalExplosion = finalExplosion;
        // The manager's instructionTxt is the high-score title, a different label from the name
        // screen's Instruction text.
        manager.instructionTxt = title;
        manager.StartBtn = startButton;
        manager.nameInput = typedName.gameObject;
        manager.HighScorePanel = highScorePanel;
        manager.HighScoreManager = highScoreManager;
        manager.spawnerScript = spawner;
        manager.backGroundTheme = theme;
        manager.CockpitInterior = cockpit;
        manager.backGroundMusic = music;
        manager.shield = shield;
        manager.adManager = ads;
        manager.SecondCanvus = nameCanvas;
        sdkDemo.manager = manager;
        share.manager = manager;
        highScore.manager = manager;
        // highScore.adManager gets the SDK demo component, while manager.adManager gets the
        // AdsManager.
        highScore.adManager = sdkDemo;
        highScore.playerNameInput = nameField;
    }

    /// <summary>What the screen shows: the visible UI texts, as "object name: text", then the rocks and enemies in flight.</summary>
    public IEnumerable<string> Screen()
    {
        // For each of the three tags, the objects with that tag are counted and their smallest z
        // is rounded with F0, and tags with no objects are dropped. For example, Rock objects at z
        // 40.4, 60 and 75 give "3 Rock (nearest z 40)". Player bolts are tagged laserbolt and are
        // not counted.
        var seen = new[] { "Rock", "Enemy", "enemyLaser" }.Select(tag => (tag, all: GameObject.FindGameObjectsWithTag(tag))).Where(s => s.all.Length > 0)
            .Select(s => s.all.Length + " " + s.tag + " (nearest z " + s.all.Min(g => g.transform.position.z).ToString("F0") + ")").ToList();
        // A text counts only when enabled and non-empty. The "in view" line comes last and only if
        // some tag matched, for example "in view: 3 Rock (nearest z 40), 1 Enemy (nearest z 70)".
        return Engine.Components<Text>().Where(t => t.enabled && t.text != "").Select(t => t.name + ": " + t.text)
            .Concat(seen.Count > 0 ? new[] { "in view: " + string.Join(", ", seen) } : new string[0]);
    }
}
