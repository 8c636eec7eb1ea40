using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Java;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example scene on the stand-in engine, with its own PlayerPrefs
/// folder, its log captured, and web requests sent to a closed local port unless it starts a server.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected Scene scene;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Directory.CreateTempSubdirectory("prefs").FullName);
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + FreePort());
        Console.SetOut(log);
        UnityEngine.Random.InitState(1);
        AndroidLog.calls.Clear();
        scene = Scene.Load();
    }

    public void Dispose() => Console.SetOut(console);

    protected string Log => log.ToString();
    protected MyGameManager manager => scene.manager;

    protected void Do(params string[] commands)
    {
        foreach (var c in commands) Program.Execute(scene, c);
    }

    protected static void Run(float seconds) => Engine.Run(seconds);
    protected static void Frame() => Engine.Frame();

    protected GameObject Spawn(string prefab, Vector3 at) => UnityEngine.Object.Instantiate(scene.prefabs[prefab], at, Quaternion.identity);

    /// <summary>A new scene object whose component is wired before it wakes, as a scene file would have it.</summary>
    protected static T Place<T>(Vector3 at, Action<T> wire = null, string tag = "Untagged") where T : Component
    {
        var g = new GameObject(typeof(T).Name) { tag = tag };
        g.SetActive(false);
        g.transform.position = at;
        var c = g.AddComponent<T>();
        wire?.Invoke(c);
        g.SetActive(true);
        return c;
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.InRange(Vector3.Distance(expected, actual), 0, 0.001f);

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }
}
