// Stand-in for Unity's UI and ad service (not Unity): UI elements keep what the scripts set; the ad
// service fetches no ads, it prints and counts the ones the game shows.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;
        public static int shown { get; private set; }

        internal static void Reset()
        {
            gameId = null;
            shown = 0;
        }

        public static void Initialize(string gameId) { Advertisement.gameId = gameId; }

        public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }

        public static void Show()
        {
            shown++;
            Console.WriteLine("Ad shown (" + gameId + ")");
        }
    }
}
