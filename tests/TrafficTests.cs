/*
 * Drives the traffic, van, crash and breakdown scripts in a scripted host. Each test builds
 * colliders, straight paths, sounds and cameras in a fresh scene. It then moves objects by hand
 * and advances time with Run or Frame to check when vans, cars, trucks, subtitles, camera filters
 * and scene loads react. Box, Path and Cam are the shared builders that every test relies on.
 */
using System.Collections.Generic;
using System.Linq;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static Scene;
using static UnityEngine.Host;

public class TrafficTests
{
    static Vector3 V(float x, float z) => new Vector3(x, 0, z);

    /// <summary>
    /// Builds a named object with a cube collider of the given edge length. trigger makes the
    /// collider a trigger, and tag is passed through to Make.
    /// </summary>
    static GameObject Box(string n, Vector3 at, float size = 1, bool trigger = false, string tag = null)
    {
        var b = Make(n, tag, at).AddComponent<BoxCollider>();
        b.size = Vector3.one * size; b.isTrigger = trigger;
        return b.gameObject;
    }

    /// <summary>
    /// Builds a two-point straight path from (x, 0, 0) to (x, 0, z), so progress along it shows up
    /// as growth in z.
    /// </summary>
    static PathCreator Path(float z, float x = 0) { var p = Add<PathCreator>("path"); p.points = new[] { V(x, 0), V(x, z) }; return p; }

    [Fact]
    public void TheCarSendsTheTrafficVanAlongItsPath()
    {
        New();
        var st = Box("traffic", V(9, 0), 4, true).AddComponent<spawnTraffic>();
        st.pathCreator = Path(20); st.van = Make("van"); st.speed = 10;
        var car = Box("car", V(0, 3), tag: "Car");
        var trig = Box("trigger", V(0, 3), 1, true).AddComponent<destroyOnTrigger>();
        var mover = Box("mover", default).AddComponent<translateForward>();
        mover.speed = 2; trig.toDestroyOnTrigger = mover.gameObject;
        Play(); Run(0.5f);
        Assert.True(trig && !st.van.activeSelf);
        // The van moves at speed 10 for 1 s along its z path and ends near z 10. The mover ends
        // near z 2, and once the car has left the trigger box, both the mover and the trigger are
        // gone.
        car.transform.position = V(9, 0); Run(1);
        Assert.InRange(st.van.transform.position.z, 9.5f, 10.1f);
        Assert.InRange(mover.transform.position.z, 2f, 2.1f);
        Assert.False(mover || trig);
        // At 10 units a second, the 20-unit path takes 2 s, so after 2.1 s in total the van no
        // longer exists.
        Run(1.1f);
        Assert.False(st.van);
    }

    [Fact]
    public void TheSpawnerSendsACarEveryMinToMaxSeconds()
    {
        New();
        var pre = Make("prefabs"); pre.SetActive(false);
        // Each prefab sits under an inactive parent and carries a sound, a carScript and a
        // collider. The spawner parents its copies to itself, so its last child is the newest car.
        GameObject Car(string n) { var g = Sound(n, 5, pre.transform).gameObject; g.AddComponent<carScript>(); g.AddComponent<BoxCollider>(); return g; }
        var sp = Add<carSpawner>("spawner"); sp.minTime = 1; sp.maxTime = 2; sp.car1 = Car("car1"); sp.car2 = Car("car2");
        Box("destroy", new Vector3(0, -20, 0), 2, true).AddComponent<destoryCar>();
        Play();
        var cars = new List<carScript>(); float last = 0; var t = sp.transform;
        // Over 600 frames, a child not yet recorded counts as a new car. It must arrive 1 to 2
        // seconds after the previous one (small tolerance for frame steps), have a speed from 3 to
        // 8 and have played its sound exactly once.
        for (int f = 0; f < 600; f++)
        {
            Frame();
            var c = t.childCount > 0 ? t.GetChild(t.childCount - 1).GetComponent<carScript>() : null;
            if (c == null || cars.Contains(c)) continue;
            Assert.InRange(Time.time - last, 0.99f, 2.03f); last = Time.time;
            Assert.InRange(c.speed, 3f, 8f);
            Assert.Single(c.GetComponent<AudioSource>().played);
            cars.Add(c);
        }
        // The first car no longer exists by the end. The destoryCar trigger box sits 20 units
        // below the spawner.
        Assert.False(cars[0]);
    }

