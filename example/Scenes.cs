// The build's scenes as the host holds them: each creates its objects from the project's classes and joins them
// as the scene would. Art and sound are blank placeholders: named sprites and clips.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of a level scene that the example touches or reports on directly.
/// </summary>
public class Level
{
    public GameObject Camera, Player, Finish, Bee, Spikes;
    public GameObject[] Coins;
}

/// <summary>
/// Handles into the main menu; Buttons keeps every MenuButton in the order Line made them.
/// </summary>
public class Menu
{
    public MenuKeyControl Keys;
    public LevelSelectionLogic Levels;
    public GameObject ControlsExit;
    public readonly List<MenuButton> Buttons = new List<MenuButton>();

    /// <summary>
    /// First throws when no button has the trigger; for a repeated trigger such as LevelTrigger it
    /// returns the one made first.
    /// </summary>
    public MenuButton Button(string trigger) => Buttons.First(button => button.TriggerName == trigger);
}

public static class Scenes
{
    /// <summary>What the scene loaded last created.</summary>
    public static Level level;
    /// <summary>
    /// Replaced on each MainMenu load; after another scene loads it still holds the old, destroyed
    /// objects.
    /// </summary>
    public static Menu menu;

    /// <summary>
    /// The array order is the build index that scripts load by: 0 MainMenu, 1 Level1, 2 Level2, 3
    /// Menu_About, and both levels come from the same code.
    /// </summary>
    public static readonly (string name, Action build)[] Build =
    {
        ("MainMenu", () => menu = MainMenu()),
        ("Level1", () => level = Level()),
        ("Level2", () => level = Level()),
        ("Menu_About", About),
    };

    /// <summary>
    /// With the stub's layer names this is layer 8, so the mask 1 &lt;&lt; 8 = 256 selects the
    /// ground alone.
    /// </summary>
    static readonly int Ground = LayerMask.NameToLayer("Ground");

    /// <summary>
    /// A new GameObject joins Host's object list at once, so it is part of the running scene unless
    /// it is later made a prefab.
    /// </summary>
    public static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Solid(GameObject go, float width = 1, float height = 1)
    {
        go.AddComponent<Collider2D>().size = new Vector2(width, height);
        return go;
    }

    /// <summary>Where a world point shows on the screen, in pixels, through the main camera.</summary>
    public static Vector3 ScreenPoint(Vector3 world)
    {
        Vector3 view = Camera.main.WorldToViewportPoint(world);
        return new Vector3(view.x * Screen.width, view.y * Screen.height, 0);
    }

    static Sprite Art(string name) => new Sprite { name = name };

    static AudioClip Clip(string name, float length = 0.5f) => new AudioClip { name = name, length = length };

    /// <summary>A prefab whose copy removes itself after half a second.</summary>
    static GameObject Effect(string name)
    {
        var effect = Host.Prefab(Make(name, 0, 0));
        effect.AddComponent<Destroy>().SecToDestroy = 0.5f;
        return effect;
    }

    /// <summary>
    /// Used for the level's player and, as prefabs, for the menu's demo boy and its skins.
    /// </summary>
    public static GameObject Player(string name, float x, float y)
    {
        var player = Solid(Make(name, x, y, "Player"));
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>().sprite = Art(name);
        var ball = player.AddComponent<BallChar>();
        // The player's box is one unit tall, so its bottom edge is at y - 0.5 and the ground check
        // sits 0.1 below it.
        ball.GroundCheck = Make("GroundCheck", x, y - 0.6f).transform;
        ball.CustomObj = Make("CustomObj", x, y + 0.4f).transform;
        ball.CustomObj.gameObject.AddComponent<SpriteRenderer>();
        // As children they move with the player, and when the player is made a prefab they count
        // as prefab parts too.
        ball.GroundCheck.parent = ball.CustomObj.parent = player.transform;
        ball.whatIsGround = 1 << Ground;
        // A prefab, so its DeathScript gets no Awake, Start or Update until a copy is made.
        var death = Host.Prefab(Make("DeathObj", 0, 0));
        death.AddComponent<DeathScript>().Sound_Lose = Clip("Lose");
        ball.DeathObj = death.transform;
        ball.EasterEff = Effect("EasterEff");
        ball.Sound_PickUpCoin = Clip("PickUpCoin");
        ball.Sound_Jump = Clip("Jump");
        ball.Sound_Special = Clip("Special");
        ball.Sound_EnemyJump = Clip("EnemyJump");
        return player;
    }

