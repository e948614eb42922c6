/*
 * Drives the game through Program: each test rebuilds the scene with BuildScene, then feeds phone
 * commands or calls the scripts' static entry points, and checks objects, components,
 * Physics.gravity and the printed lines. BuildScene resets the engine's objects, gravity and
 * sensor readings, but not PlayerPrefs, AdNetworkClient.online or Application.loadedLevelName.
 */
using System.Linq;
using GoogleMobileAds.Common;
using UnityEngine;
using Xunit;

// One test for each thing the game does, through the scene as the example builds it.
public class JobTests : SceneTest
{
    /// <summary>
    /// With sensors, Start removes the notice, enables the gyroscope, shows the banner and loads an
    /// interstitial; without them the notice stays and the gyroscope stays off.
    /// </summary>
    [Fact]
    public void StartHidesTheNoticeWithSensorsAndShowsTheAds()
    {
        Program.BuildScene(true);
        Assert.Null(GameObject.Find("NotSupport"));
        Assert.True(Input.gyro.enabled);
        Assert.Contains("Banner YOUR_ANDROID_BANNER_AD_UNIT_ID shows: SmartBanner at the Bottom", Printed);
        Assert.Contains("HandleInterstitialLoaded event received.", Printed);

        Program.BuildScene(false);
        Assert.NotNull(GameObject.Find("NotSupport"));
        Assert.False(Input.gyro.enabled);
    }

    /// <summary>
    /// Taps alternate one die at (0, 3.5, 0) and a pair at x = -1 and 1; each tap replaces the
    /// earlier dice, so dice0 becomes a new object and dice1 vanishes when one die returns.
    /// </summary>
    [Fact]
    public void DiceButtonAlternatesOneAndTwoDiceAndDestroysTheEarlier()
    {
        Program.BuildScene(true);
        Phone("tap b1");
        Assert.Equal("(0.00, 3.50, 0.00)", Main.GetCurDices.Single().transform.position.ToString());
        GameObject first = GameObject.Find("dice0");
        Phone("tap b1");
        Assert.Equal(new[] { "(-1.00, 3.50, 0.00)", "(1.00, 3.50, 0.00)" }, Main.GetCurDices.Select(die => die.transform.position.ToString()));
        Assert.NotSame(first, GameObject.Find("dice0"));
        Phone("tap b1");
        Assert.Single(Main.GetCurDices);
        Assert.Null(GameObject.Find("dice1"));
    }

    [Fact]
    public void DoorButtonTogglesTheDoor()
    {
        Program.BuildScene(true);
        Animator door = GameObject.Find("root/front/door").GetComponent<Animator>();
        Phone("tap b2");
        Assert.True(door.GetBool("open"));
        Phone("tap b2");
        Assert.False(door.GetBool("open"));
    }

    /// <summary>
    /// After one step, gravity is the acceleration with x and y scaled by 120 and z by -120: 0.5
    /// gives 60, -1 gives -120, 0.25 gives -30.
    /// </summary>
    [Fact]
    public void TiltPointsGravity()
    {
        Program.BuildScene(true);
        Phone("tilt 0.5 -1 0.25", "wait 0.02");
        Assert.Equal("(60.00, -120.00, -30.00)", Physics.gravity.ToString());
    }

    [Fact]
    public void TapOnTheTablePushesTheDiceOnlyWithoutSensors()
    {
        Program.BuildScene(false);
        // The first table tap comes before any die exists, so it has nothing to push; without
        // sensors the later tap moves the die to negative z.
        Phone("tap table", "tap b1", "tap table", "wait 0.02");
        Assert.True(Main.GetCurDices[0].transform.position.z < 0);

        Program.BuildScene(true);
        Phone("tap b1", "tap table", "wait 0.02");
        // With sensors the same tap leaves z at exactly 0.
        Assert.Equal(0, Main.GetCurDices[0].transform.position.z);
    }

