using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    static void Tap(SpriteRenderer level, int frames)
    {
        Input.mousePosition = Scenes.ScreenPoint(level.transform.position);
        Input.Press("Mouse0");
        Host.Frame(frames);
        Input.Release("Mouse0");
        Host.Frame();
    }

    [Fact]
    public void J8_ArrowsMoveTheSelection_SubmitOpensOptions_CancelReturns()
    {
        var keys = PlayMenu().Keys;
        Input.SetAxis("Vertical", -1);
        Host.Frame();
        Assert.Equal("Levels", keys.TargetButton.name);
        Host.Frame(5);
        Assert.Equal("Levels", keys.TargetButton.name);
        Host.Frame(10);
        Assert.Equal("Options", keys.TargetButton.name);
        Input.SetAxis("Vertical", 0);
        Press("Submit");
        Assert.True(keys.SubMenu);
        Assert.Same(keys.OptionsButton, keys.TargetButton);
        Assert.True(keys.ButtonsAnimator.GetBool("ToOptions"));
        Press("Cancel");
        Assert.False(keys.SubMenu);
        Assert.Same(keys.MainButton, keys.TargetButton);
    }

    [Fact]
    public void J8_SubmenusSelectTheirFirstButtonAndTheirBackButtonsReturn()
    {
        var menu = PlayMenu();
        var keys = menu.Keys;
        menu.Button("Levels").Trigger();
        Assert.Same(keys.LevelButton, keys.TargetButton);
        Assert.True(keys.LevelsTarget.GetBool("Show"));
        Input.SetAxis("Horizontal", 1);
        Host.Frame();
        Input.SetAxis("Horizontal", 0);
        Assert.Same(keys.LevelButton.GetComponent<MenuButton>().ButtonRight, keys.TargetButton);
        menu.Button("BackLVL").Trigger();
        Assert.Same(keys.MainButton, keys.TargetButton);
        Assert.True(keys.LevelsTarget.GetBool("Hide"));

        menu.Button("Controls").Trigger();
        Assert.Same(keys.ControlsButton, keys.TargetButton);
        Host.Frame();
        Assert.True(Find("Spring"));
        Host.Trigger(menu.ControlsExit, Find("DemoBoy"));
        Host.Frame();
        Assert.Same(keys.MainButton, keys.TargetButton);
        Assert.Null(Find("Spring"));

        menu.Button("ToCustom").Trigger();
        Assert.Same(keys.CustomButton, keys.TargetButton);
        menu.Button("BackOptions").Trigger();
        Assert.False(keys.SubMenu);
        Assert.Same(keys.MainButton, keys.TargetButton);
    }

    [Fact]
    public void J8_ButtonsStartOnceQuitSetTheScreenAndVolumeAndLoadScenes()
    {
        var menu = PlayMenu();
        menu.Button("HD").Trigger();
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        menu.Button("FullHD").Trigger();
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        menu.Button("Volume").Trigger();
        Assert.Equal(0.5f, AudioListener.volume);
        var exit = Scenes.Make("Exit", 0, 0);
        exit.AddComponent<Exit>();
        Press("Mouse0");
        Assert.False(Application.quitRequested);
        Click(exit);
        Assert.True(Application.quitRequested);
        menu.Button("Start_Game").Trigger();
        menu.Button("Start_Game").Trigger();
        Assert.Single(AudioSource.OneShots, clip => clip.name == "Click");
        Host.Frame();
        Assert.Equal(1, SceneIndex);

        menu = PlayMenu();
        menu.Button("Exit_Game").Trigger();
        Assert.True(Application.quitRequested);
        menu.Button("Credits").Trigger();
        Host.Frame();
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
}