    public static Level Level()
    {
        var level = new Level { Player = Player("CandyBoy", 0, 0) };
        Make("BlackOut", 0, 0, "BlackOut").AddComponent<Animator>();
        Solid(Make("Ground", 0, -1), 100).layer = Ground;
        // Tagged MainCamera so that Camera.main and Report find it; like the menu's camera it sits
        // at z = -10.
        level.Camera = Make("Main Camera", 0, 0, "MainCamera");
        level.Camera.transform.position = new Vector3(0, 0, -10);
        level.Camera.AddComponent<Camera>();
        level.Camera.AddComponent<RatioLock>();
        level.Camera.AddComponent<AudioSource>();
        var music = level.Camera.AddComponent<MusicLoop>();
        music.StartSong = Clip("StartSong", 4);
        music.MiddleSong = Clip("MiddleSong", 30);
        var follow = level.Camera.AddComponent<newcam>();
        follow.target = level.Player.transform;
        follow.TouchControl = true;
        follow.TouchControlObj = Host.Prefab(Make("TouchControls", 0, 0));
        follow.PauseObject = PauseMenu().transform;
        follow.Coins_UI = Host.Prefab(Make("Coins_UI", 0, 0));
        var counter = Make("Coins_Text", 0, 0);
        // Starts at 0/3, matching the three coins below.
        counter.AddComponent<Text>().text = "0/3";
        // As a child of the Coins_UI prefab the text is copied with it, and Instantiate points the
        // copy's Coins_Text at the copied text rather than this one.
        counter.transform.parent = follow.Coins_UI.transform;
        follow.Coins_UI.AddComponent<Coins_UI>().Coins_Text = counter;
        var sparkle = Effect("CoinEffect");
        // Coins at x = 3, 5 and 7 on y = 0, ahead of the finish at x = 10; the bee at -4 and the
        // spikes at -8 lie behind the start.
        level.Coins = new[] { 3, 5, 7 }.Select(x => Solid(Make("Coin", x, 0))).ToArray();
        foreach (var coin in level.Coins)
            coin.AddComponent<Coin>().Effect = sparkle;
        level.Finish = Solid(Make("Finish", 10, 0));
        level.Bee = Solid(Make("Bee", -4, 0, "Enemy"));
        level.Bee.layer = LayerMask.NameToLayer("Enemy");
        var bee = level.Bee.AddComponent<Bee>();
        bee.rig = level.Bee.AddComponent<Rigidbody2D>();
        bee.speed = 2;
        bee.DeathObj = Effect("BeeDeath");
        level.Spikes = Solid(Make("Spikes", -8, -0.5f, "Death"));
        return level;
    }

    /// <summary>
    /// Replay and ToMenu share one Loading prefab, and their LoadPos is their own transform, which
    /// a copy of the pause menu remaps to the copied button.
    /// </summary>
    static GameObject PauseMenu()
    {
        var pause = Host.Prefab(Make("PauseMenu", 0, 0));
        var loading = Host.Prefab(Make("Loading", 0, 0));
        var resume = Make("Continue", 0, 1).AddComponent<GameButton_Continue>();
        resume.pauseObj = pause;
        var replay = Make("Replay", 0, 0).AddComponent<GameMenu_Replay>();
        replay.LoadObj = loading.transform;
        replay.LoadPos = replay.transform;
        var toMenu = Make("ToMenu", 0, -1).AddComponent<LevelButton>();
        toMenu.LoadObj = loading.transform;
        toMenu.LoadPos = toMenu.transform;
        // Each button becomes a child of the pause prefab, so it counts as a prefab part and stays
        // out of the live scene until the pause menu is copied.
        resume.transform.parent = replay.transform.parent = toMenu.transform.parent = pause.transform;
        return pause;
    }

