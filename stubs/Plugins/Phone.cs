// Stand-ins for two phone plug-ins (not the plug-ins): NiceVibrations' haptics and NativeShare's share
// sheet. There is no phone: each prints and records what the game asked for.
using System;
using System.Collections.Generic;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact }

    public static class MMVibrationManager
    {
        //every haptic given, in order
        public static readonly List<HapticTypes> given = new List<HapticTypes>();

        public static void Haptic(HapticTypes type)
        {
            given.Add(type);
            Console.WriteLine("Haptic: " + type);
        }
    }
}

public class NativeShare
{
    //the last share sheet opened
    public static NativeShare last;
    public string file, subject, text;

    public NativeShare AddFile(string filePath)
    {
        // Keeps only the last path, unlike NativeShare, which collects every file added.
        file = filePath;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject;
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text;
        return this;
    }

    public void Share()
    {
        last = this;
        Console.WriteLine("Share: " + file + " | " + subject + " | " + text);
    }
}
