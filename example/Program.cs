// Starts the game on the stand-in engine as Unity would (scene 0, then frames), plays it as a new user
// would, with touches, collisions and button calls, and prints what the game's scripts computed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register must run before Launch, which loads build index 0, and that index is StartScene
        // only once Register has filled the build list.
        Scenes.Register();
        Engine.Launch();
        // Launch only builds scene 0, which runs Awake and OnEnable; Start and the first Update
        // run in this frame, before anything is printed.
        Engine.Frame();
        // Kept so that step 6 can check that the menu reached again still holds this very
        // GameManager.
        var manager = Manager.instance;
        Console.WriteLine($"1. Start menu: scene {Loaded()}, label \"{GameObject.Find("Version").GetComponent<Text>().text}\", "
            + $"sound icon {(GameObject.Find("on") ? "on" : "off")}, music playing: {AudioManager.instance.music[0].source.isPlaying}");

        Scenes.Buttons("StartScene").startGame();
        Engine.Run(1.5f);
        // The level's player is looked up only after the wait, since Find sees only objects that
        // exist and are active.
        var player = GameObject.Find("player");
        Engine.Run(1.6f);
        float start = player.transform.position.x;
        // With the touch's x at three quarters of the screen width, it lies on the right half; it
        // turns Stationary after one frame and stays held until it is replaced.
        Engine.SetTouches(TouchPhase.Began, new Vector2(Screen.width * 0.75f, 600));
        Engine.Run(1);
        float right = player.transform.position.x;
        Engine.SetTouches(TouchPhase.Began, new Vector2(Screen.width * 0.25f, 600));
        Engine.Run(3);
        // An Ended touch is removed at the end of the next frame, so the screen is free again from
        // then on.
        Engine.SetTouches(TouchPhase.Ended);
        Console.WriteLine($"2. Started: scene {Loaded()}; player x {start:F2}, after 1 s held on the right half {right:F2}, "
            + $"after 3 s on the left half {player.transform.position.x:F2}");

        var dead = player.GetComponent<DeadHandler>();
        // For a trigger message each side receives the other's first Collider2D rather than a
        // Collision2D.
        Engine.Contact("OnTriggerEnter2D", GameObject.Find("Killer"), player);
        Engine.Frame(2);
        Console.WriteLine($"3. Killer hit: dead {dead.dead}, particles burst {GameObject.Find("playerParticle").GetComponent<ParticleSystem>().isPlaying}");
        Engine.Run(3);
        Console.WriteLine($"   after 3 s: dead {dead.dead}, at {player.transform.position}, playable {player.GetComponent<PlayerMovement>().enabled}");

        // The goal receives relative velocity (4, 0) and the player (-4, 0), since Contact negates
        // it for the second object.
        Engine.Contact("OnCollisionEnter2D", GameObject.Find("finishTrigger"), player, new Vector2(4, 0));
        Engine.Frame();
        // The cast uses Object's implicit bool, which is false when Find returns null because the
        // object is missing or inactive.
        Console.WriteLine($"4. Goal reached: \"SuccessText\" shown {(bool)GameObject.Find("SuccessText")}, time scale {Time.timeScale}");
        Engine.Run(2);
        Console.WriteLine($"   lastLevel {PlayerPrefs.GetInt("lastLevel")}, scene {Loaded()} (build index {SceneManager.GetActiveScene().buildIndex}), "
            + $"world name \"{GameObject.Find("WorldName").GetComponent<Text>().text}\"");

        Engine.Run(2);
        // Buttons throws when no active MenueScript belongs to a scene named Level2.
        Scenes.Buttons("Level2").pause();
        Engine.Frame(2);
        Console.WriteLine($"5. Pause: scenes {Loaded()}, time scale {Time.timeScale}");
        Scenes.Buttons("Pause").pause();
        Engine.Frame();
        Console.WriteLine($"   Resume: scenes {Loaded()}, time scale {Time.timeScale}");

        Scenes.Buttons("Level2").loadStart();
        Engine.Run(1.5f);
        Engine.Frame();
        // Counts the managers on active objects of every loaded scene, DontDestroyOnLoad included;
        // managers[0] throws if there are none.
        var managers = UnityEngine.Object.FindObjectsOfType<Manager>();
        Console.WriteLine($"6. Back to the menu: scene {Loaded()}, GameManagers {managers.Length}, the same one {managers[0] == manager}");
    }

    static string Loaded()
    {
        // The names of all loaded scenes in load order, for example "Level2 + Pause" while paused.
        return string.Join(" + ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
    }
}
