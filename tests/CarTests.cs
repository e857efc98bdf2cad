/*
 * Builds a driving scene around carEP2 and checks getting out and in, driving, collisions and the
 * failed-start breakdown. Car wires up the game manager, phone, sound and breakdown managers,
 * subtitles, and the car's wheel, needle, lights, smoke, boot trigger and audio sources. It also
 * adds a seated camera and a walking player placed 30 units back and left inactive. Car fills the
 * static Gm and Sub fields, which the other helpers read and which CarControlTests also uses. Line
 * reads the current subtitle and S looks up an ep2_subs key, so asserts compare text fetched by
 * key.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class CarTests
{
    /// <summary>
    /// Reset by every Car call. Line reads through it, so Line is only meaningful after Car has
    /// run.
    /// </summary>
    internal static showThisSub Sub;
    internal static gameManager Gm;

    // The driving scene: GM, panels, subtitles, the car and both players.
    internal static carEP2 Car(bool test = true)
    {
        Scene.New();
        Gm = Scene.GM(test);
        Scene.Phone(Gm.gameObject);
        var sm = Gm.gameObject.AddComponent<soundManager>();
        sm.ambienceSound = Scene.Sound("ambience"); sm.initaialVolume = 0.2f; sm.maxVolume = 0.8f;
        var bm = Gm.gameObject.AddComponent<carBreakdownEventManager>();
        bm.pickupTruck = Scene.Make("truck");
        Gm.blackPanel.tag = "BlackPanel";
        Scene.Add<TextMeshProUGUI>("controls", "ControlsText");
        Sub = Scene.Subtitles();
        var t = Scene.Add<Rigidbody>("car").transform;
        t.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        var c = bm.car = t.gameObject.AddComponent<carEP2>();
        c.breakdownManager = bm; c.motorForce = c.accelerateValue = 6;
        (c.steeringHandle = Scene.Make("wheel", parent: t).transform).localEulerAngles = new Vector3(20, 0, 0);
        (c.speedPointer = Scene.Make("needle", parent: t).transform).localEulerAngles = new Vector3(10, 0, -96.5f);
        c.carPlayer = Scene.Make("seated", parent: t);
        Scene.MainCamera(new Vector3(0, 1.2f, 0), c.carPlayer.transform);
        var p = c.mainPlayer = Scene.Make("player", "Player", new Vector3(0, 0, -30));
        var cam = p.AddComponent<itemPick>().playerCam = Scene.MainCamera(new Vector3(0, 1.5f, -30), p.transform).transform;
        p.GetComponent<itemPick>().itemHere = Scene.Make("hand", parent: cam).transform;
        // The walking player starts inactive; it is only turned on when the car is left.
        p.SetActive(false);
        // Sits at local x 3. The walking player appears here on exit, and the bag in the
        // boot-items test is placed beside it.
        c.getOutHere = Scene.Make("out", position: new Vector3(3, 0, 0), parent: t).transform;
        (c.light1 = Scene.Add<Light>("light 1", parent: t)).intensity = 2;
        c.light2 = Scene.Add<Light>("light 2", parent: t);
        c.batterySmoke = Scene.Add<ParticleSystem>("smoke", parent: t);
        c.carBody = new Material(null);
        c.playerPurse = Scene.Make("purse");
        // A trigger 1.5 behind the car's centre that carries the bootItemsDetector. The boot-items
        // test moves the bag onto this position for it to count as loaded.
        var boot = Scene.Add<BoxCollider>("boot", position: new Vector3(0, 0, -1.5f), parent: t);
        boot.isTrigger = true;
        c.bootChecker = boot.gameObject.AddComponent<bootItemsDetector>();
        // Each audio source is parented to the car, so asserts can read back what each one played.
        AudioSource S(string n) => Scene.Sound(n, 1, t);
        c.acclerateAudiosource = S("accelerate"); c.idleAudiosource = S("idle"); c.handbreakAudiosource = S("handbrake");
        c.carHitAS = S("hit"); c.engineStartAS = S("engine"); c.eerieAS = S("eerie");
        c.carDoorSound = Scene.Clip("door"); c.handbreakSound = Scene.Clip("handbrake");
        c.engineStartSound = Scene.Clip("start"); c.engineFailStart = Scene.Clip("fail"); c.eerieSound = Scene.Clip("eerie");
        c.toDriveControlsText = Scene.Add<TextMeshProUGUI>("to drive");
        return c;
    }

    /// <summary>
    /// Null when no subtitle is showing, which several asserts rely on.
    /// </summary>
    internal static string Line => Scene.Line(Sub);
    internal static string S(string key) => Scene.Text("ep2_subs", key);

    internal static void Click(Component c) => Scene.Click(c.transform.position);

    /// <summary>
    /// Every test waits 1.1 s after Play before using the car, so GetOut does the same before
    /// tapping Space, then waits 1.6 s for the exit.
    /// </summary>
    static void GetOut()
    {
        Scene.Play(); Host.Run(1.1f);
        Scene.Tap(KeyCode.Space); Host.Run(1.6f);
    }

    [Fact]
    public void StartsInAndDrivesForwardWheelAndNeedleKeepingTheirTilt()
    {
        var c = Car();
        // With bridgeCarPoint set, the car is expected to start at the bridge transform, which is
        // x 100 with a yaw of 90. After 7 s of full throttle it should end 25–35 units further
        // along x, with z still 0.
        c.bridgeCarPoint = true;
        (c.bridgeCarPointT = Scene.Make("bridge", position: new Vector3(100, 0, 0)).transform).eulerAngles = new Vector3(0, 90, 0);
        Scene.Play(); Host.Run(1.1f);
        Assert.True(c.inCar && c.tag == "Car");
        Host.SetAxis("Vertical", 1);
        Host.Run(7f);
        Assert.InRange(c.transform.position.x, 125f, 135f);
        Assert.Equal(0f, c.transform.position.z, 2);
        // The needle starts at z −96.5 and is expected to read between 172 and 175 at this speed.
        // Its x tilt of 10 and the wheel's x tilt of 20 must survive the rotation.
        Assert.InRange(c.speedPointer.localEulerAngles.z, 172f, 175f);
        Assert.Equal(10f, c.speedPointer.localEulerAngles.x, 1);
        Assert.Equal(20f, c.steeringHandle.localEulerAngles.x, 1);
    }

    [Fact]
    public void SpaceGetsOutAClickGetsInForwardStartsTheEngine()
    {
        var c = Car();
        var amb = Gm.GetComponent<soundManager>().ambienceSound;
        Scene.Play(); Host.Run(1.1f);
        Scene.Tap(KeyCode.Space);
        Host.Run(1.2f);
        // The panel is fully black by 1.2 s, but the switch to the walking player at getOutHere
        // comes only 0.6 s later. After it, the car is tagged Clickable and the ambience has risen
        // to 0.8.
        Assert.Equal(1f, Gm.blackPanel.canvasRenderer.GetAlpha(), 2);
        Assert.False(c.mainPlayer.activeSelf);
        Host.Run(0.6f);
        Assert.True(c.mainPlayer.activeSelf && !c.carPlayer.activeSelf);
        Assert.Equal(c.getOutHere.position, c.mainPlayer.transform.position);
        Assert.Equal("Clickable", c.tag);
        Assert.Equal(0.8f, amb.volume, 3);
        Click(c); Host.Run(1.6f);
        Assert.True(c.carPlayer.activeSelf && !c.mainPlayer.activeSelf && c.tag == "Car");
        // Getting in plays the handbrake clip and then the door clip, both through the handbrake
        // source and in that order.
        Assert.Equal(new[] { c.handbreakSound, c.carDoorSound }, c.handbreakAudiosource.played);
        Host.SetAxis("Vertical", 1);
        // The engine clip plays and the ambience drops back to 0.2 within 0.9 s of forward input,
        // but the car has not moved yet. Movement starts within the next 0.5 s.
        Host.Run(0.9f);
        Assert.Equal(0.2f, amb.volume, 3);
        Assert.Equal(new[] { c.engineStartSound }, c.engineStartAS.played);
        Assert.Equal(0f, c.transform.position.z, 3);
        Host.Run(0.5f);
        Assert.True(c.transform.position.z > 0.1f);
    }

    [Fact]
    public void GettingInNeedsNearnessBootItemsEmptyHandsAndTheStory()
    {
        var c = Car();
        var bag = Scene.Add<BoxCollider>("bag", "BootItem", new Vector3(3, 0, 1.5f));
        bag.size = Vector3.one * .3f;
        // Checks run in turn. Standing too far away gives no line. An unloaded BootItem gives
        // BootItemCheckFail. Carrying the food gives no line. Carrying the bag gives
        // CouldPutThatInBoot. Then each PlayerPrefs flag gives its own line.
        GetOut();
        var p = c.mainPlayer.transform;
        p.position = new Vector3(5, 0, 0);
        Click(c);
        Assert.Null(Line);
        p.position = c.getOutHere.position;
        Click(c);
        Assert.Equal(S("BootItemCheckFail"), Line);
        var food = Scene.Add<BoxCollider>("food", "StoreItem", new Vector3(3, 0, 1.5f));
        c.mainPlayer.GetComponent<itemPick>().storeDoor = Scene.Add<isPlayerHere>("store");
        Click(food); Host.Run(5.1f);
        Click(c);
        Assert.Null(Line);
        Scene.Tap(KeyCode.G);
        Click(bag);
        Click(c);
        Assert.Equal(S("CouldPutThatInBoot"), Line);
        Scene.Tap(KeyCode.G);
        bag.transform.position = c.bootChecker.transform.position;
        // Zeroing the velocity keeps the bag resting inside the boot trigger after it is moved
        // there.
        bag.GetComponent<Rigidbody>().velocity = Vector3.zero;
        PlayerPrefs.SetInt("LogMoved", 1);
        Click(c);
        Assert.Equal(S("HadToClearLogs"), Line);
        PlayerPrefs.SetInt("LogMoved", 0); PlayerPrefs.SetInt("NorwoodAlert", 1);
        Click(c);
        Assert.Equal(S("HadToBuyFoodForMilo"), Line);
        Host.Run(1.6f);
        Assert.False(c.inCar);
        // NorwoodAlert is still set here, yet with lowFuel true the next click seats the player.
        c.lowFuel = true;
        Click(c); Host.Run(1.6f);
        Assert.True(c.inCar && c.carPlayer.activeSelf);
    }

    [Fact]
    public void ABlockedCarStopsWithAHitFenceHitsSpeakOnceIn3s()
    {
        var c = Car(false);
        var f = Scene.Add<BoxCollider>("fence", "Fence", new Vector3(0, 0, 50)).transform;
        // Runs a frame after each move so the car sees the fence in its new place.
        void Fence(Vector3 v) { f.position = v; Host.Frame(); }
        Scene.Play();
        Gm.StartScene();
        Host.Run(2f);
        Assert.InRange(c.transform.position.z, 5.5f, 6.5f);
        var at = c.transform.position;
        // Holding the car in place for many frames gives one hit sound, not one per frame, and the
        // car stays where it was held.
        for (int i = 0; i < 150; i++) { c.transform.position = at; Host.Frame(); } // a wall holds it
        Assert.Single(c.carHitAS.played);
        Host.Run(1f);
        Assert.Equal(at, c.transform.position);
        // Touching the fence straight after the held hit adds no sound and no line. After the
        // fence is moved away and 1.1 s pass, a touch plays the second hit and one of two lines.
        // An immediate retouch stays silent.
        Fence(at);
        Assert.Single(c.carHitAS.played);
        Assert.Null(Line);
        Fence(Vector3.one * 50);
        Host.Run(1.1f);
        Fence(at);
        Assert.Equal(2, c.carHitAS.played.Count);
        Assert.Contains(Line, new[] { S("CarHitsVan"), S("TerribleDriver") });
        Fence(Vector3.one * 50); Fence(at);
        Assert.Equal(2, c.carHitAS.played.Count);
    }

    [Fact]
    public void WithLogsSettledWFailsThenSmokesThenBreaksDown()
    {
        var c = Car();
        GetOut();
        // With LogsSettled set, pressing W plays the fail clip instead of starting the engine.
        PlayerPrefs.SetInt("LogsSettled", 1);
        Click(c); Host.Run(1.6f);
        // A frame long enough for several physics steps still counts the press once.
        Host.FrameDelta = 0.05f;
        Scene.Tap(KeyCode.W);
        Host.FrameDelta = 0.02f;
        Assert.Equal(new[] { c.engineFailStart }, c.engineStartAS.played);
        // The smoke and eerie sound come about 3 s after the failed start: not by 2.9 s, but by
        // 3.1 s. A second W press brings CarWouldntStart a little over a second later.
        Host.Run(2.9f);
        Assert.False(c.batterySmoke.isPlaying || Line == S("CarWouldntStart"));
        Host.Run(0.2f);
        Assert.True(c.batterySmoke.isPlaying);
        Assert.Equal(new[] { c.eerieSound }, c.eerieAS.played);
        Scene.Tap(KeyCode.W);
        Host.Run(1.02f);
        Assert.Equal(S("CarWouldntStart"), Line);
    }
}
