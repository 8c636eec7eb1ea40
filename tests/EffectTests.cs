/*
 * Places single effect and spawner components, runs simulated time and checks their positions,
 * speeds, light states and lifetimes against fixed numbers. Edge cases are set up by placing
 * objects just short of a limit (x −9.99, y 1.995, x 2.995), so that a few frames carry them
 * across and the reversed speed can be read. Each timed change is bracketed by one Run just before
 * it and one just after it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The spawners, the speed effect, lights, blinking text and moving effects.</summary>
public class EffectTests : GameTest
{
    [Fact]
    public void SpawnersBounceAtTheirEdgesAndDropTheirObjects()
    {
        var mover = Place<SpawnerMove>(Vector3.zero);
        Run(0.1f);
        // After 0.1 s the mover is expected to sit at (5, 5, 75) with speedUp turned to −1.
        // Running 0.14 s more then leaves its speed within half a unit of −1.
        Assert.Equal((new Vector3(5, 5, 75), -1f), (mover.transform.position, mover.speedUp));
        Run(0.14f);
        Assert.InRange(mover.speed, -1.5f, -0.5f);

        // Starting at x −9.99 with t = 0 puts the wanderer right at its edge, so 0.06 s is enough
        // for its speed to read −1. Its rock follows within the next 0.5 s.
        var wanderer = Place<SpawnPointRotate>(new Vector3(-9.99f, 0, 0), s => { s.rock = scene.prefabs["Rock1"]; s.t = 0; s.timeBtwnEnemies = 0.5f; });
        Run(0.06f);
        Assert.Equal(-1f, wanderer.speed);
        Run(0.5f);
        Assert.Equal(1, Count("Rock"));
        // With succession 3 and interval 0.1, a burst of three is expected to be complete within
        // 0.8 s, and n counts the drops made.
        var burst = Place<SpawnPointRotate>(Vector3.zero, s => { s.rock = scene.prefabs["Rock1"]; s.t = 0; s.timeBtwnEnemies = 0.5f; s.succession = 3; s.interval = 0.1f; });
        Run(0.8f);
        Assert.Equal(3, burst.n);

        // Both spawners start a few thousandths short of their edges (y 1.995, x 2.995), so after
        // 0.04 s each speed has flipped to −0.5. Their random delays must fall inside the ranges
        // checked below.
        var rising = Place<SpeedSpawn>(new Vector3(0, 1.995f, 0), s => s.speedCube = scene.prefabs["Rock2"]);
        var sideways = Place<SpeedXSpawn>(new Vector3(2.995f, 0, 0), s => s.speedCube = scene.prefabs["Rock2"]);
        Run(0.04f);
        Assert.Equal((-0.5f, -0.5f), (rising.Speed, sideways.SpeedX));
        Assert.InRange(rising.timeDelay, 0.1f, 1.4f);
        Assert.InRange(sideways.timeDelay, 0.4f, 1f);
    }

    [Fact]
    public void TheSpeedEffectZigzagsSpawnsStreaksThatStretchAndLeave()
    {
        var emitter = Place<SpawnSpeed>(Vector3.zero, s => s.SpeedCube = scene.prefabs["Rock1"]);
        Run(0.4f);
        // After 0.4 s the emitter is expected near (0.8, 2, 1.2) with no streak dropped yet. The
        // first streak comes by 0.54 s, while the emitter is still below y 2.5.
        Near(new Vector3(0.8f, 2, 1.2f), emitter.transform.position);
        Assert.Equal(0, Count("Rock"));
        Run(0.14f);
        Assert.Equal(1, Count("Rock"));
        Assert.True(emitter.transform.position.y < 2.5f);

        var streak = Place<SpeedSimulator>(Vector3.zero);
        Run(0.3f);
        // A streak stretches to a scale of about (0.3, 0.3, 4) by 0.3 s, and is destroyed by 0.6
        // s, so the == null check sees Unity-style destroyed-object equality.
        Near(new Vector3(0.3f, 0.3f, 4), streak.transform.localScale);
        Run(0.3f);
        Assert.True(streak == null);
    }

    [Fact]
    public void LightsFlickerAndFlashAndTextBlinks()
    {
        var flicker = Place<WFX_LightFlicker>(Vector3.zero);
        var light = flicker.GetComponent<Light>();
        // The flicker light goes off within one frame and is back on after 0.06 s.
        Frame();
        Assert.False(light.enabled);
        Run(0.06f);
        Assert.True(light.enabled);

        var once = Place<LightFlicker>(Vector3.zero, l => l.gameObject.AddComponent<Light>());
        Run(0.2f);
        // The one-shot flicker ends at intensity 5 and deactivates its own object within 0.2 s.
        Assert.Equal(5, once.GetComponent<Light>().intensity);
        Assert.False(once.gameObject.activeSelf);

        Do("click skip");
        scene.playerMove.FlickerRed();
        var flash = scene.playerMove.pointLight.GetComponent<Light>();
        // Traced from the FlickerRed call: red at 10 by 0.3 s, white at 15 by 0.42 s, and the
        // FlashingLight component is disabled by 0.52 s.
        Run(0.3f);
        Assert.Equal((Color.red, 10f), (flash.color, flash.intensity));
        Run(0.12f);
        Assert.Equal((Color.white, 15f), (flash.color, flash.intensity));
        Run(0.1f);
        Assert.False(scene.playerMove.pointLight.GetComponent<FlashingLight>().enabled);

        var blink = Place<Blink>(Vector3.zero, b => b.gameObject.AddComponent<Text>());
        Frame();
        // Blink sets font size 28 and red in the first frame, and turns blue by 2.05 s.
        Assert.Equal((28, Color.red), (blink.txt.fontSize, blink.txt.color));
        Run(2.05f);
        Assert.Equal(Color.blue, blink.txt.color);
    }

    [Fact]
    public void EffectsAndFollowersMoveAndTurnAsWritten()
    {
        var bolt = Place<CFX_Demo_Translate>(Vector3.zero);
        var centre = new GameObject("Centre").transform;
        var orbit = Place<CFX_Demo_RotateCamera>(new Vector3(10, 0, 0), c => c.rotationCenter = centre);
        var station = Place<RotateStation>(Vector3.zero);
        var roll = Place<CameraFollow>(Vector3.zero);
        var winged = Place<WngedEnemyMove>(Vector3.zero);
        var random = Place<CFX_Demo_RandomDir>(Vector3.zero);
        var follower = Place<FollowPlayer>(new Vector3(0, 2, 0), f => f.target = centre);
        // In this one second the bolt moves 30 units along z. The camera orbits 30° about the
        // vertical axis through the origin: (10, 0, 0) becomes (10·cos 30°, 0, −10·sin 30°) ≈
        // (8.6603, 0, −5). The station turns 10° of yaw, the follower rolls 1°, and the
        // random-direction effect keeps its up axis.
        Run(1);
        Assert.InRange(bolt.transform.position.z, 29.99f, 30.01f);
        Near(new Vector3(8.6603f, 0, -5), orbit.transform.position);
        Assert.InRange(station.transform.eulerAngles.y, 9.99f, 10.01f);
        Assert.InRange(roll.transform.eulerAngles.z, 0.99f, 1.01f);
        Assert.InRange(winged.transform.position.magnitude, 9f, 10.01f);
        Assert.InRange((random.transform.rotation * Vector3.up).y, 0.9999f, 1.0001f);
        // The follower started at (0, 2, 0) above a centre at the origin. After the centre moves
        // to x = 5 it must sit 2 above it again after one frame.
        centre.position = new Vector3(5, 0, 0);
        Frame();
        Near(new Vector3(5, 2, 0), follower.transform.position);
    }

    [Fact]
    public void ShakesEndWhereTheyStartedAndTheLoopedEffectStops()
    {
        var camera = Place<ShakenCamera>(new Vector3(1, 2, 3));
        camera.StartShake();
        Run(0.04f);
        // The first shake step moves the camera 0.5 along x and clears shakeCam, so one StartShake
        // gives one shake. After 0.5 s more it is back at its start.
        Assert.Equal((new Vector3(1.5f, 2, 3), false), (camera.transform.position, camera.shakeCam));
        Run(0.5f);
        Assert.Equal(new Vector3(1, 2, 3), camera.transform.position);

        Do("click skip", "drag 30 0");
        Vector3 before = scene.player.transform.position;
        scene.playerMove.StartCoroutine(scene.playerMove.Shudder());
        // No frame has run, so the one-unit move to the right must happen inside StartCoroutine
        // itself. The move to the left comes by 0.5 s, and the ship is back home by 6 s.
        Assert.Equal(before + Vector3.right, scene.player.transform.position);
        Run(0.5f);
        Assert.Equal(before + Vector3.left, scene.player.transform.position);
        Run(5.5f);
        Assert.Equal(before, scene.player.transform.position);

        // The effect duration is 0.1 s, so after 0.12 s the particle system is stopped and the
        // extra translate component has been disabled as well.
        var effect = Place<CFX_AutoStopLoopedEffect>(Vector3.zero, e => { e.effectDuration = 0.1f; e.gameObject.AddComponent<CFX_Demo_Translate>(); });
        effect.GetComponent<ParticleSystem>().Play();
        Run(0.12f);
        Assert.False(effect.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(effect.GetComponent<CFX_Demo_Translate>().enabled);
    }
}
