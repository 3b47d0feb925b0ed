// The start: plays one fixed run through the game's scenes on the engine stand-in, doing the engine's part
// (input, contacts, frames). It prints the game's own Debug.Log lines and, after each step, what the scripts
// changed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

// Loads build index 0, MainMenu, and runs the Awake of every object it creates; their Start runs
// in the next frame.
Host.Play(Scenes.Build);
Host.Frame();
Report("the main menu started");

Host.Press("Submit");
Report("Submit on Start_Game");

// At 0.02 seconds a frame, the 25 frames the button is held last half a second; the 10 before it
// pass 0.2 seconds.
Host.Frame(10);
CrossPlatformInputManager.SetButtonDown("HorizontalR");
Host.Frame(25);
CrossPlatformInputManager.SetButtonUp("HorizontalR");
Report("held the on-screen right button for half a second");

Host.Press("Jump");
Report("jumped");

foreach (var coin in Scenes.level.Coins)
{
    // The coins come from Scenes.level, what the last level build created, so a level must be the
    // active scene here.
    Host.Trigger(coin, Player());
    Host.Frame();
    Report("touched a coin");
}
Host.Trigger(Player(), Scenes.level.Finish);
Host.Frame(20);
Report("touched Finish");

Host.Frame(10);
GameObject bee = Scenes.level.Bee;
// Puts the player one unit above the bee's centre before the contact is delivered.
Player().transform.position = bee.transform.position + new Vector3(0, 1, 0);
Host.Collide(Player(), bee);
Host.Frame();
Report("landed on the bee");

Host.Collide(Player(), Scenes.level.Spikes);
Host.Frame(50);
Report("touched the Death object and waited");

Host.Press("Pause");
Report("Pause");
Host.Press("Restart");
Host.Frame();
Report("Restart while paused");

// Read afresh through the camera on each call, because a scene load removes the old objects and a
// kept reference would point at a destroyed one.
static GameObject Player() => Camera.main.GetComponent<newcam>().target.gameObject;

static void Report(string step)
{
    Scene scene = SceneManager.GetActiveScene();
    string line = $"== {step}: scene {scene.name}, time scale {Time.timeScale}";
    // Camera.main is null in a scene with no live MainCamera-tagged object, such as Menu_About,
    // and then no player part is printed.
    newcam follow = Camera.main?.GetComponent<newcam>();
    if (follow)
    {
        BallChar ball = follow.target ? follow.target.GetComponent<BallChar>() : null;
        line += ball ? $", player at {ball.transform.position} moving {ball.GetComponent<Rigidbody2D>().velocity}" : ", no player";
        line += ball && ball.Coins_UI ? ", coins " + ball.Coins_UI.text : ", no coin counter";
    }
    // Data.SaveData writes these keys as startsCount followed by the level index.
    line += $", saved stars {PlayerPrefs.GetInt("startsCount1")} and {PlayerPrefs.GetInt("startsCount2")}";
    if (scene.name == "MainMenu")
    {
        var levels = Scenes.menu.Levels.levelList;
        line += ", unlocked levels " + string.Join(" ", levels.Where(l => l.unlocked).Select(l => l.LevelIndex));
        line += ", level 1 shows " + (levels[0].Stats.sprite ? levels[0].Stats.sprite.name : "no stars");
    }
    Console.WriteLine(line);
}
