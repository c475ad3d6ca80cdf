using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The engine is one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new world through the host, with no save, static counter or stand-in record
// left from another test.
public abstract class World
{
    protected World()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        Engine.Reset();
        Engine.output = line => { };
        PlayerPrefs.DeleteAll();
        UnityPurchasing.testPays = false;
        PlayGamesPlatform.Instance.localUser.authenticated = false;
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        foreach (string counter in new[] { "ShadowCounter", "LevelCounter" })
        {
            typeof(ManagerScript).GetProperty(counter).SetValue(null, 0);
        }
        Host.Start();
    }

    // Ends the program and starts it again, so that the scripts read the saves anew.
    protected static void Reboot()
    {
        PlayerPrefs.Save();
        Engine.Reset();
        Host.Start();
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static T[] FindAll<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>(); }
    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static Stats PlayerStats { get { return Player.GetComponent<Stats>(); } }
    protected static void Do(string command) { Host.Command(command); }
    protected static int Logged(string text) { return Engine.log.Count(l => l.Contains(text)); }

    // Plays frames until the condition holds, at most for the given seconds.
    protected static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !condition(); i++)
        {
            Engine.Frame();
        }
        return condition();
    }

    // Boots into scene 1 as a player who has seen the intro this session.
    protected static void Enter(int hero = 0)
    {
        Find<Money>().intro = true;
        Find<CharacterSelected>().character = hero;
        Do("wait 0.1");
    }

    protected static LevelProgression Play()
    {
        Do("click Play");
        Do("wait 0.2");
        return Find<LevelProgression>();
    }

    protected static void KillAll()
    {
        Array.ForEach(FindAll<Enemy>(), e => e.GetComponent<Stats>().curHp = 0f);
    }
}
