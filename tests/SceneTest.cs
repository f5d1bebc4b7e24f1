/*
 * Sets up and drives game scenes for tests. The constructor clears saved prefs, nulls every
 * private static "_instance" field in the game's assembly, resets the FB login, friends and sent
 * requests, and captures console output. Start seeds stage, corns and diamonds into PlayerPrefs,
 * builds the scene and runs one frame. Tests then send frames, clicks and MessageWindow messages
 * through Host and read objects back by name. Dispose restores the console and fails the test if
 * Host recorded errors.
 */
using System;
using System.IO;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets fresh PlayerPrefs and singletons, and a fresh scene from the example's own
/// scene code, driven as the host drives it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Host Host = new Host();
    private readonly StringWriter _output = new StringWriter();
    /// <summary>
    /// Kept so Dispose can restore the real console after the constructor redirects it.
    /// </summary>
    private readonly TextWriter _console = Console.Out;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", null);
        PlayerPrefs.DeleteAll();
        foreach (Type t in typeof(MessageWindow).Assembly.GetTypes())
        {
            // Any type with a static non-public field of exactly this name is reset, so no
            // singleton carries over from an earlier test.
            FieldInfo instance = t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
            if (instance != null)
            {
                instance.SetValue(null, null);
            }
        }
        FB.LogOut();
        FB.Friends.Clear();
        FB.SentRequests.Clear();
        Console.SetOut(_output);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        // Runs after the console is restored, so a failing assertion here does not leave output
        // redirected.
        Assert.Empty(Host.Errors);
    }

    protected void Start(int stage = 1, int corns = 0, int diamonds = 0)
    {
        PlayerPrefs.SetInt(UserManager.KEY_STAGE, stage);
        PlayerPrefs.SetInt(UserManager.KEY_CORNS, corns);
        PlayerPrefs.SetInt(UserManager.KEY_DIAMONDS, diamonds);
        GameScene.Build();
        Host.RunFrames(1);
    }

    protected string Output
    {
        get { return _output.ToString(); }
    }

    protected void Frames(int n)
    {
        Host.RunFrames(n);
    }

    protected void Click(string name)
    {
        Host.Click(name);
    }

    protected object Send(string method, params string[] args)
    {
        return Host.Send("MessageWindow", method, args);
    }

    /// <summary>
    /// The open window made from that prefab, or null.
    /// </summary>
    protected GameObject Window(string prefab)
    {
        // Unity appends "(Clone)" to the names of instantiated prefab copies.
        return Host.Find(prefab + "(Clone)");
    }

    protected static Vector3 Pos(GameObject go)
    {
        return go.transform.localPosition;
    }

    protected static T Part<T>(GameObject parent, string child) where T : Component
    {
        return parent.transform.Find(child).gameObject.GetComponent<T>();
    }

    protected static string Text(GameObject parent, string child)
    {
        return Part<UILabel>(parent, child).text;
    }

    protected string Warning
    {
        get { return Text(Window("WarningWindow"), "Message-Label"); }
    }

    protected UISprite Slot(int index, string child)
    {
        return Part<UISprite>(Host.Find("Booster" + index), child);
    }

    protected static int Prefs(string key)
    {
        // A missing key reads as 0.
        return PlayerPrefs.GetInt(key, 0);
    }

    protected static void EnterStage()
    {
        UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
    }
}