    [Fact]
    public void TheBadGuySetsTheGasStationVanOff()
    {
        New();
        var gm = GM(); var sub = Subtitles();
        var sv = Box("trigger", default, 3, true).AddComponent<startVanAtGasStation>();
        sv.gameObject.AddComponent<AudioSource>().clip = Clip("van start");
        sv.pathCreator = Path(150); sv.speed = 10; sv.headLights = Make("lights");
        var van = Box("van", V(5, 5), 2).AddComponent<BadGuysVan>();
        (sv.van = van.gameObject).AddComponent<Rigidbody>(); van.gameObject.AddComponent<Animation>();
        van.AS = Sound("crash"); van.engineAS = Sound("engine"); van.engineAS.volume = 0.8f;
        var bad = Box("bad guy", V(9, 0), tag: "BadGuy").AddComponent<GasStationBadGuy>();
        var run = bad.gameObject.AddComponent<AudioSource>(); run.clip = Clip("run", 99); bad.van = van.transform;
        var car = Box("car", V(-9, 0), tag: "Car");
        // Touches the van with the car for one frame and then moves the car away, so each call
        // makes one separate contact.
        void Hit() { car.transform.position = van.transform.position; Frame(); car.transform.position = V(-9, 0); Frame(); }
        // After 1.5 s the van is still at the origin with its headlights on, and its engine volume
        // has dropped from 0.8 to between 0.35 and 0.45.
        Play(); Run(1.5f);
        Assert.True(van.transform.position == Vector3.zero && sv.headLights.activeSelf);
        Assert.InRange(van.engineAS.volume, 0.35f, 0.45f);
        while (bad) Frame();
        Assert.True(!run.isPlaying && sv.GetComponent<AudioSource>().isPlaying);
        Run(1);
        Assert.InRange(van.transform.position.z, 2f, 3f);
        Hit();
        Assert.Equal(Text("ep2_subs", "CarHitsVan"), Line(sub));
        // While the game manager reports death, the van keeps its z for a whole second.
        gm.isDead = true; float z = van.transform.position.z; Run(1);
        Assert.Equal(z, van.transform.position.z);
        // A second hit after 9.1 s more shows no subtitle and leaves the headlights off. The crash
        // sound has played once for each of the two hits.
        gm.isDead = false; Run(9.1f); Hit();
        Assert.False(sv.headLights.activeSelf || Line(sub) != null);
        Assert.Equal(2, van.AS.played.Count);
        // Pressing V while dead puts the van back at the origin with its headlights on. After 7 s
        // alive, the van is destroyed.
        gm.isDead = true; Tap(KeyCode.V);
        Assert.True(van.transform.position == Vector3.zero && sv.headLights.activeSelf);
        gm.isDead = false; Run(7);
        Assert.False(van);
    }

    /// <summary>
    /// Lists five filter types in a fixed order. Cam adds the first n of them, all disabled, so a
    /// camera built with n 4 lacks the last one, and a test can count which filters a crash turns
    /// on.
    /// </summary>
    static readonly System.Type[] Filters = { typeof(CameraFilterPack_Blur_Focus), typeof(CameraFilterPack_Distortion_Dream),
        typeof(CameraFilterPack_Real_VHS), typeof(CameraFilterPack_Film_Grain), typeof(CameraFilterPack_3D_Anomaly) };

    static Behaviour[] Cam(out GameObject g, int n = 5)
    {
        var c = g = Make("camera");
        var fs = Filters.Take(n).Select(t => (Behaviour)c.AddComponent(t)).ToArray();
        foreach (var f in fs) f.enabled = false;
        return fs;
    }

