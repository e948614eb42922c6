using System;
using System.IO;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// The stand-in holds one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its own scene and reads what the program printed. The phone starts online, with
// an activity, and sound on at full volume.
public abstract class SceneTest
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        AdNetworkClient.online = true;
        AndroidJavaObject.currentActivity = new AndroidJavaObject("android.app.Activity");
        SoundManager.MuteSound(false);
        SoundManager.VolumeSound(1);
    }

    protected string Printed => output.ToString();

    protected static Main Main => Camera.main.GetComponent<Main>();

    protected int Count(string text) => Printed.Split(text).Length - 1;

    protected static void Phone(params string[] lines)
    {
        foreach (string line in lines)
            Program.Handle(line);
    }
}
