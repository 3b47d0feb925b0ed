using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no saves, no reported achievements, no chosen skin and a 16:9 screen.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Social.Reported.Clear();
        Global.Skin = null;
        Global.Att = null;
        Screen.SetResolution(1280, 720, false);
    }

    /// <summary>Starts the build at level 1 and runs the given frames (by default past the 0.1 s start cooldown).</summary>
    protected static Level PlayLevel(int frames = 10)
    {
        Host.Play(Scenes.Build, 1);
        Host.Frame(frames);
        return Scenes.level;
    }

    /// <summary>Starts the build at the main menu and runs its first frame.</summary>
    protected static Menu PlayMenu()
    {
        Host.Play(Scenes.Build);
        Host.Frame();
        return Scenes.menu;
    }

    protected static GameObject Player => Camera.main.GetComponent<newcam>().target.gameObject;

    protected static Animator BlackOut => GameObject.FindGameObjectWithTag("BlackOut").GetComponent<Animator>();

    protected static int SceneIndex => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

    protected static GameObject Find(string name) => Host.Live<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

    protected static bool Played(string clip) => AudioSource.OneShots.Any(c => c && c.name == clip);

    protected static void Click(GameObject target)
    {
        target.SendMessage("OnMouseEnter");
        Host.Press("Mouse0");
    }
}