    /// <summary>
    /// Runs once with the car and once with the player entering the crash trigger.
    /// </summary>
    [Theory, InlineData(true), InlineData(false)]
    public void TheCarOrPlayerCrashingEndsTheRunOnce(bool byCar)
    {
        New();
        var gm = GM(false); var phone = Phone(gm.gameObject);
        var c = Box("crash", V(0, 9), 1, true).AddComponent<crashOnCollision>();
        c.audios = new[] { Sound("music", 99) }; c.glitchBeforeQuit = Clip("glitch");
        c.eerie = Sound("eerie"); c.deathSound = Sound("death"); c.heartBeatAS = Sound("heart");
        c.thud = Sound("thud");
        var p = c.player = Box("player", default, tag: "Player");
        var fpc = p.AddComponent<FirstPersonController>(); var look = p.AddComponent<MouseLook>();
        var pf = Cam(out c.playerCamera); c.vanPath = Make("path");
        var cf1 = Cam(out c.carCam1); var cf2 = Cam(out c.carCam2, 4); var idle = c.carCam1.AddComponent<idleCam>();
        // Only what the crash touches of the car.
        var car = Box("car", V(9, 0), tag: "Car").AddComponent<carEP2>(); car.enabled = false;
        (c.crashLight = Make("light")).SetActive(false);
        // The music is started by hand after the first frame, so the test can see the crash stop
        // it.
        Play(); Frame(); c.audios[0].Play();
        (byCar ? car.transform : p.transform).position = c.transform.position; Frame();
        Assert.True(gm.isDead && !phone.enabled && !c.vanPath.activeSelf && !c.audios[0].isPlaying);
        // A car crash enables all five filters on car camera 1 and all four on car camera 2. A
        // player crash enables only the five on the player camera.
        Assert.Equal(byCar ? new[] { 0, 5, 4 } : new[] { 5, 0, 0 }, new[] { pf, cf1, cf2 }.Select(fs => fs.Count(f => f.enabled)));
        // In a car crash, the idle camera and crash light stay off while first-person control and
        // mouse look stay on. A player crash flips each of these.
        Assert.Equal(new[] { !byCar, byCar, byCar, !byCar }, new[] { idle.enabled, fpc.enabled, look.enabled, c.crashLight.activeSelf });
        // The glitch clip is played exactly once, through the eerie source.
        Assert.Equal(new[] { c.glitchBeforeQuit }, c.eerie.played);
        Assert.True(c.thud.isPlaying && c.deathSound.isPlaying && c.heartBeatAS.isPlaying);
        (byCar ? p.transform : car.transform).position = c.transform.position; Run(9.9f);
        Assert.True(c.deathSound.played.Count == 1 && LoadedScenes.Count == 0);
        // At 10 s the main menu scene loads.
        Run(0.1f);
        Assert.Equal(new[] { "main menu EP2" }, LoadedScenes);
    }

