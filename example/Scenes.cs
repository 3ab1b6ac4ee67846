// The engine's part that Unity's scene files hold: the build list, each scene with the objects its
// scripts look up, by name and with their components. Art is placeholder: clips with a length only.
using System;
using System.Linq;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // A scene's build index is the order of these Adds: StartScene 0, Level1 to Level3 at 1 to
        // 3, all built by Level, Infos 4 and Pause 5.
        Engine.BuildList.Add(("StartScene", StartScene));
        for (int i = 1; i <= 3; i++) Engine.BuildList.Add(("Level" + i, Level));
        Engine.BuildList.Add(("Infos", Menu));
        Engine.BuildList.Add(("Pause", Menu));
    }

    /// <summary>
    /// Called while a scene is built, each added behaviour waits for Awake and OnEnable until the
    /// whole scene exists, because the new object's scene equals the one being built.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root of its scene.
        go.transform.parent = parent?.transform;
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    //a canvas with its fade and the menu buttons' script
    static GameObject Canvas()
    {
        var canvas = Make("Canvas", null, typeof(Canvas), typeof(RectTransform));
        // The canvas is sized to the screen, for example 1080 by 1920 when the screen is that
        // large.
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        Make("Fade", canvas, typeof(Animator), typeof(RectTransform), typeof(SceneFade));
        Make("Buttons", canvas, typeof(MenueScript));
        return canvas;
    }

    static Sound MakeSound(string name, float length)
    {
        return new Sound { name = name, clip = new AudioClip(name, length), volume = 1, pitch = 1 };
    }

    static void StartScene()
    {
        Make("GameManager", null, typeof(Manager), typeof(VibrationManager));
        var audio = Make("AudioManager", null, typeof(AudioManager)).GetComponent<AudioManager>();
        audio.sounds = new[] { MakeSound("click", 0.2f) };
        audio.music = new[] { MakeSound("song0", 90), MakeSound("song1", 120) };
        var canvas = Canvas();
        // The "on" and "off" children are what Program checks through GameObject.Find to tell the
        // sound state.
        var sound = Make("SoundButton", canvas, typeof(MusicStartMenueToggle));
        Make("on", sound);
        Make("off", sound);
        var version = Make("Version", canvas, typeof(Text), typeof(Version));
        // Links the Version script to the Text on the same object; without this its field stays
        // null.
        version.GetComponent<Version>().t = version.GetComponent<Text>();
        Make("Link", canvas, typeof(Link)).GetComponent<Link>().url = "https://example.com/privacy";
        Make("Cube", null, typeof(Rigidbody), typeof(rotateCube));
    }

    public static void Level()
    {
        // Collision2D and trigger messages use GetComponent<Collider2D>, which returns the
        // player's CircleCollider2D, the only collider it has.
        Make("player", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(TrailRenderer),
            typeof(PlayerMovement), typeof(DeadHandler), typeof(PlayerSceneStart), typeof(AudioSource), typeof(PlayerAudio));
        Make("playerParticle", null, typeof(ParticleSystem));
        Make("playerShadow", null);
        Make("playerBuildParticle", null, typeof(ParticleSystem));
        Make("GameCamera", null, typeof(ProCamera2D), typeof(ProCamera2DShake), typeof(CenterCameraOnPlayer));
        Make("rail", null, typeof(ProCamera2DRails));
        var goal = Make("finishTrigger", null, typeof(BoxCollider2D), typeof(GoalTrigger), typeof(AdManager));
        // Contact points are the midpoint of two positions, so a goal at x 12 and a player at x 0
        // meet at x 6.
        goal.transform.position = new Vector3(12, 0);
        goal.GetComponent<AdManager>().androidId = "1234567";
        Make("SuccessText", null, typeof(Text));
        Make("Killer", null, typeof(BoxCollider2D), typeof(Killer)).transform.position = new Vector3(-6, 0);
        // WorldName hangs under the level's own canvas, beside that canvas's Fade and Buttons.
        Make("WorldName", Canvas(), typeof(Text), typeof(WorldName));
    }

    static void Menu()
    {
        // Infos and Pause hold only a canvas, so its MenueScript is what Buttons finds for them.
        Canvas();
    }

    //the MenueScript that a button of that scene calls
    public static MenueScript Buttons(string scene)
    {
        // Only active objects are searched, and First throws InvalidOperationException when none
        // matches.
        return UnityEngine.Object.FindObjectsOfType<MenueScript>().First(m => m.gameObject.scene.name == scene);
    }
}