    [Theory]
    [InlineData(0.5f, "volume 0.01, pitch 2.5", "{0, 15, 500}")]
    [InlineData(2, "volume 0.02, pitch 2", "{0, 15, 500}")]
    [InlineData(4, "volume 0.05, pitch 1.5", "{0, 15, 500}")]
    [InlineData(8, "volume 0.2, pitch 1.25", "{0, 20, 500}")]
    [InlineData(15, "volume 0.5, pitch 1", "{0, 20, 500}")]
    [InlineData(25, "volume 0.8, pitch 0.75", "{0, 25, 500}")]
    [InlineData(40, "volume 1, pitch 0.5", "{0, 30, 500}")]
    public void ImpactSpeedPicksSoundAndVibration(float speed, string sound, string pattern)
    {
        Program.BuildScene(true);
        Phone("tap b1", "hit dice0 " + speed);
        Assert.Contains("One shot audio plays dice at " + sound, Printed);
        Assert.Contains("Utils.Vibrate(android.app.Activity, long[] " + pattern + ", int -1)", Printed);
        Assert.Equal("(0.00, 3.50, 0.00)", GameObject.Find("One shot audio").transform.position.ToString());
        // A plain call afterwards gets volume 1 and pitch 1, so an impact's settings don't
        // persist.
        AudioSource after = SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, Vector3.zero);
        Assert.Equal(1, after.volume);
        Assert.Equal(1, after.pitch);
    }

    [Fact]
    public void ShakingPushesTheDice()
    {
        Program.BuildScene(true);
        // Shake (2, 0, 1) over five steps sends the die to positive x and negative z, z reversed
        // as with tilt.
        Phone("tap b1", "shake 2 0 1", "wait 0.1");
        Vector3 die = Main.GetCurDices[0].transform.position;
        Assert.True(die.x > 0 && die.z < 0);
    }

    [Fact]
    public void VibrationRunsTheAndroidHelper()
    {
        Program.BuildScene(true);
        // Index 0 gives {0, 30, 500}, the same pattern as the hardest impact row.
        Main.DoVibrateDice(0);
        Main.DoVibrateCancel();
        Assert.Contains("Java: com.dravirio.voicerecognition.Utils.Vibrate(android.app.Activity, long[] {0, 30, 500}, int -1)", Printed);
        Assert.Contains("Java: com.dravirio.voicerecognition.Utils.VibrateCancel()", Printed);
    }

    [Fact]
    public void OneShotSoundPlaysAndIsDestroyedAfterItsTime()
    {
        Program.BuildScene(true);
        AudioSource shot = SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, new Vector3(1, 2, 3), 0.5f, 1);
        Assert.Equal("(1.00, 2.00, 3.00)", shot.transform.position.ToString());
        Assert.Equal(0.5f, shot.volume);
        Assert.True(shot.isPlaying);
        // Also named "One shot audio"; Find returns the earlier object in creation order, so the
        // Same check follows shot, and both are gone somewhere between 0.3 s and 1.1 s of engine
        // time.
        SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, Vector3.zero);
        Phone("wait 0.3");
        Assert.Same(shot.gameObject, GameObject.Find("One shot audio"));
        Phone("wait 0.8");
        Assert.Null(GameObject.Find("One shot audio"));
    }

    [Fact]
    public void BackgroundMusicLoopsOneThemeAtTheCamera()
    {
        Program.BuildScene(true);
        Camera.main.transform.position = new Vector3(0, 1, -10);
        Application.loadedLevelName = "Start";
        SoundManager.AddBGM();
        // A second AddBGM must not start another copy, as the single "BGM plays theme" line shows.
        SoundManager.AddBGM();
        SoundManager.UpdateAudioPitch(1.5f);
        AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.Equal("theme", bgm.clip.name);
        Assert.True(bgm.loop && bgm.isPlaying);
        Assert.Equal(1, Count("BGM plays theme"));
        Assert.Equal(0.5f, bgm.volume);
        Assert.Equal(1.5f, bgm.pitch);
        Assert.Equal("(0.00, 1.00, -10.00)", bgm.transform.position.ToString());
    }

    [Fact]
    public void SoundSettingsAreSavedAppliedAndReadBack()
    {
        Program.BuildScene(true);
        SoundManager.AddBGM();
        SoundManager.MuteBGM(true);
        SoundManager.VolumeBGM(0.8f);
        SoundManager.VolumeSound(0.3f);
        Assert.True(SoundManager.GetMuteBGM());
        // These survive the rebuild in PlayerPrefs; the saved BGM setting 0.8 returns as source
        // volume 0.4, half of it, as the setting 1 gives the music test's 0.5.
        Assert.Equal(0.8f, SoundManager.GetVolumeBGM());
        Assert.Equal(0.3f, SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, Vector3.zero).volume);

        Program.BuildScene(true);
        SoundManager.AddBGM();
        AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.True(bgm.mute);
        Assert.Equal(0.4f, bgm.volume);
        Assert.Equal(0.3f, SoundManager.GetVolumeSound());
        // Puts the music back to unmuted and full volume.
        SoundManager.MuteBGM(false);
        SoundManager.VolumeBGM(1);
    }

    [Fact]
    public void ObjectButtonFollowsThePointerAndCallsBackWithItsArgs()
    {
        Program.BuildScene(true);
        Resources.Register("button", Program.Button("button"));
        object[] got = null;
        UIObjectButton button = UIObjectButton.Add(new Vector3(1, 2, 0), args => got = args, new object[] { 7 }, "button", false);
        button._AudioClip = Resources.Load("Sound/dice") as AudioClip;
        // Each state check works because Find skips inactive objects, so it finds only the child
        // now shown.
        button.gameObject.SendMessage("OnMouseEnter");
        Assert.NotNull(GameObject.Find("button(Clone)/hover"));
        button.gameObject.SendMessage("OnMouseDown");
        Assert.NotNull(GameObject.Find("button(Clone)/active"));
        button.gameObject.SendMessage("OnMouseUpAsButton");
        // The callback receives the args given to Add, here { 7 }.
        Assert.Equal(7, got.Single());
        Assert.Contains("One shot audio plays dice at volume 0.2", Printed);
        button.gameObject.SendMessage("OnMouseExit");
        Assert.NotNull(GameObject.Find("button(Clone)/normal"));
        button.Hide(false);
        Assert.Null(GameObject.Find("button(Clone)"));
        button.Hide(true);
        // After Hide(true), selecting shows the active sprite again.
        button.DoVisualSelect();
        Assert.NotNull(GameObject.Find("button(Clone)/active"));
        button.Remove();
        Assert.Null(GameObject.Find("button(Clone)"));
    }

    [Fact]
    public void InterstitialShowsWhenLoadedAndTheNextIsRequested()
    {
        Program.BuildScene(true);
        // The startup request carries every builder setting.
        Assert.Contains("Ad request for YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID: test devices SIMULATOR, 0123456789ABCDEF0123456789ABCDEF; keywords game; gender Male; birthday 1985-01-01; child-directed False; extras color_bg=9B30FF", Printed);
        GoogleMobileAdsDemoScript ads = Camera.main.GetComponent<GoogleMobileAdsDemoScript>();
        Assert.True(ads.DoShowInterstitial());
        Assert.True(ads.DoShowInterstitial());
        AdNetworkClient.online = false;
        // Still succeeds with the ad loaded before going offline; its follow-up request fails, so
        // the next show finds nothing and only three closes are counted.
        Assert.True(ads.DoShowInterstitial());
        Assert.Contains("HandleInterstitialFailedToLoad event received with message: Network Error", Printed);
        Assert.False(ads.DoShowInterstitial());
        Assert.Contains("Interstitial is not ready yet.", Printed);
        Assert.Equal(3, Count("HandleInterstitialClosed event received"));
    }
}