    public static LevelSelectionLogic LevelSelection(int count)
    {
        var levels = Make("LevelSystem", 0, 0).AddComponent<LevelSelectionLogic>();
        var settings = new LevelSettings
        {
            LevelUnlocked = Art("LevelUnlocked"), LevelLocked = Art("LevelLocked"),
            OneStar = Art("OneStar"), TwoStars = Art("TwoStars"), ThreeStars = Art("ThreeStars"),
        };
        for (int i = 1; i <= count; i++)
        {
            // Icons stand 4 units apart: level 1 at x = -2 and level 2 at x = 2, each with its
            // stars one unit below as a child.
            var icon = Make("Level" + i, 4 * i - 6, 0).AddComponent<SpriteRenderer>();
            var stars = Make("Stars" + i, 4 * i - 6, -1).AddComponent<SpriteRenderer>();
            stars.transform.parent = icon.transform;
            // Only level 1 starts unlocked, and every entry shares one LevelSettings with its
            // sprites.
            levels.levelList.Add(new LevelList { LevelIndex = i, unlocked = i == 1, LevelObject = icon, Stats = stars, levelSettings = settings });
        }
        return levels;
    }

    public static Menu MainMenu()
    {
        var menu = new Menu();
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        Make("BlackOut", 0, 0, "BlackOut").AddComponent<Animator>();
        Solid(Make("Ground", 0, -3), 100).layer = Ground;
        menu.Levels = LevelSelection(2);
        // Keys and Levels must be set before any Line call, since Line reads menu.Keys and
        // menu.Levels for each button.
        var keys = menu.Keys = Make("KeyControl", 0, 0).AddComponent<MenuKeyControl>();
        keys.ButtonsAnimator = Make("Buttons", 0, 0).AddComponent<Animator>();
        keys.LevelsTarget = Make("LevelsPanel", 0, 0).AddComponent<Animator>();
        // Line returns the first button, so both MainButton and TargetButton start on Start_Game.
        keys.MainButton = keys.TargetButton = Line(menu, false, "Start_Game", "Levels", "Options", "Controls", "ToCustom", "Achievements", "Credits", "Exit_Game");
        keys.OptionsButton = Line(menu, false, "HD", "FullHD", "Volume", "BackOptions");
        keys.ControlsButton = Line(menu, false, "BackCtrl");
        // Left to right: one LevelTrigger per level, then BackLVL.
        keys.LevelButton = Line(menu, true, "LevelTrigger", "LevelTrigger", "BackLVL");
        keys.CustomButton = Line(menu, true, "NextSkin", "PrewSkin", "NextAtt", "PrewAtt");
        menu.Button("Volume").VolumeValue = 0.5f;
        // A level button sits at its level's screen point (pixels), which LevelTrigger turns back into the world.
        var levelButtons = menu.Buttons.Where(button => button.TriggerName == "LevelTrigger");
        // Zip pairs the two LevelTrigger buttons with the two entries in order and stops at the
        // shorter list, so level 1's icon at (-2, 0) places the first button.
        foreach (var (button, entry) in levelButtons.Zip(menu.Levels.levelList))
            button.transform.position = ScreenPoint(entry.LevelObject.transform.position);

        keys.TrBoy = Host.Prefab(Player("DemoBoy", 0, 0));
        keys.TrSpring = Host.Prefab(Solid(Make("Spring", 0, 0)));
        keys.TrSpring.AddComponent<Animator>();
        keys.TrSpring.AddComponent<SpringUp>().JumpForce = 900;
        keys.TrBoyPos = new Vector3(-6, -2, 0);
        keys.StrPos = new Vector3(-3, -2.5f, 0);
        menu.ControlsExit = Solid(Make("ControlsExit", 6, -2));
        menu.ControlsExit.AddComponent<CollideToMainUI>().KeyContrl = keys.gameObject;

        keys.CandyBoy = Make("CandyBoy", 0, 2);
        keys.CandyBoy.AddComponent<SpriteRenderer>().sprite = Art("CandyBoy");
        // Four skins and ten attachments, each matched by index with a condition prefab in an
        // array of the same length.
        keys.CustomSkin = Enumerable.Range(0, 4).Select(i => Host.Prefab(Player("Skin" + i, 0, 0))).ToArray();
        keys.CustomSkinCondition = new[] { "", "25 stars", "CandyLand", "60 stars" }.Select(Condition).ToArray();
        keys.CustomAtt = Enumerable.Range(0, 10).Select(i => Art("Att" + i)).ToArray();
        keys.CustomAttCondition = Enumerable.Range(0, 10).Select(i => Condition("Item " + i)).ToArray();
        keys.CandyBoyPreview = Make("SkinPreview", -3, 2).AddComponent<Image>();
        keys.CandyBoyCondition = Make("SkinCondition", -3, 1).AddComponent<Image>();
        keys.CandyAttPreview = Make("AttPreview", 3, 2).AddComponent<Image>();
        keys.CandyAttCondition = Make("AttCondition", 3, 1).AddComponent<Image>();
        keys.UnknowSprite = Art("Unknown");
        return menu;
    }

