// Test helpers: a fresh world for each test (engine, the game's static state, a temp save folder) and the server stand-in.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    static WebProxy proxy;

    static System.Collections.Generic.List<(FieldInfo field, object value)> first;

    static object Copy(object v)
    {
        if (v is Array a)
        {
            var c = (Array)a.Clone();
            for (int i = 0; i < c.Length; i++) c.SetValue(Copy(c.GetValue(i)), i);
            return c;
        }
        if (v is System.Collections.IList list && v.GetType().IsGenericType)
        {
            var l = (System.Collections.IList)Activator.CreateInstance(v.GetType());
            foreach (var e in list) l.Add(e);
            return l;
        }
        return v;
    }

    // A new player start: empty engine, every static of the game at its first value, an empty save folder.
    public static void Fresh(bool keepSave = false)
    {
        string save = Application.persistentDataPath;
        Host.Reset();
        first ??= typeof(GameManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<'))
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, Copy(f.GetValue(null)))).ToList();
        foreach (var (field, value) in first) field.SetValue(null, Copy(value));
        Application.persistentDataPath = keepSave ? save : Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Host.Seed(1);
        Scenes.Register();
    }

    // The player's start: LoadingShop, its loading bar, then the Shop scene with its objects started.
    public static MenuShopController Boot()
    {
        Host.LoadScene("LoadingShop");
        Assert.True(Host.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Shop", 5));
        Host.Step();
        Host.Step();
        return UnityEngine.Object.FindObjectOfType<MenuShopController>();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The notice on screen (NotificeController.type), -1 if none.
    public static int Notice()
    {
        var n = Find<NotificeController>();
        return n == null ? -1 : n.type;
    }

    // Starts the server stand-in on a free loopback port once, and points the game's URLs at it.
    public static void Server()
    {
        if (proxy != null) return;
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        GameServer.Start("http://127.0.0.1:" + port);
        proxy = new WebProxy("http://127.0.0.1:" + port);
        HttpClient.DefaultProxy = proxy;
    }

    // Runs the action while the server cannot be reached.
    public static void Offline(Action action)
    {
        var address = proxy.Address;
        proxy.Address = new Uri("http://127.0.0.1:9");
        try { action(); }
        finally { proxy.Address = address; }
    }

    // A typed line of the start (README), delivered as the start delivers it.
    public static void Act(string line)
    {
        Assert.Null(Program.Act(line, out _));
    }

    // A tap as the start delivers it.
    public static void Click(GameObject target, string method, int index = -1)
    {
        Assert.Null(Program.Tap(target, method, index));
    }

    // A battle of the stage as the Shop leaves it: the hero's stats computed, the tutorial done.
    public static void Fight(int stage, bool endless = false)
    {
        Fresh();
        GameManager.Tutorial = 10;
        GameManager.isEndless = endless;
        if (endless) GameManager.stageEndless = stage; else GameManager.stage = stage;
        GameManager.HpPlayer = 2497;
        GameManager.DamagePlayer = 66;
        GameManager.ArmorPlayer = 100;
        GameManager.ICDPlayer = 200;
        Host.LoadScene("LoadingShop");
        Host.LoadScene("GamePlay");
        Host.Step();
        Assert.Equal("GamePlay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    // What the game printed to its log while doing the action.
    public static string Log(Action action)
    {
        var before = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(before); }
        return log.ToString();
    }

    public static void NoErrors()
    {
        Assert.Empty(Host.Errors);
    }
}
