/*
 * Drives each feature of the game end to end through the GameTest helpers. A test opens the menu
 * or a level, advances the engine by frames or seconds, and feeds it touches and contacts. It then
 * reads component state, PlayerPrefs and what the plug-in classes recorded. The GameTest
 * constructor resets engine, PlayerPrefs and build list before each fact, so no fact depends on
 * another. Play returns 1.6 s after loading, with the player already released.
 */
using System.IO;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

//one test a job of ../shared/jobs.md, in its order
public class JobTests : GameTest
{
    [Fact]
    public void StartMenuKeepsOneGameManagerAndStartsTheFirstLevel()
    {
        // Reloading the start scene must keep the Manager from the first launch as the only one.
        Menu();
        var manager = Manager.instance;
        SceneManager.LoadScene("StartScene");
        Engine.Frame(2);
        Assert.Same(manager, Assert.Single(Object.FindObjectsOfType<Manager>()));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1, PlayerPrefs.GetInt("vibration"));
        Assert.Equal("ver. 1.0", Find("Version").GetComponent<Text>().text);
        // With lastLevel 2 saved, the reset has to clear it before startGame, since build index 1
        // is expected, not 2.
        PlayerPrefs.SetInt("lastLevel", 2);
        Scenes.Buttons("StartScene").resetSaveGame();
        Scenes.Buttons("StartScene").startGame();
        // The fade-out flag is up within 0.5 s, and the level is active by 1.5 s after the button.
        Engine.Run(0.5f);
        Assert.True(Find("Fade").GetComponent<Animator>().GetBool("fadeOut"));
        Engine.Run(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        var player = Play();
        // Pause loads its scene as a second one. With timeScale 0, a right-half touch held 0.5 s
        // leaves the player at x 0.
        Scenes.Buttons("Level1").pause();
        Engine.Frame(2);
        Assert.Equal("Pause", SceneManager.GetSceneAt(1).name);
        Assert.Equal(0, Time.timeScale);
        Touch(900);
        Engine.Run(0.5f);
        Assert.Equal(0, player.transform.position.x);
        Scenes.Buttons("Pause").pause();
        Engine.Frame();
        Assert.Equal(1, SceneManager.sceneCount);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AudioManagerPlaysMusicAndEffects()
    {
        Menu();
        var audio = AudioManager.instance;
        Assert.True(audio.music[0].source.isPlaying);
        Assert.Same(audio.music[0].clip, audio.music[0].source.clip);
        audio.Play("click");
        Assert.True(audio.sounds[0].source.isPlaying);
        // The GameObjects go through their implicit bool conversion, so Find must give nothing for
        // "on" and an object for "off".
        Find("SoundButton").GetComponent<MusicStartMenueToggle>().toggleSound();
        Assert.True(AudioListener.pause);
        Assert.False(Find("on"));
        Assert.True(Find("off"));
        // Destroying the manager is expected to leave currentSong at 1, the song after 0.
        Object.Destroy(audio.gameObject);
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("currentSong"));
    }

    [Fact]
    public void VibrationToggleSwitchesHaptics()
    {
        Menu();
        var toggle = Make("VibrationToggle", typeof(Toggle), typeof(VibrationToggle));
        Engine.Frame();
        Assert.True(toggle.GetComponent<Toggle>().isOn);
        // Turning the toggle off must silence select; turning it on again gives exactly one
        // Selection haptic.
        toggle.GetComponent<Toggle>().isOn = false;
        toggle.GetComponent<VibrationToggle>().toggleVibrations();
        Haptics.Clear();
        Scenes.Buttons("StartScene").select();
        Assert.Empty(Haptics);
        toggle.GetComponent<Toggle>().isOn = true;
        toggle.GetComponent<VibrationToggle>().toggleVibrations();
        Scenes.Buttons("StartScene").select();
        Assert.Equal(HapticTypes.Selection, Assert.Single(Haptics));
    }

