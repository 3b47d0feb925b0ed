using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void OnScreenButtonsRunAfterTheCooldownAndJumpStartsFromTheGround()
    {
        // Host.Play runs no frame, so the button can be held down before the start cooldown
        // begins, and the cooldown can be watched from its first frame.
        Host.Play(Scenes.Build, 1);
        var rig = Scenes.level.Player.GetComponent<Rigidbody2D>();
        CrossPlatformInputManager.SetButtonDown("HorizontalL");
        Host.Frame(2);
        // After two frames the cooldown is still running, so the held left button has not moved
        // the player yet.
        Assert.Equal(0, rig.velocity.x);
        Host.Frame(8);
        // Eight frames later the left button gives full speed -10, and localScale.x turns to -1 so
        // the player faces left.
        Assert.Equal(-10, rig.velocity.x);
        Assert.Equal(-1, rig.transform.localScale.x);
        // Right wins while both are held.
        CrossPlatformInputManager.SetButtonDown("HorizontalR");
        Host.Frame();
        // Speed and facing are compared as one tuple, so a failure shows both values at once.
        Assert.Equal((10f, 1f), (rig.velocity.x, rig.transform.localScale.x));
        CrossPlatformInputManager.SetButtonUp("HorizontalL");
        CrossPlatformInputManager.SetButtonUp("HorizontalR");
        // A jump clears the fall speed first.
        rig.velocity = new Vector2(0, -5);
        Host.Press("Jump");
        // The expected 13.6 does not depend on the -5 set above, which is what shows the fall
        // speed was cleared. It is compared to three decimals because it is a computed float.
        Assert.Equal(13.6f, rig.velocity.y, 3);
    }

    [Fact]
    public void NoJumpWhilePausedWithinHalfASecondOrInTheAir()
    {
        PlayLevel();
        var rig = Player.GetComponent<Rigidbody2D>();
        Host.Press("Pause");
        // While paused, Jump leaves the vertical speed at 0. After the second Pause the same press
        // jumps.
        Host.Press("Jump");
        Assert.Equal(0, rig.velocity.y);
        Host.Press("Pause");
        Host.Press("Jump");
        Assert.Equal(13.6f, rig.velocity.y, 3);
        rig.velocity = new Vector2(0, 0);
        rig.transform.position = new Vector3(0, 0, 0);
        // Input.Press holds Jump down without running a frame. The player is put back at the
        // origin on the ground.
        Input.Press("Jump");
        Host.Frame(20);
        // Twenty frames after the last jump the held key still gives no jump. By 26 frames it
        // does, so the half-second limit ends between these counts.
        Assert.Equal(0, rig.velocity.y);
        Host.Frame(6);
        Assert.Equal(13.6f, rig.velocity.y, 3);
        rig.velocity = new Vector2(0, 0);
        // At height 5 the player is in the air, and 30 frames with Jump still held give no jump.
        rig.transform.position = new Vector3(0, 5, 0);
        Host.Frame(30);
        Assert.Equal(0, rig.velocity.y);
    }

    [Fact]
    public void AfterSubmitTheTiltDrivesThePlayerUnlessMovementIsLocked()
    {
        PlayLevel();
        var ball = Player.GetComponent<BallChar>();
        var rig = ball.GetComponent<Rigidbody2D>();
        Host.Press("Submit");
        // Submit removes the on-screen TouchControls object.
        Assert.Null(Find("TouchControls"));
        ball.LockMove = true;
        Input.SetAxis("Horizontal", 0.5f);
        Host.Frame();
        // With LockMove set, a tilt of 0.5 does not move the player.
        Assert.Equal(0, rig.velocity.x);
        // A held touch direction frees the player; the tilt, not the button, then drives it.
        CrossPlatformInputManager.SetButtonDown("HorizontalL");
        Host.Frame(2);
        // The speed of 5 matches the 0.5 tilt times the full speed 10 from the first test, not the
        // button's -10.
        Assert.Equal(5, rig.velocity.x);
    }

    [Fact]
    public void TheChosenSkinReplacesThePlayerAndTheCameraFollowsIt()
    {
        // Skin and Att are set before Host.Play so that the level start sees them. The skin prefab
        // is a player object named Skin.
        Global.Skin = Host.Prefab(Scenes.Player("Skin", 0, 0));
        Global.Att = new Sprite { name = "Hat" };
        Host.Play(Scenes.Build, 1);
        var scenePlayer = Scenes.level.Player;
        // The scene player is moved before the first frame to check that the skin appears where it
        // stood, at x 3.
        scenePlayer.transform.position = new Vector3(3, 1, 0);
        Host.Frame();
        var follow = Scenes.level.Camera.GetComponent<newcam>();
        var ball = follow.target.GetComponent<BallChar>();
        // Assert.False on a GameObject uses its bool conversion, which is false once the object is
        // destroyed.
        Assert.False(scenePlayer);
        Assert.Equal("Skin", ball.name);
        Assert.Equal(3, ball.transform.position.x);
        Assert.Same(Global.Att, ball.CustomObj.GetComponent<SpriteRenderer>().sprite);
        Assert.True(follow.TouchControlObjV);
        // The counter starts at 0 of the level's three coins.
        Assert.Equal("0/3", ball.Coins_UI.text);
        Assert.Equal(3, follow.transform.position.x);
        ball.transform.position = new Vector3(6, 2, 0);
        // After 100 frames of following, the camera reaches x 6 to two decimals. Its y settles at
        // 2.65, which is 0.65 above the player's 2, and z stays at -10.
        Host.Frame(100);
        Assert.Equal(6, follow.transform.position.x, 2);
        Assert.Equal(2.65f, follow.transform.position.y, 2);
        Assert.Equal(-10, follow.transform.position.z);

        var view = follow.GetComponent<Camera>().rect;
        // On the 16:9 screen from GameTest the viewport is 0.9 wide with an x offset of 0.05, so
        // there is a 0.05 margin on each side.
        Assert.Equal(0.05f, view.x, 3);
        Assert.Equal(0.9f, view.width, 3);
        var music = follow.GetComponent<AudioSource>();
        Assert.Equal("StartSong", music.clip.name);
        Host.Frame(100);
        // The first clip is StartSong. After 100 more frames MiddleSong plays and loops.
        Assert.Equal("MiddleSong", music.clip.name);
        Assert.True(music.loop && music.isPlaying);
    }

    [Fact]
    public void WithoutASkinThePlayerStays_ThreeSavedStarsHideTheCounter_NoTouchControlNoButtons_FourByThreeLetterboxes()
    {
        // Three saved stars for level 1 are expected to remove the coin counter, which Coins_UI
        // being false confirms below.
        PlayerPrefs.SetInt("startsCount1", 3);
        Screen.SetResolution(1024, 768, false);
        Host.Play(Scenes.Build, 1);
        var level = Scenes.level;
        // TouchControl is turned off before the first frame, so the on-screen buttons are never
        // made.
        level.Camera.GetComponent<newcam>().TouchControl = false;
        Host.Frame();
        Assert.Null(Find("TouchControls"));
        Assert.Same(level.Player, Player);
        Assert.False(Player.GetComponent<BallChar>().Coins_UI);
        var view = level.Camera.GetComponent<Camera>().rect;
        // On a 4:3 screen the full width is kept and the height is letterboxed: 0.083 + 0.833 +
        // 0.083 is about 1.
        Assert.Equal((0f, 1f), (view.x, view.width));
        Assert.Equal(0.833f, view.height, 3);
        Assert.Equal(0.083f, view.y, 3);
    }

    [Fact]
    public void CoinsCountToThreeAndFinishSavesThreeStarsAndLoadsTheNextLevel()
    {
        // Only one frame runs, which is enough for the counter to exist before the coins are
        // taken.
        var level = PlayLevel(1);
        var counter = Player.GetComponent<BallChar>().Coins_UI;
        Host.Trigger(level.Coins[0], Player);
        Host.Frame();
        Assert.Equal("1/3", counter.text);
        // A taken coin object is destroyed.
        Assert.False(level.Coins[0]);
        Host.Trigger(level.Coins[1], Player);
        Host.Frame();
        Assert.Equal("2/3", counter.text);
        Host.Trigger(level.Coins[2], Player);
        Host.Frame();
        // The third coin removes the counter instead of showing 3/3.
        Assert.False(counter);

        Host.Trigger(Player, level.Finish);
        // The finish saves isFinished1 and three stars, then starts the BlackOut fade.
        Assert.True(PlayerPrefsX.GetBool("isFinished1"));
        Assert.Equal(3, PlayerPrefs.GetInt("startsCount1"));
        Assert.True(BlackOut.GetBool("EndScene"));
        Host.Frame(14);
        // The scene stays at 1 for 14 frames of the fade and is 2 after two more frames.
        Assert.Equal(1, SceneIndex);
        Host.Frame(2);
        Assert.Equal(2, SceneIndex);
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 2)]
    public void FewerCoinsSaveFewerStars(int coins, int stars)
    {
        var level = PlayLevel(1);
        foreach (var coin in level.Coins.Take(coins))
            Host.Trigger(coin, Player);
        Host.Trigger(Player, level.Finish);
        // Taking one or two of the three coins saves that many stars.
        Assert.Equal(stars, PlayerPrefs.GetInt("startsCount1"));
        // No achievement is reported for a finish with fewer than three coins.
        Assert.Empty(Social.Reported);
    }

    [Fact]
    public void LandingOnABeeBouncesAndADeathObjectKillsAndReloadsTheLevel()
    {
        var level = PlayLevel();
        var player = Player;
        // Putting the player one unit above the bee makes the contact come from above. The bee is
        // destroyed and the player bounces up at 8.
        player.transform.position = level.Bee.transform.position + new Vector3(0, 1, 0);
        Host.Collide(player, level.Bee);
        Host.Frame();
        Assert.False(level.Bee);
        Assert.True(player);
        Assert.Equal(8, player.GetComponent<Rigidbody2D>().velocity.y, 3);

        Host.Collide(player, level.Spikes);
        Host.Frame(2);
        // Two frames after touching the spikes the player is gone and a DeathObj is left in its
        // place. The fade starts and the Lose sound plays.
        Assert.False(player);
        Assert.True(Find("DeathObj"));
        Assert.True(BlackOut.GetBool("EndScene"));
        Assert.True(Played("Lose"));
        Host.Frame(30);
        // The reload keeps the same Level for 30 frames. A new one exists 15 frames later, still
        // in scene 1.
        Assert.Same(level, Scenes.level);
        Host.Frame(15);
        Assert.NotSame(level, Scenes.level);
        Assert.Equal(1, SceneIndex);
    }

    [Fact]
    public void ABeeMetFromTheSideKills_NothingKillsAfterFinish_BeesTurnAtWaypoints()
    {
        var level = PlayLevel();
        var bee = level.Bee.GetComponent<Rigidbody2D>();
        // The bee starts moving left at -2.
        Assert.Equal(-2, bee.velocity.x);
        // A waypoint trigger reverses the bee to +2, and its scale.x of -1 makes it face the new
        // way.
        Host.Trigger(level.Bee, Scenes.Solid(Scenes.Make("WP", -5, 0, "WP")));
        Host.Frame();
        Assert.Equal(2, bee.velocity.x);
        Assert.Equal(-1, bee.transform.localScale.x);
        // Meeting the bee without being above it destroys the player and leaves the bee alive.
        Host.Collide(Player, level.Bee);
        Host.Frame();
        Assert.False(level.Player);
        Assert.True(level.Bee);

        // After the finish trigger on a fresh level, neither the bee nor the spikes kill the
        // player.
        level = PlayLevel();
        Host.Trigger(Player, level.Finish);
        Host.Collide(Player, level.Bee);
        Host.Collide(Player, level.Spikes);
        Host.Frame();
        Assert.True(level.Player);
    }

    [Fact]
    public void WaterFallsToDeathAndAFishLeapsPointsDownAndDiesOnAClick()
    {
        var level = PlayLevel();
        var water = Scenes.Solid(Scenes.Make("Water", 0, 3));
        water.AddComponent<WaterDestoyobj>();
        Host.Collide(water, Player);
        Host.Frame();
        // The water survives touching the player but is destroyed by touching the spikes object.
        Assert.True(water);
        Host.Collide(water, level.Spikes);
        Host.Frame();
        Assert.False(water);

        var fish = Scenes.Solid(Scenes.Make("Fish", 2, -2));
        var leaper = fish.AddComponent<Fish>();
        // The Fish is wired by hand with a rigidbody, force 500 and a FishDead prefab to spawn.
        leaper.rig = fish.AddComponent<Rigidbody2D>();
        leaper.force = 500;
        leaper.FishDead = Host.Prefab(Scenes.Make("FishDead", 0, 0)).transform;
        Host.Collide(fish, Player);
        // Meeting the player does not launch the fish. Meeting the spikes gives it vertical speed
        // 10.
        Assert.Equal(0, leaper.rig.velocity.y);
        Host.Collide(fish, level.Spikes);
        Assert.Equal(10, leaper.rig.velocity.y, 3);
        leaper.rig.velocity = new Vector2(0, -1);
        Host.Frame();
        // With a downward speed, localScale.y turns to -1 within one frame, so the fish points
        // down.
        Assert.Equal(-1, fish.transform.localScale.y);
        // Click sends OnMouseEnter and then a Mouse0 press, and the fish is replaced by a FishDead
        // copy.
        Click(fish);
        Assert.False(fish);
        Assert.True(Find("FishDead"));
    }

    [Fact]
    public void SpringWebTrapAndCustomItem()
    {
        var level = PlayLevel();
        var player = Player;
        var ball = player.GetComponent<BallChar>();
        var rig = player.GetComponent<Rigidbody2D>();
        var spring = Scenes.Solid(Scenes.Make("Spring", 2, -0.5f));
        spring.AddComponent<Animator>();
        spring.AddComponent<SpringUp>().JumpForce = 1000;
        var web = Scenes.Solid(Scenes.Make("Web", 1, 0));
        web.AddComponent<SpiderWeb>();
        var item = Scenes.Solid(Scenes.Make("CustomItem", 3, 0));
        var custom = item.AddComponent<CustomItem>();
        custom.ItemCode = 5;
        custom.Effect = Host.Prefab(Scenes.Make("Sparkle", 0, 0));
        // One frame runs before any contact so that the new objects are set up.
        Host.Frame();

        Host.Collide(player, spring);
        // JumpForce 1000 gives a vertical speed of 20 and sets the spring's Trigger parameter.
        Assert.Equal(20, rig.velocity.y, 3);
        Assert.True(spring.GetComponent<Animator>().GetBool("Trigger"));
        Host.Trigger(web, player);
        // Inside the web, maxSpeed and Jump_force drop to 3 and 400. Leaving the web sets them to
        // 6.5 and 680.
        Assert.Equal((3f, 400f), (ball.maxSpeed, ball.Jump_force));
        Host.Trigger(web, player, "OnTriggerExit2D");
        Assert.Equal((6.5f, 680f), (ball.maxSpeed, ball.Jump_force));
        Host.Trigger(item, player);
        Host.Frame();
        // Picking up the item with code 5 saves CustomItem5 = 1, destroys the item and plays
        // Special.
        Assert.Equal(1, PlayerPrefs.GetInt("CustomItem5"));
        Assert.False(item);
        Assert.True(Played("Special"));

        var follow = level.Camera.GetComponent<newcam>();
        var rock = Scenes.Make("Rock", 5, -40);
        var show = rock.AddComponent<CamCtrl>();
        show.Camera = level.Camera;
        show.rig = rig;
        var trap = Scenes.Solid(Scenes.Make("Trap", 5, 0));
        trap.AddComponent<Trap>().TrapObj = rock;
        // The trap lifts the rock from -40 to 0, stops the player's vertical speed and points the
        // camera at the rock.
        Host.Trigger(trap, player);
        Assert.Equal(0, rock.transform.position.y);
        Assert.Equal(0, rig.velocity.y);
        Assert.Same(rock.transform, follow.target);
        Host.Frame(29);
        // The trap object is gone by frame 29, while the camera still follows the rock. It is back
        // on the player two frames later.
        Assert.False(trap);
        Assert.Same(rock.transform, follow.target);
        Host.Frame(2);
        Assert.Same(player.transform, follow.target);
    }

    [Fact]
    public void ACollectedItemIsGoneAtTheNextLoad_EffectsExpire_APortalLoadsItsScene()
    {
        var level = PlayLevel();
        // CustomItem5 is marked as collected before this item is made, so the item is expected to
        // remove itself within two frames.
        PlayerPrefs.SetInt("CustomItem5", 1);
        var item = Scenes.Make("CustomItem", 3, 0);
        item.AddComponent<CustomItem>().ItemCode = 5;
        Host.Trigger(level.Coins[0], Player);
        Host.Frame(2);
        Assert.False(item);
        Assert.True(Find("CoinEffect"));
        Host.Frame(25);
        // The coin effect disappears within 25 frames.
        Assert.Null(Find("CoinEffect"));

        var portal = Scenes.Solid(Scenes.Make("Portal", 8, 0));
        portal.AddComponent<CandyLandPortal>().Scene = 3;
        Host.Trigger(portal, Player);
        // The portal with Scene = 3 uses the same fade as the finish: scene 1 for 14 frames, then
        // scene 3.
        Assert.True(BlackOut.GetBool("EndScene"));
        Host.Frame(14);
        Assert.Equal(1, SceneIndex);
        Host.Frame(2);
        Assert.Equal(3, SceneIndex);
    }
}
