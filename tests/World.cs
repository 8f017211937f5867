using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: the program's statics at their first values, an
/// empty save folder, a fixed random seed, and the log captured.
/// </summary>
public abstract class World : IDisposable
{
    static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "racegame-tests", Guid.NewGuid().ToString("n"));

    protected World()
    {
        RestoreStatics();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
        Console.SetError(Log);
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    static void RestoreStatics()
    {
        var types = typeof(GameDate).Assembly.GetTypes()
            .Where(t => (t.Namespace == null || t.Namespace.StartsWith("VELMENEX")) && !t.ContainsGenericParameters && t.GetCustomAttribute<CompilerGeneratedAttribute>() == null)
            .Append(typeof(MonoSingleMode<PanelManager>));
        foreach (Type t in types)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                if (!firstValues.ContainsKey(f)) firstValues[f] = f.GetValue(null);
                object first = firstValues[f];
                if (!f.IsInitOnly) f.SetValue(null, first);
                if (first is IList list) list.Clear();
                if (first is IDictionary dic) dic.Clear();
            }
        }
    }

    /// <summary>
    /// Starts the program at the given level and lets the loading scene open the start panel.
    /// </summary>
    protected static void Start(int level = 1)
    {
        if (level != 1) GameDate.CurrentLevel = level;
        Host.Start();
        Do("wait 1");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string c in commands) Assert.Equal("", Host.Run(c));
    }

    protected static bool Shows(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().Any(g => g.name == name && g.activeInHierarchy);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    protected static CharacterController Player { get { return GameManager.instance.MainPlayers.GetComponent<CharacterController>(); } }

    protected static CharacterController[] Rivals { get { return GameManager.instance.EnemyList.Select(e => e.GetComponent<CharacterController>()).ToArray(); } }

    /// <summary>
    /// Start, skip the offer shown, wait out matching and the countdown.
    /// </summary>
    protected static void StartRace()
    {
        Do("click BtnStartGame", "click BtnSkip", "wait 2.1", "wait 4.3");
        Assert.Equal(GameManager.GameState.Gameplay, GameManager.instance.gameState);
    }

    /// <summary>
    /// Holds the run button as a person would: after a fall it is let go for a moment of the
    /// person's own timing. Runs until the game over panel opens, at most the given seconds.
    /// </summary>
    protected static void RunToGameOver(float seconds = 120)
    {
        var person = new System.Random(3);
        Do("press BtnRun");
        for (float t = 0; t < seconds && !Shows("GameOverPanel"); t += 0.5f)
        {
            Do("wait 0.5");
            if (GameManager.instance.MainPlayers != null && !Player.anim.enabled)
            {
                Do("release BtnRun", "wait " + (2.5 + person.NextDouble() * 2).ToString(System.Globalization.CultureInfo.InvariantCulture), "press BtnRun");
            }
        }
        Assert.True(Shows("GameOverPanel"));
    }

    /// <summary>
    /// Runs frames while a download, which runs on its own thread, has not answered; at most half a
    /// second of wall time.
    /// </summary>
    protected static void UntilDownloaded(Func<bool> answered)
    {
        for (int i = 0; i < 50 && !answered(); i++)
        {
            System.Threading.Thread.Sleep(10);
            Do("wait 0.02");
        }
    }

    protected static void OnlineParams(string json)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        VELMENEX.CFG.Api.ParamFile = file;
    }

    protected static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }
}
