/*
 * Spawns enemy prefabs, or places enemy components in front of the started ship, and checks what
 * each contact costs or scores. A fighter scores five, the destroyer 100 in all, each bolt on the
 * mothership two, and each sphere bolt costs ten shield. The last two tests build a separate ship
 * from MachineGunShoot with Gunship and check its own health, slider and warning text instead of
 * the manager's.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Enemy ships and their fire, in the started game, and against MachineGunShoot's ship.</summary>
public class EnemyTests : GameTest
{
    /// <summary>
    /// Counts only particle systems named Explosion(Clone), so it tells how many explosion clones
    /// exist at that moment.
    /// </summary>
    static int Explosions => Engine.Components<ParticleSystem>().Count(p => p.name == "Explosion(Clone)");

    [Fact]
    public void FightersFireScoreFiveWhenShotAndTheStraightOneRamsForFour()
    {
        Do("click skip");
        var fighter = Spawn("Fighter", new Vector3(0, 0, 30));
        var returning = Spawn("ReturningFighter", new Vector3(5, 0, 30));
        // In 0.5 s both fighters must have fired at least one enemyLaser and moved toward the
        // player from z 30. A LaserBolt spawned on each then destroys both: 2 × 5 = 10 points,
        // with one explosion each.
        Run(0.5f);
        Assert.True(Count("enemyLaser") >= 1);
        Assert.True(fighter.transform.position.z < 30 && returning.transform.position.z < 30);
        Spawn("LaserBolt", fighter.transform.position);
        Spawn("LaserBolt", returning.transform.position);
        Frame();
        Assert.True(fighter == null && returning == null);
        Assert.Equal(10, manager.score);
        Assert.Equal(2, Explosions);

        // A Fighter spawned at z 1.9 reaches the player in one frame and costs 4 shield: 100 − 4 =
        // 96.
        Spawn("Fighter", new Vector3(0, 0, 1.9f));
        Frame();
        Assert.Equal(96, manager.health);
    }

    [Fact]
    public void TheDestroyerBurstsItsEnginesAt70And40AndIsWorth100()
    {
        Do("click skip");
        var destroyer = Spawn("Destroyer", new Vector3(0, 0, 30)).GetComponent<DestructEnemy>();
        Frame();
        Spawn("LaserBolt", destroyer.transform.position);
        Frame();
        // One bolt takes one point from the destroyer's 100 and starts its exp1 particles.
        Assert.Equal(99, destroyer.health);
        Assert.True(destroyer.exp1.GetComponent<ParticleSystem>().isPlaying);

        // Health is set straight to the thresholds. At 70 the left engine bursts and is hidden
        // while the right stays whole; stepping 41 then 40 bursts the right one. The score must
        // read 40 after both bursts and 100 once health reaches 0, with a single explosion.
        destroyer.health = 70;
        Frame();
        Assert.True(destroyer.expLEng.activeSelf && !destroyer.lEng.activeSelf && !destroyer.expREng.activeSelf);
        destroyer.health = 41;
        Frame();
        destroyer.health = 40;
        Frame();
        Assert.True(destroyer.expREng.activeSelf && !destroyer.rEng.activeSelf);
        Assert.Equal(40, manager.score);
        destroyer.health = 0;
        Frame();
        Assert.Equal(100, manager.score);
        Assert.True(destroyer == null);
        Assert.Equal(1, Explosions);
    }

    [Fact]
    public void MothershipGunsComeOnAtZ20EachSphereBoltCostsTenAndEachLaserBoltThatHitsScoresTwo()
    {
        Do("click skip");
        var mothership = Spawn("Mothership", Vector3.zero).GetComponent<MotherShipMove>();
        // Starting 0.05 beyond z 20 keeps the guns off for the first frame. They are on within 0.1
        // s, which pins the switch to z 20.
        mothership.Startpoint = new Vector3(0, 0, 20.05f);
        Frame();
        Assert.False(mothership.guns[0].activeSelf);
        Run(0.1f);
        Assert.True(mothership.guns.All(g => g.activeInHierarchy));
        Spawn("LaserBolt", mothership.transform.position);
        Frame();
        Assert.Equal(2, manager.score);
        Assert.Equal(0, Count("laserbolt"));

        // Over 400 frames every drop in the manager's health must be exactly 10 (one sphere bolt
        // each), there must be at least two drops, and the engine must log no errors.
        int health = manager.health, hits = 0;
        for (int step = 0; step < 400; step++)
        {
            Frame();
            if (manager.health == health) continue;
            Assert.Equal(health - 10, manager.health);
            health = manager.health;
            hits++;
        }
        Assert.True(hits >= 2);
        Assert.Empty(Engine.Errors);

        var other = Spawn("Mothership2", Vector3.zero);
        Frame();
        // A rock spawned on the second mothership is expected to be gone after a frame, and that
        // ship stays below z 100.
        var rock = Spawn("Rock1", other.transform.position);
        Frame();
        Assert.True(rock == null);
        Assert.True(other.transform.position.z < 100);
    }

    [Fact]
    public void TheGunFiresASphereBoltThatCostsTenShieldAndFlashesThePlayersLight()
    {
        Do("click skip");
        // t = 2.99 puts the gun one frame from firing, so exactly one sphere bolt exists after a
        // frame. By 2.5 s later it has cost 10 shield and left the player's light at 15.
        Place<MStrageting>(new Vector3(0, 0, 10), g => { g.Laser = scene.prefabs["SphereBolt"]; g.t = 2.99f; });
        Frame();
        Assert.Equal(1, Count("enemyLaser"));
        Run(2.5f);
        Assert.Equal(90, manager.health);
        Assert.Equal(15, scene.playerMove.pointLight.GetComponent<Light>().intensity);
        // A sphere bolt and a rock spawned together at z 10 leave the shield at 90 and no
        // enemyLaser behind, so the bolt is removed without hurting the player.
        Spawn("SphereBolt", new Vector3(0, 0, 10));
        Spawn("Rock1", new Vector3(0, 0, 10));
        Frame();
        Assert.Equal((90, 0), (manager.health, Count("enemyLaser")));
        Assert.Empty(Engine.Errors);

        var muzzle = Place<EnemeyMuzzle>(new Vector3(0, 0, 30), m => m.laserbeamEnemy = scene.prefabs["EnemyLaser"]);
        Run(3.05f);
        // The muzzle's own bolt is the only enemyLaser beyond z 20, and it must face back along −z
        // (yaw 180°).
        var bolt = GameObject.FindGameObjectsWithTag("enemyLaser").Single(b => b.transform.position.z > 20);
        Assert.InRange(bolt.transform.eulerAngles.y, 179.9f, 180.1f);
    }

    [Fact]
    public void FighterMoveShootsInItsBandAndBreaksOnAnyHitButEnemyFire()
    {
        Do("click skip");
        var fighter = Place<FighterMove>(new Vector3(0, 5, 20), f => { f.laserbeamEnemy = scene.prefabs["EnemyLaser"]; f.explosion = scene.prefabs["Explosion"]; });
        fighter.gameObject.AddComponent<SphereCollider>().radius = 1;
        // The fighter at y 5 stays silent through 1.9 s and has fired once by 2.1 s. A rock, which
        // is not enemy fire, then breaks it.
        Run(1.9f);
        Assert.Equal(0, Count("enemyLaser"));
        Run(0.2f);
        Assert.Equal(1, Count("enemyLaser"));
        Assert.True(fighter != null);
        Spawn("Rock1", fighter.transform.position);
        Frame();
        Assert.True(fighter == null);
    }

    static MachineGunShoot Gunship()
    {
        var ship = Place<MachineGunShoot>(Vector3.zero, s =>
        {
            // The slider, text and an inactive spawner are supplied before the component starts.
            // The audio source and a collider of radius 1 are added after Place returns.
            s.slider = Place<Slider>(Vector3.zero);
            s.WarningText = Place<Text>(Vector3.zero);
            s.Spawner = new GameObject("ShipSpawner");
            s.Spawner.SetActive(false);
        }, "Player");
        ship.gameObject.AddComponent<AudioSource>();
        ship.gameObject.AddComponent<SphereCollider>().radius = 1;
        return ship;
    }

    [Fact]
    public void MachineGunShootTypesItsWarningSwitchesItsSpawnerOnAndFollowsTheFinger()
    {
        var ship = Gunship();
        Run(1);
        // Assert.StartsWith takes the expected start first, so this checks that the 8 to 10
        // letters typed after one second are a prefix of the full warning.
        Assert.InRange(ship.WarningText.text.Length, 8, 10);
        Assert.StartsWith(ship.WarningText.text, "Caution!!\nAstroid Belt Ahead!!!");
        Run(3);
        Assert.Equal("Caution!!\nAstroid Belt Ahead!!!", ship.WarningText.text);
        Assert.False(ship.Spawner.activeSelf);
        // By 4 s the warning is complete and the spawner still off. By 7.2 s the text is cleared
        // and the spawner switched on.
        Run(3.2f);
        Assert.Equal("", ship.WarningText.text);
        Assert.True(ship.Spawner.activeSelf);

        Do("drag 20 400");
        // A drag of 20 by 400 must leave the ship at about (4, 5, 0). One TakeDamage lowers the
        // slider from 100 to 95 after a frame.
        Near(new Vector3(4, 5, 0), ship.transform.position);
        ship.TakeDamage();
        Frame();
        Assert.Equal(95f, ship.slider.value);
    }

    [Fact]
    public void EnemiesAndRocksLowerMachineGunShootsHealth()
    {
        var ship = Gunship();

        var enemy = Place<Enemy>(new Vector3(0, 0, 1.2f), e => e.explosion = scene.prefabs["Explosion"]);
        enemy.gameObject.AddComponent<SphereCollider>();
        Frame();
        // An Enemy at z 1.2 touches the ship within a frame: 100 − 10 = 90. An EnemyStage2 below
        // it takes another 10, to 80, and starts the manager's audio.
        Assert.Equal(90, ship.health);

        var stage2 = Place<EnemyStage2>(new Vector3(0, -1.2f, 0), e => e.explosion = scene.prefabs["Explosion"]);
        stage2.gameObject.AddComponent<SphereCollider>();
        Frame();
        Assert.Equal(80, ship.health);
        Assert.True(manager.GetComponent<AudioSource>().isPlaying);
        var strafer = Place<EnemyStage2>(new Vector3(0, 5, 10), e => e.enemySpeed = -20);
        Run(0.5f);
        // With enemySpeed −20, half a second must keep the strafer within 2.4 of the centre line.
        Assert.InRange(strafer.transform.position.x, -2.4f, 2.4f);

        var rock = Place<RockTotate>(new Vector3(0, 0, 5), r => r.fwdSpeed = -100);
        rock.gameObject.AddComponent<SphereCollider>();
        var passing = Place<RockTotate>(new Vector3(10, 0, 1), r => r.fwdSpeed = -100);
        // At fwdSpeed −100 both rocks pass the ship within 0.06 s. Only the one in line hits (80 −
        // 5 = 75), but both must be gone, and the slider shows 75 one frame later.
        Run(0.06f);
        Assert.Equal(75, ship.health);
        Assert.True(rock == null && passing == null);
        Frame();
        Assert.Equal(75f, ship.slider.value);

        var shot = Place<Enemy>(new Vector3(0, 0, 20), e => { e.laserbeamEnemy = scene.prefabs["EnemyLaser"]; e.explosion = scene.prefabs["Explosion"]; });
        shot.gameObject.AddComponent<SphereCollider>();
        Frame();
        Spawn("LaserBolt", shot.transform.position);
        Frame();
        // Shooting an Enemy adds 5 to the game manager's score, not to the ship's.
        Assert.Equal(5, manager.score);
    }
}
