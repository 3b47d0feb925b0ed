/*
 * Checks the main menu, level selection, pause handling, achievements and skin choice of the
 * build. Most tests press inputs or call MenuButton.Trigger, then read PlayerPrefs, the
 * Social.Reported map, Global.Skin and Global.Att, and the active scene. Saved progress is written
 * through PlayerPrefs or Data.SaveData before the menu's first frame runs. Tap holds Mouse0 on a
 * level icon for a set number of frames, so the tests can tell a short tap from a long press.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Moves the mouse to the icon's screen point and holds Mouse0 for the given frames. It then
    /// releases and runs one more frame, in which the release takes effect.
    /// </summary>
    static void Tap(SpriteRenderer level, int frames)
    {
        Input.mousePosition = Scenes.ScreenPoint(level.transform.position);
        Input.Press("Mouse0");
        Host.Frame(frames);
        Input.Release("Mouse0");
        Host.Frame();
    }

    [Fact]
    public void NamedTriggersAndAThreeCoinFinishReportAchievements_TheButtonShowsThem()
    {
        var level = PlayLevel();
        // Each named trigger object reports one achievement.
        foreach (var name in new[] { "Easter", "CandyLand", "DarkTime", "Snow", "EndGame" })
            Host.Trigger(Player, Scenes.Solid(Scenes.Make(name, 0, 0)));
        foreach (var coin in level.Coins)
            Host.Trigger(coin, Player);
        Host.Trigger(Player, level.Finish);
        Host.Frame();
        // The five named triggers plus the three-coin finish give six reports, each at 100.
        // Touching Easter leaves an EasterEff and removes the Easter object, and the finish
        // unlocks CustomSkin2.
        Assert.Equal(6, Social.Reported.Count);
        Assert.All(Social.Reported.Values, progress => Assert.Equal(100, progress));
        Assert.True(Find("EasterEff"));
        Assert.Null(Find("Easter"));
        Assert.Equal(1, PlayerPrefs.GetInt("CustomSkin2"));

        PlayMenu();
        Assert.Equal(1, PlayerPrefs.GetInt("CustomItem0"));
        // Opening the menu unlocks CustomItem0 and reports the placeholder achievement as 4. The
        // theory below fits a value of stars × 100 / 75, rounded: 3 stars give 4.
        Assert.Equal(4, Social.Reported["ACHIEVEMENT_ID_PLACEHOLDER"]);
        var log = new StringWriter();
        var console = Console.Out;
        // Console.Out is swapped for a StringWriter only while the button runs, so its "id:
        // percent%" lines can be searched.
        Console.SetOut(log);
        Scenes.menu.Button("Achievements").Trigger();
        Console.SetOut(console);
        Assert.Contains("ACHIEVEMENT_ID_THERE_NO_EGGS: 100%", log.ToString());
    }

    [Theory]
    [InlineData(1, "", -1)]
    [InlineData(10, "", 13)]
    [InlineData(11, "CustomItem1", 15)]
    [InlineData(26, "CustomItem1 CustomItem2 CustomSkin1", 35)]
    [InlineData(61, "CustomItem1 CustomItem2 CustomSkin1 CustomItem3 CustomItem4 CustomSkin3", 81)]
    [InlineData(75, "CustomItem1 CustomItem2 CustomSkin1 CustomItem3 CustomItem4 CustomSkin3 CustomItem9", 100)]
    public void StarTotalsUnlockRewardsAndReportAPercentage(int stars, string unlocked, int percent)
    {
        // Stars are saved three per level starting at level 1, and the last level takes what is
        // left. For example, 26 stars give levels 1 to 8 three each (24) and level 9 two.
        for (int level = 1; stars > 0; level++, stars -= 3)
            Data.SaveData(level, true, Math.Min(stars, 3));
        // Only a Levels scene built by LevelSelection is played, so any rewards come from level
        // selection alone.
        Host.Play(new (string, Action)[] { ("Levels", () => Scenes.LevelSelection(25)) });
        Host.Frame();
        var rewards = new[] { "CustomItem1", "CustomItem2", "CustomSkin1", "CustomItem3", "CustomItem4", "CustomSkin3", "CustomItem9" };
        // Each row lists the rewards unlocked at that total: none at 10, CustomItem1 at 11, and so
        // on up to CustomItem9 at 75. CustomItem0 is set in every case.
        Assert.Equal(unlocked, string.Join(" ", rewards.Where(key => PlayerPrefs.GetInt(key) == 1)));
        Assert.Equal(1, PlayerPrefs.GetInt("CustomItem0"));
        // A percent of -1 in a row means no report. With one star Social.Reported stays empty,
        // even though the fitted formula would give 1.
        if (percent < 0)
            Assert.Empty(Social.Reported);
        else
            Assert.Equal(percent, Social.Reported["ACHIEVEMENT_ID_PLACEHOLDER"]);
    }

    [Fact]
    public void SavedProgressSetsTheLevelIcons_ALongPressLoadsNothingButTheNextTapLoads()
    {
        Data.SaveData(1, true, 3);
        var levels = PlayMenu().Levels;
        LevelList first = levels.levelList[0], second = levels.levelList[1];
        // Level 1 saved with three stars shows ThreeStars, unlocks level 2 and gives TotalStars 3
        // and LastScene 2.
        Assert.Equal("ThreeStars", first.Stats.sprite.name);
        Assert.True(second.unlocked);
        Assert.True(second.Stats.gameObject.activeSelf);
        Assert.Equal("LevelUnlocked", second.LevelObject.sprite.name);
        Assert.Equal((3f, 2), (levels.TotalStars, levels.LastScene));
        // A 13-frame hold on level 2 loads nothing. A 5-frame tap on the same icon then loads
        // scene 2.
        Tap(second.LevelObject, 13);
        Assert.Equal(0, SceneIndex);
        Tap(second.LevelObject, 5);
        Assert.Equal(2, SceneIndex);
    }

    [Theory]
    [InlineData(1, "OneStar")]
    [InlineData(2, "TwoStars")]
    public void OneOrTwoSavedStarsPickTheirSprite(int stars, string sprite)
    {
        Data.SaveData(1, true, stars);
        // One saved star picks OneStar and two pick TwoStars.
        Assert.Equal(sprite, PlayMenu().Levels.levelList[0].Stats.sprite.name);
    }

    [Fact]
    public void LockedLevelsLoadNothing_LevelTriggerLoadsAnUnlockedOne()
    {
        var levels = PlayMenu().Levels.levelList;
        // With no saves, level 2 shows no stars and the LevelLocked sprite, and tapping it loads
        // nothing.
        Assert.False(levels[1].Stats.gameObject.activeSelf);
        Assert.Equal("LevelLocked", levels[1].LevelObject.sprite.name);
        Tap(levels[1].LevelObject, 2);
        var triggers = Scenes.menu.Buttons.Where(button => button.TriggerName == "LevelTrigger").ToList();
        // The second LevelTrigger button (locked) loads nothing, and the first loads scene 1.
        triggers[1].Trigger();
        Host.Frame();
        Assert.Equal(0, SceneIndex);
        triggers[0].Trigger();
        Host.Frame();
        Assert.Equal(1, SceneIndex);
    }

    [Fact]
    public void LevelButtonsLoadTheirScenesOnAClick()
    {
        PlayLevel();
        Host.Press("Pause");
        Click(Find("ToMenu"));
        // ToMenu resets timeScale to 1 after the pause and loads scene 0.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, SceneIndex);

        var select = Scenes.Make("Select", 0, 0).AddComponent<SelectLevel>();
        select.level = 2;
        // A SelectLevel with level 2 loads its scene on a Mouse0 press, with no OnMouseEnter
        // first.
        Host.Press("Mouse0");
        Assert.Equal(2, SceneIndex);

        Host.Play(Scenes.Build, 3);
        Host.Frame();
        Find("Back").GetComponent<LevelButtonMain>().BlackOn = 0.5f;
        // With BlackOn set to 0.5, clicking Back makes no BlackIn. With 1 it makes one and plays
        // Click.
        Click(Find("Back"));
        Assert.Null(Find("BlackIn"));
        Find("Back").GetComponent<LevelButtonMain>().BlackOn = 1;
        Click(Find("Back"));
        Assert.True(Find("BlackIn"));
        Assert.True(Played("Click"));
        Host.Frame(23);
        // The scene stays at 3 for 23 frames and changes to 0 two frames later.
        Assert.Equal(3, SceneIndex);
        Host.Frame(2);
        Assert.Equal(0, SceneIndex);
    }

    [Fact]
    public void ArrowsMoveTheSelection_SubmitOpensOptions_CancelReturns()
    {
        var keys = PlayMenu().Keys;
        var first = keys.TargetButton.GetComponent<Animator>();
        Input.SetAxis("Vertical", -1);
        // Vertical -1 moves the selection one step at once, setting UnSelect on the old button and
        // Select on the new one.
        Host.Frame();
        Assert.Equal("Levels", keys.TargetButton.name);
        Assert.True(first.GetBool("UnSelect") && keys.TargetButton.GetComponent<Animator>().GetBool("Select"));
        Host.Frame(5);
        // Holding the axis repeats the move: still Levels after 6 frames, Options by frame 16.
        Assert.Equal("Levels", keys.TargetButton.name);
        Host.Frame(10);
        Assert.Equal("Options", keys.TargetButton.name);
        Input.SetAxis("Vertical", 1);
        Host.Frame(11);
        // Holding up for 11 frames goes back to Levels, and holding down for 11 reaches Options
        // again before Submit.
        Assert.Equal("Levels", keys.TargetButton.name);
        Input.SetAxis("Vertical", -1);
        Host.Frame(11);
        Input.SetAxis("Vertical", 0);
        Host.Press("Submit");
        // Submit on Options opens the submenu, selects OptionsButton and sets ToOptions. Cancel
        // returns to MainButton.
        Assert.True(keys.SubMenu);
        Assert.Same(keys.OptionsButton, keys.TargetButton);
        Assert.True(keys.ButtonsAnimator.GetBool("ToOptions"));
        Host.Press("Cancel");
        Assert.False(keys.SubMenu);
        Assert.Same(keys.MainButton, keys.TargetButton);
    }

    [Fact]
    public void SubmenusSelectTheirFirstButton_LeftAndRightMove_BackButtonsAndCancelReturn()
    {
        var menu = PlayMenu();
        var keys = menu.Keys;
        menu.Button("Levels").Trigger();
        // The Levels button selects LevelButton and shows LevelsTarget.
        Assert.Same(keys.LevelButton, keys.TargetButton);
        Assert.True(keys.LevelsTarget.GetBool("Show"));
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        // Horizontal right moves to LevelButton's ButtonRight, and 11 frames of left return to
        // LevelButton.
        Assert.Same(keys.LevelButton.GetComponent<MenuButton>().ButtonRight, keys.TargetButton);
        Input.SetAxis("Horizontal", -1);
        Host.Frame(11);
        Input.SetAxis("Horizontal", 0);
        Assert.Same(keys.LevelButton, keys.TargetButton);
        Host.Press("Cancel");
        // Both Cancel and BackLVL return the selection to MainButton. Cancel also sets Hide.
        Assert.Same(keys.MainButton, keys.TargetButton);
        Assert.True(keys.LevelsTarget.GetBool("Hide"));
        menu.Button("Levels").Trigger();
        menu.Button("BackLVL").Trigger();
        Assert.Same(keys.MainButton, keys.TargetButton);

        menu.Button("Controls").Trigger();
        Assert.Same(keys.ControlsButton, keys.TargetButton);
        Host.Frame();
        // Controls starts a demo that includes a Spring object.
        Assert.True(Find("Spring"));
        // DemoBoy reaching ControlsExit returns the selection to MainButton and removes the
        // Spring.
        Host.Trigger(menu.ControlsExit, Find("DemoBoy"));
        Host.Frame();
        Assert.Same(keys.MainButton, keys.TargetButton);
        Assert.Null(Find("Spring"));
        menu.Button("Controls").Trigger();
        menu.Button("BackCtrl").Trigger();
        Assert.Same(keys.MainButton, keys.TargetButton);
        Host.Frame();
        // After BackCtrl, DemoBoy is gone by the next frame.
        Assert.Null(Find("DemoBoy"));

        menu.Button("ToCustom").Trigger();
        Assert.Same(keys.CustomButton, keys.TargetButton);
        // ToCustom selects CustomButton inside a submenu, and BackOptions leaves the submenu.
        menu.Button("BackOptions").Trigger();
        Assert.False(keys.SubMenu);
        Assert.Same(keys.MainButton, keys.TargetButton);
    }

    [Fact]
    public void ButtonsStartOnceQuitSetTheScreenAndVolumeAndLoadScenes()
    {
        var menu = PlayMenu();
        menu.Button("HD").Trigger();
        // HD and FullHD each set their resolution and fullscreen. Volume sets the listener volume
        // to 0.5.
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        menu.Button("FullHD").Trigger();
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        menu.Button("Volume").Trigger();
        Assert.Equal(0.5f, AudioListener.volume);
        var exit = Scenes.Make("Exit", 0, 0);
        exit.AddComponent<Exit>();
        Host.Press("Mouse0");
        // A bare Mouse0 press does not quit; a click that starts with OnMouseEnter does.
        Assert.False(Application.quitRequested);
        Click(exit);
        Assert.True(Application.quitRequested);
        menu.Button("Start_Game").Trigger();
        menu.Button("Start_Game").Trigger();
        // Start_Game triggered twice plays Click only once and loads scene 1, so the second
        // trigger does nothing.
        Assert.Single(AudioSource.OneShots, clip => clip.name == "Click");
        Host.Frame();
        Assert.Equal(1, SceneIndex);

        menu = PlayMenu();
        menu.Button("Exit_Game").Trigger();
        Assert.True(Application.quitRequested);
        menu.Button("Credits").Trigger();
        Host.Frame();
        // Credits loads Menu_About. A ToMainMenu button made there gets one frame to set up, then
        // returns to scene 0.
        Assert.Equal("Menu_About", SceneManager.GetActiveScene().name);
        var home = Scenes.Make("Home", 0, 0);
        home.AddComponent<Animator>();
        var toMainMenu = home.AddComponent<MenuButton>();
        toMainMenu.TriggerName = "ToMainMenu";
        Host.Frame();
        toMainMenu.Trigger();
        Host.Frame();
        Assert.Equal(0, SceneIndex);
    }

    [Fact]
    public void SkinsAndAttachmentsCycle_TheNextLevelStartsWithThem()
    {
        // Only CustomSkin2 and CustomItem1 are unlocked here.
        PlayerPrefs.SetInt("CustomSkin2", 1);
        PlayerPrefs.SetInt("CustomItem1", 1);
        var menu = PlayMenu();
        var keys = menu.Keys;
        var nextSkin = menu.Button("NextSkin");
        nextSkin.Trigger();
        Host.Frame();
        // NextSkin moves to skin 1, which is locked, so the preview shows Unknown and the
        // condition text reads "25 stars".
        Assert.Equal("Unknown", keys.CandyBoyPreview.sprite.name);
        Assert.Equal("25 stars", Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        nextSkin.Trigger();
        Host.Frame();
        Assert.Null(Find("Condition"));
        // The next NextSkin reaches the unlocked skin 2. The condition text goes away, CandyBoy
        // and Global.Skin switch, and currentSkin 2 is saved.
        Assert.Equal("Skin2", keys.CandyBoyPreview.sprite.name);
        Assert.Equal("Skin2", keys.CandyBoy.name);
        Assert.Same(keys.CustomSkin[2], Global.Skin);
        Assert.Equal(2, PlayerPrefs.GetInt("currentSkin"));
        menu.Button("NextAtt").Trigger();
        // NextAtt reaches unlocked attachment 1, sets Global.Att and CandyBoy's sprite, and saves
        // currentAtt 1.
        Assert.Same(keys.CustomAtt[1], Global.Att);
        Assert.Same(keys.CustomAtt[1], keys.CandyBoy.GetComponent<BallChar>().CustomObj.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("currentAtt"));

        menu.Button("Start_Game").Trigger();
        Host.Frame(2);
        // The level started from the menu uses the chosen Skin2 and Att1.
        var ball = Player.GetComponent<BallChar>();
        Assert.Equal("Skin2", ball.name);
        Assert.Equal("Att1", ball.CustomObj.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheMenuRestoresTheSavedChoice_CyclesWrap_LockedEntriesChangeNothing_KBOYPicksOnce()
    {
        PlayerPrefs.SetInt("CustomSkin3", 1);
        PlayerPrefs.SetInt("CustomItem2", 1);
        PlayerPrefs.SetInt("currentSkin", 3);
        PlayerPrefs.SetInt("currentAtt", 2);
        var menu = PlayMenu();
        var keys = menu.Keys;
        // The saved choice of skin 3 and attachment 2, both unlocked, is restored into CandyBoy,
        // the previews, Global.Skin and Global.Att.
        Assert.Equal("Skin3", keys.CandyBoy.name);
        Assert.Equal("Att2", keys.CandyBoy.GetComponent<BallChar>().CustomObj.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(("Skin3", "Att2"), (keys.CandyBoyPreview.sprite.name, keys.CandyAttPreview.sprite.name));
        Assert.Equal(("Skin3", "Att2"), (Global.Skin.name, Global.Att.name));

        menu.Button("NextSkin").Trigger();
        // NextSkin from 3 wraps around to 0.
        Assert.Equal("Skin0", keys.CandyBoy.name);
        menu.Button("PrewSkin").Trigger();
        menu.Button("PrewSkin").Trigger();
        // Going back twice from 0 gives 3 and then 2. Skin 2 is locked, so its preview is Unknown
        // and Global.Skin stays Skin3.
        Assert.Equal(2, keys.currentSkin);
        Assert.Equal("Unknown", keys.CandyBoyPreview.sprite.name);
        Assert.Equal("Skin3", Global.Skin.name);
        menu.Button("PrewAtt").Trigger();
        // Attachment 1 is locked, so Global.Att stays Att2. Going back from 0 wraps to 9, and
        // going forward from 9 wraps to 0.
        Assert.Equal("Unknown", keys.CandyAttPreview.sprite.name);
        Assert.Equal("Att2", Global.Att.name);
        menu.Button("PrewAtt").Trigger();
        Assert.Equal("Att0", Global.Att.name);
        menu.Button("PrewAtt").Trigger();
        Assert.Equal(9, keys.currentAtt);
        menu.Button("NextAtt").Trigger();
        Assert.Equal(0, keys.currentAtt);

        var pick = Scenes.Make("KBoy", 0, 0);
        pick.AddComponent<KBOY>().KBOYgbj = keys.CustomSkin[1];
        // A click on KBOY sets Global.Skin to CustomSkin[1] and changes the object's scale.x to 2
        // and position y to 0.5.
        Click(pick);
        Assert.Same(keys.CustomSkin[1], Global.Skin);
        Assert.Equal((2f, 0.5f), (pick.transform.localScale.x, pick.transform.position.y));
        Click(pick);
        // A second click leaves the scale and height as they were, so the change happens only
        // once.
        Assert.Equal((2f, 0.5f), (pick.transform.localScale.x, pick.transform.position.y));
    }

    [Fact]
    public void PauseStopsTimeAndRestartWhilePausedGoesToAnUnpausedMainMenu()
    {
        PlayLevel();
        Host.Press("Pause");
        // Pause sets timeScale to 0 and shows PauseMenu. Pausing again restores timeScale and
        // removes the menu.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("PauseMenu"));
        Host.Press("Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseMenu"));
        Host.Press("Pause");
        Host.Press("Restart");
        // Restart while paused loads scene 0, and timeScale is back at 1 after one frame.
        Assert.Equal(0, SceneIndex);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartWhileRunningReloads_ContinueResumes_ReplayReloadsUnpaused()
    {
        var level = PlayLevel();
        Host.Press("Restart");
        // Restart while running reloads level 1 as a new Level.
        Assert.NotSame(level, Scenes.level);
        Assert.Equal(1, SceneIndex);
        Host.Frame();
        Host.Press("Pause");
        Click(Find("Continue"));
        // Continue resumes with timeScale 1 and hides the pause menu. Replay reloads the level
        // unpaused.
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PauseMenu"));
        level = Scenes.level;
        Host.Press("Pause");
        Click(Find("Replay"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(level, Scenes.level);
    }

    [Fact]
    public void PauseScriptShowsAndHidesAndItsRestartLeavesOnlyWhilePaused()
    {
        Host.Play(Scenes.Build, 3);
        var pause = Scenes.Make("Pause", 0, 0);
        var animator = pause.AddComponent<Animator>();
        pause.AddComponent<Pause>();
        Host.Frame();
        Host.Press("Restart");
        // The Pause script on its own in scene 3: Restart while not paused stays in scene 3.
        Assert.Equal(3, SceneIndex);
        Host.Press("Pause");
        Assert.True(animator.GetBool("Show"));
        // Pausing sets Show, stops time and frees and shows the cursor. Unpausing sets Hide,
        // restores time, and locks and hides the cursor.
        Assert.Equal((0f, CursorLockMode.None, true), (Time.timeScale, Cursor.lockState, Cursor.visible));
        Host.Press("Pause");
        Assert.True(animator.GetBool("Hide"));
        Assert.Equal((1f, CursorLockMode.Locked, false), (Time.timeScale, Cursor.lockState, Cursor.visible));
        Host.Press("Pause");
        Assert.True(Cursor.visible);
        Host.Press("Restart");
        // After pausing again, Restart loads scene 0.
        Assert.Equal(0, SceneIndex);
    }
}
