/*
 * Pins down the rules the feature tests rest on: thresholds, toggles, timing windows and saved
 * values at their edges. Each fact sets PlayerPrefs or component fields before launching or
 * playing, then steps the engine. It checks that a rule fires on one side of its limit and not on
 * the other, or that a state is restored afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

//the rules, branches and error paths the jobs rest on
public class RuleTests : GameTest
{
    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Each scene button runs through the fade, so every load is checked 1.5 s later.
        Menu();
        Scenes.Buttons("StartScene").loadInfo();
        Engine.Run(1.5f);
        Assert.Equal("Infos", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(1);
        Engine.Frame(2);
        Scenes.Buttons("Level1").nextLevel();
        Engine.Run(1.5f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
        Scenes.Buttons("Level2").pause();
        Engine.Frame(2);
        // Reload from the pause menu stays on the level, drops the pause scene and undoes the
        // pause's timeScale of 0.
        Scenes.Buttons("Pause").reload();
        Engine.Frame(2);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, SceneManager.sceneCount);
        Assert.Equal(1, Time.timeScale);
        Scenes.Buttons("Level2").loadStart();
        Engine.Run(1.5f);
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CollisionHapticFollowsTheForce()
    {
        var player = Play();
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
        var wall = Make("wall", typeof(BoxCollider2D));
        // Each contact waits 0.4 s first, so the previous haptic cannot block it; speeds 5, 20 and
        // 30 give light, medium and heavy.
        foreach (var (speed, haptic) in new[] { (5, HapticTypes.LightImpact), (20, HapticTypes.MediumImpact), (30, HapticTypes.HeavyImpact) })
        {
            Engine.Run(0.4f);
            Engine.Contact("OnCollisionEnter2D", player, wall, new Vector2(speed, 0));
            Assert.Equal(haptic, Haptics.Last());
        }
        int given = Haptics.Count;
        // The same hit again with no wait gives nothing, yet the goal right after still gives
        // Success.
        Engine.Contact("OnCollisionEnter2D", player, wall, new Vector2(30, 0));
        Assert.Equal(given, Haptics.Count);
        Engine.Contact("OnCollisionEnter2D", player, Find("finishTrigger"), new Vector2(1, 0));
        Assert.Equal(HapticTypes.Success, Haptics.Last());
    }

    [Fact]
    public void ForceFollowsTheAxisAndTheTouches()
    {
        var player = Play();
        var rb = player.GetComponent<Rigidbody2D>();
        // Two touches away from a wall cancel out: velocity stays exactly zero for 0.5 s.
        Touch(100, 900);
        Engine.Run(0.5f);
        Assert.Equal(Vector2.zero, rb.velocity);
        var wall = Make("wall", typeof(BoxCollider2D), typeof(VerticalPlattform));
        // The wall at x -2 is on the player's left, so a left-half touch climbs straight up, while
        // a right-half touch pushes off to the right faster than 10.
        wall.transform.position = new Vector3(-2, 0);
        Engine.Frame();
        Engine.Contact("OnTriggerEnter2D", wall, player);
        Engine.Contact("OnCollisionEnter2D", wall, player);
        Touch(100);
        Engine.Run(0.5f);
        Assert.True(rb.velocity.y > 0 && rb.velocity.x == 0);
        Touch(900);
        Engine.Frame(2);
        Assert.True(rb.velocity.x > 10);
    }

    [Fact]
    public void AdsOnlyAtListedLevelsWhileSwitchedOn()
    {
        Menu();
        for (int i = Engine.BuildList.Count; i <= 10; i++) Engine.BuildList.Add(("Level" + i, Scenes.Level));
        PlayerPrefs.SetInt("disableAds", 1);
        ReachGoal(10);
        Assert.Equal(0, Advertisement.shown);
        PlayerPrefs.SetInt("disableAds", 0);
        // With ads on, two goal hits in level 10 and two in level 9 give one ad in all, so
        // repeated hits add none and one of the two levels shows no ad.
        ReachGoal(10);
        ReachGoal(9);
        Assert.Equal(1, Advertisement.shown);
    }

    //loads the level and the player hits its goal twice
    static void ReachGoal(int level)
    {
        SceneManager.LoadScene(level);
        Engine.Frame(2);
        for (int i = 0; i < 2; i++) Engine.Contact("OnCollisionEnter2D", Find("finishTrigger"), Find("player"));
    }

    [Fact]
    public void NoDeathOnceTheGoalIsReached()
    {
        var player = Play();
        Engine.Contact("OnCollisionEnter2D", Find("finishTrigger"), player);
        // A Killer contact after the goal neither kills nor gives Failure.
        Engine.Contact("OnTriggerEnter2D", Find("Killer"), player);
        Engine.Frame(2);
        Assert.False(player.GetComponent<DeadHandler>().dead);
        Assert.DoesNotContain(HapticTypes.Failure, Haptics);
    }

    [Fact]
    public void SavedSoundSettingMutesAndSongsWrap()
    {
        // Sound 0 and song 1 are saved before launch, so the manager starts muted, with the off
        // icon and song 1.
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("currentSong", 1);
        Menu();
        var music = AudioManager.instance.music;
        Assert.True(AudioListener.pause);
        Assert.True(Find("off"));
        Assert.False(Find("on"));
        Assert.True(music[1].source.isPlaying && !music[0].source.isPlaying);
        // After 120.1 s the song after index 1 is index 0, and that is saved.
        Engine.Run(120.1f);
        Assert.True(music[0].source.isPlaying && !music[1].source.isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("currentSong"));
        // The sound toggle reads the saved 0 as off; switching it on unpauses the listener and
        // saves 1.
        var toggle = Make("soundToggle", typeof(Toggle), typeof(SoundToggle));
        Engine.Frame();
        Assert.False(toggle.GetComponent<Toggle>().isOn);
        toggle.GetComponent<Toggle>().isOn = true;
        toggle.GetComponent<SoundToggle>().toggleSounds();
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void SavedSongPastTheListStartsTheFirstAndUnknownSoundsLogAnError()
    {
        // A saved index of 5 lies past the songs, so the first one plays.
        PlayerPrefs.SetInt("currentSong", 5);
        Menu();
        var audio = AudioManager.instance;
        Assert.True(audio.music[0].source.isPlaying);
        // Printed reads both the output and the error stream, so the error logged for the unknown
        // name is caught.
        Assert.Contains("Sound: boom could not be Found!", Printed(() => audio.Play("boom")));
        Assert.DoesNotContain(audio.sounds, s => s.source.isPlaying);
    }

    [Fact]
    public void TimerStartsAgainFromFullAfterADeath()
    {
        var player = Play(AddLevel(Timer));
        var text = Find("timer").GetComponent<Text>();
        // After 2 s of 3 the timer reads 1s; 2 s after a death it shows the full 3s again.
        Engine.Run(2);
        Assert.Equal("1s", text.text);
        Engine.Contact("OnTriggerEnter2D", Find("Killer"), player);
        Engine.Run(2);
        Assert.Equal("3s", text.text);
    }

    [Fact]
    public void AdSwitchCountsAgainWhenTheFingersLeave()
    {
        Menu();
        Make("adSwitch", typeof(DisableAds));
        Engine.Frame();
        // Two 3 s holds, 6 s in all, never switch ads, because lifting the fingers restarts the
        // count and each hold stays under 4 s.
        for (int i = 0; i < 2; i++)
        {
            Touch(100, 300, 500, 700);
            Engine.Run(3);
            Engine.SetTouches(TouchPhase.Ended);
            Engine.Frame(2);
        }
        Assert.Equal(0, PlayerPrefs.GetInt("disableAds"));
    }

    [Fact]
    public void RopeLetsGoOnCollisionLeavingOrDeath()
    {
        var player = Play(AddLevel(Swing));
        var joint = Find("swing").GetComponent<DistanceJoint2D>();
        Attach(player);
        Engine.Frame(3);
        // A contact at speed 1 is enough to let go, and 0.4 s later the rope is hidden.
        Engine.Contact("OnCollisionEnter2D", player, Make("wall", typeof(BoxCollider2D)), new Vector2(1, 0));
        Assert.False(joint.enabled);
        Engine.Run(0.4f);
        Assert.False(Find("swing").transform.GetChild(0).gameObject.activeSelf);
        Attach(player);
        Assert.True(joint.enabled);
        Engine.Contact("OnTriggerExit2D", Find("swing"), player);
        Assert.False(joint.enabled);
        Engine.Run(0.4f);
        Attach(player);
        // A death lets go, hides the rope at once and puts the mass back to 1.
        Engine.Contact("OnTriggerEnter2D", Find("Killer"), player);
        Assert.False(joint.enabled || Find("swing").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(1, player.GetComponent<Rigidbody2D>().mass);
    }

    [Fact]
    public void MovingPlatformLoopsThroughItsTargets()
    {
        Menu();
        var far = Make("far");
        far.transform.position = new Vector3(3, 0);
        var platform = Make("platform", typeof(Rigidbody2D), typeof(MovingPlattform));
        platform.GetComponent<MovingPlattform>().target = new[] { far.transform, Make("near").transform };
        var xs = new List<float>();
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            xs.Add(platform.transform.position.x);
        }
        // moves keeps the non-zero steps, and a sign change between neighbours is a turn: steps
        // 0.1, 0.1, -0.1 make one turn. At least three turns are needed, and the farthest x must
        // be about 2 rather than the far target's 3.
        var moves = xs.Zip(xs.Skip(1), (a, b) => b - a).Where(d => d != 0).ToList();
        Assert.True(moves.Zip(moves.Skip(1), (a, b) => a * b < 0).Count(turn => turn) >= 3);
        Assert.InRange(xs.Max(), 1.9f, 2.1f);
    }

    [Fact]
    public void GravityZonesChangeThePlayerAndRestoreIt()
    {
        var player = Play();
        var rb = player.GetComponent<Rigidbody2D>();
        var pm = player.GetComponent<PlayerMovement>();
        var zone = Make("zone", typeof(BoxCollider2D), typeof(ReverseGravity));
        var shape = Make("shape", typeof(BoxCollider2D), typeof(ShapeCollider)).GetComponent<ShapeCollider>();
        shape.newDrag = 2;
        shape.newGravity = 4;
        Engine.Frame();
        // The reverse-gravity zone sets gravity to -2.2 and exit restores 1; with the axis turned,
        // the zone leaves gravity alone.
        Engine.Contact("OnTriggerEnter2D", zone, player);
        Assert.Equal(-2.2f, rb.gravityScale);
        Engine.Contact("OnTriggerExit2D", zone, player);
        Assert.Equal(1, rb.gravityScale);
        pm.axisChanged = true;
        Engine.Contact("OnTriggerEnter2D", zone, player);
        Assert.Equal(1, rb.gravityScale);
        // The shape sets drag 2, gravity 4 and torque off while touched; leaving it restores drag
        // 0, gravity 1 and torque.
        Engine.Contact("OnCollisionEnter2D", shape.gameObject, player);
        Assert.True(rb.drag == 2 && rb.gravityScale == 4 && !pm.torqueEnabled);
        Engine.Contact("OnCollisionExit2D", shape.gameObject, player);
        Assert.True(rb.drag == 0 && rb.gravityScale == 1 && pm.torqueEnabled);
    }

    [Fact]
    public void LevelHelpersReadTheSceneAndTheCanvas()
    {
        int level = AddLevel(() =>
        {
            Scenes.Make("title", Find("Canvas"), typeof(RectTransform), typeof(LRsizing));
            // BuildList.Count - 1 is this level's index, so Find must give null for the hint once
            // the level plays.
            Make("hint", typeof(HideElement)).GetComponent<HideElement>().hideSceneWithId = Engine.BuildList.Count - 1;
            Make("info", typeof(GetLevelInfos));
        });
        Play(level);
        Assert.Null(Find("hint"));
        Assert.Equal(level, Find("info").GetComponent<GetLevelInfos>().levelId);
        Assert.Equal("Test", Find("info").GetComponent<GetLevelInfos>().levelName);
        // The title gets 540, half the Screen.width of 1080, and the fade is sized 1080 by 1080.
        Assert.Equal(new Vector2(540, 0), Find("title").GetComponent<RectTransform>().sizeDelta);
        Assert.Equal(new Vector2(1080, 1080), Find("Fade").GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void FullScreenHelperFadesOnTheFirstRunAndStartsTheGame()
    {
        var player = Play();
        var helper = Make("blackScreen", typeof(Animator), typeof(FullScreenHelper)).GetComponent<FullScreenHelper>();
        helper.privacy = true;
        Engine.Frame();
        Assert.False(player.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("gameStarted"));
        // After 3.1 s the screen fades in with gravity 0; startGame fades out, enables movement
        // and restores gravity 1.
        Engine.Run(3.1f);
        var animator = helper.GetComponent<Animator>();
        Assert.True(animator.GetBool("fadeIn"));
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().gravityScale);
        helper.startGame();
        Assert.True(animator.GetBool("fadeOut") && !animator.GetBool("fadeIn"));
        Assert.True(player.GetComponent<PlayerMovement>().enabled);
        Assert.Equal(1, player.GetComponent<Rigidbody2D>().gravityScale);
    }
}
