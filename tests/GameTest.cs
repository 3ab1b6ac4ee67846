using System;
using System.Collections.Generic;
using System.IO;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

//the engine is one per process: tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test starts from a fresh engine, fresh PlayerPrefs and the example's build list
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    protected static List<HapticTypes> Haptics { get { return MMVibrationManager.given; } }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static GameObject Make(string name, params Type[] components) { return Scenes.Make(name, null, components); }

    //a scene of the build list: a level with more objects
    protected static int AddLevel(Action more)
    {
        Engine.BuildList.Add(("Test", () => { Scenes.Level(); more(); }));
        // The new scene's build index: with four scenes listed before the Add, it is 4.
        return Engine.BuildList.Count - 1;
    }

    //the start menu, then the level, played until the player is released after the start delay
    protected static GameObject Play(int level = 1)
    {
        // The menu comes first so the managers it creates exist when the level loads.
        Menu();
        SceneManager.LoadScene(level);
        Engine.Frame();
        // 1.6 s is just past the 1.5 s hold that LevelStartHoldsThenReleasesThePlayer checks.
        Engine.Run(1.6f);
        return Find("player");
    }

    protected static void Menu()
    {
        Engine.Launch();
        Engine.Frame();
    }

    protected static void Touch(params float[] xs)
    {
        // Tests read x 100 as a left touch and 900 as a right one.
        Engine.SetTouches(TouchPhase.Began, Array.ConvertAll(xs, x => new Vector2(x, 500)));
    }

    //a rope's anchor with its joint and, as child, the rope
    protected static void Swing()
    {
        var swing = Make("swing", typeof(BoxCollider2D), typeof(DistanceJoint2D), typeof(JointPoint));
        swing.transform.position = new Vector3(0, 6);
        // Child of the swing at the same point, so GetChild(0) finds it.
        Scenes.Make("rope", swing, typeof(LineRenderer), typeof(LineRendererHandler)).transform.position = new Vector3(0, 6);
    }

    //the player in the zone, two touches for a frame
    protected static void Attach(GameObject player)
    {
        Engine.Contact("OnTriggerStay2D", Find("swing"), player);
        Touch(100, 900);
        Engine.Frame();
        // Ended at once, so the pair counts for only one frame.
        Engine.SetTouches(TouchPhase.Ended);
    }

    //a Timer of 3 s
    protected static void Timer()
    {
        Make("timer", typeof(Text), typeof(Timer)).GetComponent<Timer>().time = 3;
    }

    //what the call printed, on either stream
    protected static string Printed(Action call)
    {
        var text = new StringWriter();
        TextWriter output = Console.Out, error = Console.Error;
        // Both streams, since errors such as unknown sounds are checked too; the finally restores
        // them even when the call throws.
        Console.SetOut(text);
        Console.SetError(text);
        try { call(); }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return text.ToString();
    }
}
