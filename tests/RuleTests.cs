/*
 * Checks single game rules against a scene built fresh for each test. Each test drives the scene
 * through Phone lines such as taps, waits and hits, then asserts on positions, components or
 * counts of printed text. The door helpers tap b2 and compare how often a message was printed
 * before and after. So each cooldown test waits just under its limit, shows no try, then waits
 * just past it. Static switches such as AdNetworkClient.online and the current activity are set
 * before BuildScene so the scene starts in that state.
 */
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, each once.
public class RuleTests : SceneTest
{
    [Fact]
    public void DieBeyondAFaceComesBackInsideTheBox()
    {
        Program.BuildScene(true);
        Phone("tap b1");
        // After one short wait, a die moved outside the box is put back: x and z of ±3 end at
        // ±1.99, y of 8 at 7.49 and y of -1 at 0.01.
        Transform die = Main.GetCurDices[0].transform;
        die.position = new Vector3(3, 8, -3);
        Phone("wait 0.02");
        Assert.Equal("(1.99, 7.49, -1.99)", die.position.ToString());
        die.position = new Vector3(-3, -1, 3);
        Phone("wait 0.02");
        Assert.Equal("(-1.99, 0.01, 1.99)", die.position.ToString());
    }

    // Taps the door until the text is printed once more; a try comes about one tap in three.
    void TapDoorUntilPrinted(string text)
    {
        int before = Count(text);
        // Sixty taps bound the loop; missing every try at one in three is very unlikely, and the
        // assert below fails if it happens.
        for (int tap = 0; tap < 60 && Count(text) == before; tap++)
            Phone("tap b2");
        Assert.Equal(before + 1, Count(text));
    }

    void TapDoorWithoutTry(string text)
    {
        int before = Count(text);
        Phone(Enumerable.Repeat("tap b2", 60).ToArray());
        Assert.Equal(before, Count(text));
    }

    [Fact]
    public void ShownInterstitialBlocksTheDoorsTriesFor180Seconds()
    {
        Program.BuildScene(true);
        TapDoorUntilPrinted("HandleInterstitialOpened");
        // At 179.5 seconds the block still holds; 0.6 more makes 180.1 and tries resume.
        Phone("wait 179.5");
        TapDoorWithoutTry("HandleInterstitialOpened");
        Phone("wait 0.6");
        TapDoorUntilPrinted("HandleInterstitialOpened");
    }

    [Fact]
    public void InterstitialNotLoadedIsTriedAgainAfter10Seconds()
    {
        AdNetworkClient.online = false;
        Program.BuildScene(true);
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: Network Error", Printed);
        TapDoorUntilPrinted("Interstitial is not ready yet.");
        // 9.5 plus 0.6 brackets the 10-second retry the same way.
        Phone("wait 9.5");
        TapDoorWithoutTry("Interstitial is not ready yet.");
        Phone("wait 0.6");
        TapDoorUntilPrinted("Interstitial is not ready yet.");
    }

    [Fact]
    public void OneRunnablePerPatternAndRepeatIsReusedAndNoneWithoutActivity()
    {
        Program.BuildScene(true);
        Main.DoVibrate(new long[] { 0, 30, 500 }, -1);
        // Runnables are keyed by the pattern and repeat joined with underscores, so a repeat of 0
        // gets its own entry.
        AndroidJavaRunnable run = Main.GetRunable("0_30_500_-1");
        Main.DoVibrateDice(0);
        Assert.Same(run, Main.GetRunable("0_30_500_-1"));
        Main.DoVibrate(new long[] { 0, 30, 500 }, 0);
        Assert.NotNull(Main.GetRunable("0_30_500_0"));
        Assert.Equal(3, Count("Utils.Vibrate("));

        AndroidJavaObject.currentActivity = null;
        Program.BuildScene(true);
        Main.DoVibrateDice(0);
        Main.DoVibrateCancel();
        // Without an activity the calls print three Java lines in all, and no cancel runnable is
        // stored.
        Assert.Equal(3, Count("Java:"));
        Assert.Null(Main.GetRunable("vibrate_cancel"));
    }

    [Fact]
    public void MutedSoundPlaysNothing()
    {
        Program.BuildScene(true);
        SoundManager.MuteSound(true);
        Phone("tap b1", "hit dice0 4");
        Assert.Null(SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, Vector3.zero));
        Assert.Null(GameObject.Find("One shot audio"));
    }

    [Fact]
    public void OneTimeActiveButtonTakesOneClickUntilReset()
    {
        Program.BuildScene(true);
        UIObjectButton b1 = GameObject.Find("b1").GetComponent<UIObjectButton>();
        b1.SetOneTimeActive(true);
        Assert.Equal(0.7f, b1.transform.Find("active").GetComponent<SpriteRenderer>().material.color.r);
        // The second tap is ignored while the button is spent, so only one die exists until
        // DoReset.
        Phone("tap b1", "tap b1");
        Assert.Single(Main.GetCurDices);
        b1.DoReset();
        Phone("tap b1");
        Assert.Equal(2, Main.GetCurDices.Count);
    }
}