    /// <summary>A line of menu buttons, each the neighbour of the one before; returns the first.</summary>
    static GameObject Line(Menu menu, bool across, params string[] triggers)
    {
        MenuButton previous = null;
        foreach (var trigger in triggers)
        {
            var button = Make(trigger, 0, 0).AddComponent<MenuButton>();
            button.gameObject.AddComponent<Animator>();
            button.TriggerName = trigger;
            button.KeyControlObj = menu.Keys.gameObject;
            button.LevelSys = button.LevelSelect = menu.Levels.gameObject;
            button.Sound_Click = Clip("Click");
            // Across links a row by left and right, otherwise a column by up and down: for HD then
            // FullHD, HD.ButtonDown is FullHD and FullHD.ButtonUp is HD, and the ends get no
            // wrap-around link.
            if (previous && across)
            {
                previous.ButtonRight = button.gameObject;
                button.ButtonLeft = previous.gameObject;
            }
            else if (previous)
            {
                previous.ButtonDown = button.gameObject;
                button.ButtonUp = previous.gameObject;
            }
            menu.Buttons.Add(button);
            previous = button;
        }
        // This is the index of the first button of this call; with no triggers the index equals
        // Count and the call throws.
        return menu.Buttons[menu.Buttons.Count - triggers.Length].gameObject;
    }

    /// <summary>
    /// SkinCoinCondition holds the prefab's Text child, and a copy's TextObj is remapped to the
    /// copy's own child.
    /// </summary>
    static GameObject Condition(string coins)
    {
        var condition = Host.Prefab(Make("Condition", 0, 0));
        var label = Make("Text", 0, 0);
        label.transform.parent = condition.transform;
        var shown = condition.AddComponent<SkinCoinCondition>();
        shown.Coins = coins;
        shown.TextObj = label.AddComponent<Text>();
        return condition;
    }

    /// <summary>
    /// Menu_About has only this button and no camera or player, so Report prints just the scene,
    /// the time scale and the stars.
    /// </summary>
    static void About()
    {
        var back = Make("Back", 0, -3).AddComponent<LevelButtonMain>();
        back.Sound_Click = Clip("Click");
        back.BlackIn = Host.Prefab(Make("BlackIn", 0, 0)).transform;
        back.Button = back.transform;
        back.TimeToAction = 0.5f;
        back.BlackOn = 1;
    }
}
