using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in holds one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
    [Fact]
    public void StartHidesTheNoticeWithSensorsAndShowsTheAds()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.BuildScene(true);
        Assert.Null(GameObject.Find("NotSupport"));
        Assert.True(Input.gyro.enabled);
        Assert.Contains("Banner YOUR_ANDROID_BANNER_AD_UNIT_ID shows: SmartBanner at the Bottom", output.ToString());
        Assert.Contains("HandleInterstitialLoaded event received.", output.ToString());

        Program.BuildScene(false);
        Assert.NotNull(GameObject.Find("NotSupport"));
        Assert.False(Input.gyro.enabled);
    }
}
