/*
 * Tests road triggers that a car drives through. Each trigger is a 10×5×1 box across the road at
 * some z, and Go puts the car at that z and steps one frame so the trigger fires. The car comes
 * from CarTests.Car(), and Line and S come from CarTests through the static import. Timed effects
 * are checked on both sides of their expected delay.
 */
using UnityEngine;
using Xunit;
using static CarTests;

public class RoadTriggerTests
{
    static T Trig<T>(float z) where T : Component
    {
        // The box is 10 wide, 5 high and 1 deep, and the triggers sit 20 apart. A car moved to
        // another z has left the earlier box.
        var b = Scene.Add<BoxCollider>(typeof(T).Name, position: new Vector3(0, 0, z));
        b.size = new Vector3(10, 5, 1); b.isTrigger = true;
        return b.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Go does not move the car back out, unlike the phone tests. The next Go to a different z
    /// takes it out.
    /// </summary>
    static void Go(Component c, float z) { c.transform.position = new Vector3(0, 0, z); Host.Frame(); }

    [Fact]
    public void LowFuelSlowsThenStopsTheCarAndSlowAfterBridgeActsOnce()
    {
        var c = CarTests.Car();
        Trig<lowFuelStop>(20).car = c;
        Trig<NoGasAlertTrigger>(40).car = c;
        var lf = Trig<lowFuelTrigger>(60);
        var ind = Scene.Sound("low fuel indicator");
        lf.car = c; lf.lowFuelIndicator = ind.gameObject;
        var sb = Trig<slowAfterBridge>(80);
        sb.car = c; sb.afterSpeed = 7;
        // Running 1.1 s first lets start-up run before any crossing.
        Scene.Play(); Host.Run(1.1f);
        Assert.False(ind.gameObject.activeSelf);
        // Before the low fuel trigger has run, the stop and alert triggers change nothing: the
        // force stays 6 and no line shows after 5 s.
        Go(c, 20); Go(c, 40);
        Host.Run(5f);
        Assert.Equal(6f, c.motorForce);
        Assert.Null(Line);
        // The low fuel trigger plays the indicator, marks the car low on fuel and sets the force
        // to 9.
        Go(c, 60);
        Assert.True(ind.isPlaying && c.lowFuel);
        Assert.Equal(9f, c.motorForce);
        // The LowGas line appears between 3.4 and 3.6 s after the crossing.
        Host.Run(3.4f);
        Assert.Null(Line);
        Host.Run(0.2f);
        Assert.Equal(S("LowGas"), Line);
        // Now that fuel is low, the stop trigger cuts the force to 0.9.
        Go(c, 20);
        Assert.Equal(0.9f, c.motorForce);
        // The alert shows StillNoFuel at once, keeps it for 3.9 s and gives way to lowGasStop by
        // 4.1 s.
        Go(c, 40);
        Assert.Equal(S("StillNoFuel"), Line);
        Host.Run(3.9f);
        Assert.Equal(S("StillNoFuel"), Line);
        Host.Run(0.2f);
        Assert.Equal(S("lowGasStop"), Line);
        // Leaving the low fuel trigger and coming back changes nothing: the force stays 0.9 and
        // the indicator has been played only once.
        Go(c, 0); Go(c, 60);
        Assert.Equal(0.9f, c.motorForce);
        Assert.Single(ind.played);
        // The bridge trigger sets the force to afterSpeed and is destroyed by the next frame. A
        // destroyed component compares equal to null, so it asserts false.
        Go(c, 80);
        Assert.Equal(7f, c.motorForce);
        Host.Frame();
        Assert.False(sb);
    }

    [Fact]
    public void TheCarSetsLightsShowsBarrierNoticeAndCallsTheVan()
    {
        var c = CarTests.Car();
        var lt = Trig<carLightsTrigger>(20);
        lt.light1 = c.light1; lt.light2 = c.light2;
        lt.sparkAS = Scene.Sound("spark"); lt.sparkClick = Scene.Clip("click");
        Trig<barrierNoticeTrigger>(40);
        var van = Trig<callVanTrigger>(60).van = Scene.Make("van");
        // The key is set to 1 before Play and reads 0 afterwards, so start-up clears it.
        PlayerPrefs.SetInt("LogsNoticed", 1);
        Scene.Play(); Host.Run(1.1f);
        Assert.Equal(0, PlayerPrefs.GetInt("LogsNoticed"));
        Assert.False(van.activeSelf);
        // With lightsState left false, crossing turns both lights off and plays the click once.
        Go(c, 20);
        Assert.False(c.light1.enabled || c.light2.enabled);
        Assert.Equal(new[] { lt.sparkClick }, lt.sparkAS.played);
        // The barrier notice shows its first line and sets LogsNoticed back to 1. The second line
        // follows by 4.1 s.
        Go(c, 40);
        Assert.Equal(S("BarrierNotice1"), Line);
        Assert.Equal(1, PlayerPrefs.GetInt("LogsNoticed"));
        Host.Run(4.1f);
        Assert.Equal(S("BarrierNotice2"), Line);
        Go(c, 60);
        Assert.True(van.activeSelf);
    }

    [Fact]
    public void LightsFlickerWithSparksUntilTheStopTimeOnce()
    {
        var c = CarTests.Car();
        var lt = Trig<carLightsTrigger>(20);
        lt.light1 = c.light1; lt.light2 = c.light2;
        // The lights flicker until flickerStopTime, which is 1 here.
        lt.lightsState = lt.flickerLights = true;
        lt.flickerStopTime = 1;
        lt.sparkAS = Scene.Sound("spark"); lt.sparkContinous = Scene.Clip("sparks", 5);
        Scene.Play(); Host.Run(1.1f);
        Go(c, 20);
        Assert.True(lt.sparkAS.isPlaying);
        int flips = 0;
        // Counts the toggles of light1 frame by frame until Time.time reaches 2.05 or 20 toggles
        // have been seen, and checks that the two lights always match. Between 7 and 9 toggles are
        // expected.
        for (bool was = true; flips < 20 && Time.time < 2.05f; was = c.light1.enabled)
        {
            Host.Frame();
            if (c.light1.enabled != was) flips++;
            Assert.Equal(c.light1.enabled, c.light2.enabled);
        }
        Assert.InRange(flips, 7, 9);
        // After flickering ends, both lights take lightsState (on) and the continuous sparks stop.
        Host.Run(0.2f);
        Assert.True(c.light1.enabled && c.light2.enabled);
        Assert.False(lt.sparkAS.isPlaying);
        // The light is turned off by hand and the trigger entered again. It stays off, so the
        // trigger acts only once.
        c.light1.enabled = false;
        Go(c, 0); Go(c, 20);
        Assert.False(c.light1.enabled);
    }

    [Fact]
    public void TheBearWalksToItsTargetAndGoesUnlockingExplorer()
    {
        Scene.New();
        // The steamManager object carries the SteamManager tag and a steamAch, through which the
        // unlock reaches SteamClient.Unlocked.
        Scene.Add<steamManager>("steam", "SteamManager").gameObject.AddComponent<steamAch>();
        var bt = Trig<bearTrigger>(20);
        var bear = Scene.Add<Animator>("bear", position: new Vector3(-5, 0, 20));
        bear.gameObject.AddComponent<AudioSource>().clip = Scene.Clip("growl");
        // The bear starts at x = -5 and walks at 2 units a second toward the den at x = 5. After
        // 2.6 s it is at -5 + 2 × 2.6 = 0.2.
        bt.bear = bear.gameObject; bt.walkSpeed = 2;
        bt.target = Scene.Make("den", position: new Vector3(5, 0, 20)).transform;
        var p = Scene.Add<BoxCollider>("player", "Player");
        Scene.Play(); Host.Frame();
        Assert.False(bear.gameObject.activeSelf);
        Go(p, 20);
        Assert.True(bear.gameObject.activeSelf && bear.GetBool("walk"));
        Assert.Single(bear.GetComponent<AudioSource>().played);
        // EXPLORER is unlocked between 2.4 and 2.6 s after the crossing. By 5.1 s both the bear
        // and its trigger have been destroyed.
        Host.Run(2.4f);
        Assert.Empty(Steamworks.SteamClient.Unlocked);
        Host.Run(0.2f);
        Assert.Contains("EXPLORER", Steamworks.SteamClient.Unlocked);
        Assert.Equal(0.2f, bear.transform.position.x, 1);
        Host.Run(2.5f);
        Assert.False(bear);
        Assert.False(bt);
    }
}