    [Fact]
    public void TheBreakdownBringsTheCivilianCarThenTheTrucker()
    {
        New();
        var gm = GM(); var sub = Subtitles();
        var civ = gm.gameObject.AddComponent<civilianCarManager>();
        var civil = civ.civilianCar = Make("civilian"); civ.pathCreator = Path(200, 50); civ.speed = 10;
        var m = gm.gameObject.AddComponent<carBreakdownEventManager>();
        m.blackPanel = gm.blackPanel; m.mixer = gm.mixer; m.speedUp = true;
        var time = m.timeText = Typer("time").GetComponent<TextMeshProUGUI>();
        // Only what the breakdown touches of the car.
        var car = m.car = Add<carEP2>("car"); car.enabled = false;
        car.light1 = car.light2 = Add<Light>("lights"); car.carBody = new Material(null);
        (car.breakdownLights = Make("lights")).SetActive(false);
        var truck = m.pickupTruck = Box("truck", default);
        m.whaleSound = Sound("whale"); m.ambienceAS = Sound("ambience"); m.ambienceAfterBreakdown = Clip("night");
        m.pathCreator = Path(60); m.speed = 5; m.skyboxAfterBreakdown = new Material(null);
        var talk = Add<truckerDialoguesInside>("trucker"); talk.dialogueUI = gm.dialogueUI; talk.dialogueText = Typer();
        var dt = Box("talk", V(0, 15), 2, true).AddComponent<DriverConversationTrigger>(); dt.pickupTruck = truck; dt.truckerDialogues = talk;
        Box("motel", V(0, 35), 2, true).AddComponent<motelSceneTrigger>().pickupTruck = truck;
        Play(); Run(1.1f);
        var panel = gm.blackPanel.canvasRenderer;
        // With the player in the car, CarNoStart(0.5) starts the breakdown. At 0.55 s the first of
        // eight narration lines shows, and each following line appears 0.1 s after the one before.
        car.inCar = true; m.CarNoStart(0.5f); Run(0.55f);
        foreach (var k in new[] { "CarWouldntStart", "JustLikeThatStranded", "NotStartingToBelieve", "FeltUnease", "StraightOuttaHorrorMovie",
            "ParanoidOfHitchhiking", "HadNoChoice", "SomeoneToPass" })
        {
            Assert.Equal(Text("ep2_subs", k), Line(sub)); Run(0.1f);
        }
        // Getting out of the car leads 1.55 s later to a fully black panel with the civilian car
        // still hidden. 0.1 s more shows the car and swaps the ambience to the night clip.
        Run(0.3f); car.inCar = false; Run(1.55f);
        Assert.True(panel.GetAlpha() == 1 && !civil.activeSelf);
        Run(0.1f);
        Assert.True(civil.activeSelf && m.ambienceAS.clip == m.ambienceAfterBreakdown);
        // Five seconds later the screen is still black, with the new skybox and the
        // 18-minutes-later text. After 5.5 s more it has faded out and no subtitle is shown.
        Run(5);
        Assert.True(panel.GetAlpha() == 1 && RenderSettings.skybox == m.skyboxAfterBreakdown);
        Assert.Equal(Text("ep2_Controls", "18MinsLater"), time.text);
        Run(5.5f);
        Assert.True(panel.GetAlpha() == 0 && Line(sub) == null);
        Run(3.6f);
        Assert.Equal(Text("ep2_subs", "AsCarNeared"), Line(sub));
        // Pressing T blacks out the panel and hides the truck within 1.5 s. After 1.1 s more the
        // truck and breakdown lights show, the car light is off and the dialogue UI is closed.
        Tap(KeyCode.T); Run(1.5f);
        Assert.True(panel.GetAlpha() == 1 && !truck.activeSelf);
        Run(1.1f);
        Assert.True(truck.activeSelf && car.lightsOffWhenOut && car.breakdownLights.activeSelf && !car.light1.enabled && !talk.dialogueUI.activeSelf);
        Run(2);
        Assert.Equal(Text("ep2_Controls", "20MinsLater"), time.text);
        Assert.Equal(Text("ep2_dialogues", "trucker_0"), talk.dialogueText.GetComponent<TextMeshProUGUI>().text);
        // Two stop calls take the speed from 5 to 4.88. Accelerating for 8 s brings it to about
        // 5.2, by which time the motel scene has loaded.
        m.stopPickupTruck(); m.stopPickupTruck();
        Assert.Equal(4.88f, m.speed, 3);
        m.AcceleratePickupTruck(); Run(8);
        Assert.InRange(m.speed, 5.2f, 5.215f);
        Assert.Equal(new[] { "EP2 Motel Scene" }, LoadedScenes);
    }

    [Fact]
    public void ThePickupTruckMovesWhileThePlayerLivesTillItsPathEnd()
    {
        New();
        var gm = GM(); var m = gm.gameObject.AddComponent<carBreakdownEventManager>();
        var t = m.pickupTruck = Make("truck"); m.pathCreator = Path(10); m.speed = 5; m.spawnTruckAtStart = true;
        // Accelerating while dead leaves the truck at the origin. Once alive, 1.8 s at speed 5
        // puts it between z 9 and 9.9 on the 10-unit path, and 0.2 s more reaches the end, where
        // the truck is destroyed.
        Play(); Frame(); gm.isDead = true; m.AcceleratePickupTruck(); Run(1);
        Assert.Equal(Vector3.zero, t.transform.position);
        gm.isDead = false; Run(1.8f);
        Assert.InRange(t.transform.position.z, 9f, 9.9f);
        Run(0.2f);
        Assert.False(t);
    }
}