    [Fact]
    public void TouchesRollThePlayerAndCollisionsShake()
    {
        var player = Play();
        var rb = player.GetComponent<Rigidbody2D>();
        // The level start has given one MediumImpact haptic by the time Play returns.
        Assert.Equal(HapticTypes.MediumImpact, Assert.Single(Haptics));
        // x 900 is in the right half of the 1080-wide screen, so the player rolls right with
        // negative, clockwise angular velocity; a touch at 100 turns it left.
        Touch(900);
        Engine.Run(0.5f);
        Assert.True(player.transform.position.x > 0 && rb.angularVelocity < 0);
        Touch(100);
        Engine.Run(1);
        Assert.True(rb.velocity.x < 0);
        Engine.SetTouches(TouchPhase.Ended);
        Engine.Frame(2);
        // After the touches end, velocity must stay exactly as captured. Assert.Equal uses Equals,
        // which is exact, not the 1e-5 tolerance of ==.
        var velocity = rb.velocity;
        Engine.Run(0.5f);
        Assert.Equal(velocity, rb.velocity);
        Engine.Contact("OnCollisionEnter2D", player, Make("wall", typeof(BoxCollider2D)), new Vector2(30, 0));
        Assert.NotEqual(Vector2.zero, Find("GameCamera").GetComponent<ProCamera2DShake>().lastStrength);
        Assert.True(Find("playerParticle").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(HapticTypes.LightImpact, Haptics.Last());
    }

    [Fact]
    public void WallTurnsTheAxesAndTwoTouchesJumpOff()
    {
        var player = Play();
        var rb = player.GetComponent<Rigidbody2D>();
        var pm = player.GetComponent<PlayerMovement>();
        // The wall at x 2 is on the player's right; the frame lets its script start before the
        // contacts.
        var wall = Make("wall", typeof(BoxCollider2D), typeof(VerticalPlattform));
        wall.transform.position = new Vector3(2, 0);
        Engine.Frame();
        Engine.Contact("OnTriggerEnter2D", wall, player);
        Engine.Contact("OnCollisionEnter2D", wall, player);
        Assert.True(pm.axisChanged && rb.freezeRotation && !pm.torqueEnabled);
        // On the wall, a touch on the wall's side climbs with horizontal speed exactly 0, and two
        // touches jump off away from the wall, here to the left.
        Touch(900);
        Engine.Run(0.5f);
        Assert.True(rb.velocity.y > 0);
        Assert.Equal(0, rb.velocity.x);
        Touch(100, 900);
        Engine.Frame(2);
        Assert.True(rb.velocity.x < -10);
        Engine.Contact("OnTriggerExit2D", wall, player);
        Assert.True(!pm.axisChanged && !rb.freezeRotation && pm.torqueEnabled);
        Assert.Equal(1, rb.gravityScale);
    }

    [Fact]
    public void LevelStartHoldsThenReleasesThePlayer()
    {
        Menu();
        SceneManager.LoadScene(1);
        Engine.Frame(2);
        var player = Find("player");
        // resetScene is static, so the counter is attached only for the wait and detached before
        // asserting, where it cannot leak into later tests. One reset is expected during the
        // start.
        int resets = 0;
        DeadHandler.ResetThisScene count = () => resets++;
        DeadHandler.resetScene += count;
        Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(player.GetComponent<PlayerMovement>().enabled);
        Assert.Equal("Level 1", Find("WorldName").GetComponent<Text>().text);
        Engine.Run(1.5f);
        DeadHandler.resetScene -= count;
        Assert.Equal(1, resets);
        Assert.False(player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(player.GetComponent<PlayerMovement>().enabled);
        Assert.Contains(player.transform, Find("rail").GetComponent<ProCamera2DRails>().targets);
        Assert.InRange(Find("GameCamera").GetComponent<ProCamera2D>().HorizontalFollowSmoothness, 0.15f, 0.4f);
    }

    [Fact]
    public void KillerSendsThePlayerBackToItsStart()
    {
        var player = Play();
        var dead = player.GetComponent<DeadHandler>();
        // The frame lets the hint start before the death, so it can be hidden.
        var hidden = Make("hint", typeof(DisableObjectWhileDead));
        Engine.Frame();
        player.transform.position = new Vector3(-3, 1);
        // The Failure haptic and the hiding come at once; the dead flag, hidden sprite and
        // particles follow within two frames.
        Engine.Contact("OnTriggerEnter2D", Find("Killer"), player);
        Assert.Equal(HapticTypes.Failure, Haptics.Last());
        Assert.False(hidden.activeSelf);
        Engine.Frame(2);
        Assert.True(dead.dead);
        Assert.False(player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("playerParticle").GetComponent<ParticleSystem>().isPlaying);
        Engine.Run(3);
        Assert.False(dead.dead);
        Assert.True(player.transform.position == Vector3.zero);
        Assert.True(player.GetComponent<PlayerMovement>().enabled && player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(hidden.activeSelf);
    }

    [Fact]
    public void BarrierBreaksAndKillerMovesUntilADeath()
    {
        int level = AddLevel(() =>
        {
            Make("barrier", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(Barriere)).GetComponent<Barriere>().barriereForce = 5;
            var saw = Make("saw", typeof(BoxCollider2D), typeof(KillerMoving));
            saw.transform.position = new Vector3(5, 0);
            saw.GetComponent<KillerMoving>().force = new Vector3(0.05f, 0);
        });
        var player = Play(level);
        var barrier = Find("barrier");
        var saw = Find("saw");
        // Speed 3 is below the barrier's force of 5 and leaves it whole; speed 10 breaks it,
        // turning off sprite and collider.
        Engine.Contact("OnCollisionEnter2D", barrier, player, new Vector2(3, 0));
        Assert.True(barrier.GetComponent<SpriteRenderer>().enabled);
        Engine.Contact("OnCollisionEnter2D", barrier, player, new Vector2(10, 0));
        Assert.False(barrier.GetComponent<SpriteRenderer>().enabled || barrier.GetComponent<BoxCollider2D>().enabled);
        Assert.True(saw.transform.position.x > 5);
        // A death puts the saw back at exactly x 5 within 0.5 s; 3 s later the barrier is rebuilt
        // and the saw is moving again.
        Engine.Contact("OnTriggerEnter2D", saw, player);
        Engine.Run(0.5f);
        Assert.Equal(5, saw.transform.position.x);
        Engine.Run(3);
        Assert.True(barrier.GetComponent<SpriteRenderer>().enabled && barrier.GetComponent<BoxCollider2D>().enabled);
        Assert.True(saw.transform.position.x > 5);
    }

    [Fact]
    public void TwoTouchesInTheZoneAttachAndReleaseTheRope()
    {
        var player = Play(AddLevel(Swing));
        var joint = Find("swing").GetComponent<DistanceJoint2D>();
        var rope = Find("swing").transform.GetChild(0).gameObject;
        Assert.False(joint.enabled || rope.activeSelf);
        Attach(player);
        Assert.True(joint.enabled && rope.activeSelf);
        // Attached, the player's mass rises to 15; it falls back to 1 on release.
        Assert.Equal(15, player.GetComponent<Rigidbody2D>().mass);
        Engine.Run(0.5f);
        Assert.True(rope.GetComponent<LineRenderer>().GetPosition(0) == rope.transform.position);
        Assert.Equal(HapticTypes.MediumImpact, Haptics.Last());
        // Two touches let go, and ending them after one frame keeps the next frames from grabbing
        // again. The rope stays visible for up to 0.5 s.
        Touch(100, 900);
        Engine.Frame();
        Engine.SetTouches(TouchPhase.Ended);
        Assert.False(joint.enabled);
        Assert.Equal(1, player.GetComponent<Rigidbody2D>().mass);
        Assert.True(rope.activeSelf);
        Engine.Run(0.5f);
        Assert.False(rope.activeSelf);
    }

    [Fact]
    public void TimerCountsDownKillsAndStartsAgain()
    {
        var player = Play(AddLevel(Timer));
        var text = Find("timer").GetComponent<Text>();
        // The timer shows whole seconds left: 3s at first, 2s after one second, and it kills the
        // player when it runs out at 3 s.
        Assert.Equal("3s", text.text);
        Engine.Run(1);
        Assert.Equal("2s", text.text);
        Engine.Run(2);
        Assert.Equal(HapticTypes.Failure, Haptics.Last());
        // 2.5 s later the player lives again and the timer reads 2s, so it counted down again from
        // 3 after the respawn.
        Engine.Run(2.5f);
        Assert.False(player.GetComponent<DeadHandler>().dead);
        Assert.Equal("2s", text.text);
    }

    [Fact]
    public void GoalSavesTheLevelAndLoadsTheNext()
    {
        var player = Play();
        Engine.Contact("OnCollisionEnter2D", Find("finishTrigger"), player, new Vector2(4, 0));
        Engine.Frame();
        Assert.True(Find("SuccessText"));
        // The goal slows time to 0.05. Within 2 s level 1 is saved, build index 2 loads and time
        // is normal, with no ad after level 1.
        Assert.Equal(0.05f, Time.timeScale);
        Assert.Equal(HapticTypes.Success, Haptics.Last());
        Engine.Run(2);
        Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, UnityEngine.Advertisements.Advertisement.shown);
    }

    [Fact]
    public void FourFingersForFourSecondsSwitchAds()
    {
        Menu();
        Make("adSwitch", typeof(DisableAds));
        Engine.Frame();
        // Four touches held past 4 s switch ads off with Success. Two frames with the fingers
        // lifted let the switch count again, and a second hold switches ads back on with Failure.
        Touch(100, 300, 500, 700);
        Engine.Run(4.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("disableAds"));
        Assert.Equal(HapticTypes.Success, Haptics.Last());
        Engine.SetTouches(TouchPhase.Ended);
        Engine.Frame(2);
        Touch(100, 300, 500, 700);
        Engine.Run(4.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("disableAds"));
        Assert.Equal(HapticTypes.Failure, Haptics.Last());
    }

    [Fact]
    public void ShareSavesTheScreenAndOpensTheShareSheet()
    {
        Menu();
        var ui = Make("ui");
        var picture = Make("picture");
        var share = Make("shareButton", typeof(Image), typeof(Share)).GetComponent<Share>();
        share.hideOnPhoto = ui;
        share.showOnlyOnPicture = picture;
        share.bild = share.GetComponent<Image>();
        Engine.Frame();
        // share() hides the ui object and the button image and shows the picture. One frame later
        // the sheet has a file starting with the PNG signature bytes, and the screen is back as
        // before.
        share.share();
        Assert.False(ui.activeSelf || share.bild.enabled);
        Assert.True(picture.activeSelf);
        Engine.Frame();
        var sheet = NativeShare.last;
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(sheet.file).Take(4));
        Assert.Equal(Dictionary.get["subject"], sheet.subject);
        Assert.Equal(Dictionary.get["description"] + " https://play.google.com/store/apps/details?id=com.example.platformer", sheet.text);
        Assert.True(ui.activeSelf && share.bild.enabled);
        Assert.False(picture.activeSelf);
    }

    [Fact]
    public void MenuHelpersSwapShowLinkAndSpin()
    {
        Menu();
        var menu = Make("MenueCanvas");
        var game = Make("GameCanvas");
        var tipp = Make("tipp", typeof(Animator), typeof(ShowAndHideTipps));
        var settings = Make("settings", typeof(Settings)).GetComponent<Settings>();
        Engine.Frame();
        // toggleMenue swaps the menu canvas for the game canvas; the tip's show flag is raised and
        // is down again after 15.1 s.
        settings.toggleMenue();
        Assert.True(!menu.activeSelf && game.activeSelf);
        Assert.True(tipp.GetComponent<Animator>().GetBool("show"));
        Engine.Run(15.1f);
        Assert.False(tipp.GetComponent<Animator>().GetBool("show"));
        // Printed captures what OpenUrl writes, which must contain the privacy page address.
        Assert.Contains("https://example.com/privacy", Printed(() => Find("Link").GetComponent<Link>().OpenUrl()));
        var cube = Find("Cube");
        // The cube already turns after launch; a touch moving up from y 500 to 900 gives it
        // positive angular velocity about x.
        Assert.True(cube.transform.eulerAngles.x > 0);
        Engine.SetTouches(TouchPhase.Began, new Vector2(500, 500));
        Engine.Frame();
        Engine.SetTouches(TouchPhase.Moved, new Vector2(500, 900));
        Engine.Frame(2);
        Assert.True(cube.GetComponent<Rigidbody>().angularVelocity.x > 0);
    }
}
