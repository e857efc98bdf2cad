/*
 * Builds a house where reflection fills the public fields of the event scripts with new objects.
 * Each object carries a sound, an Animation and an Animator. Every isPlayerHere field gets its own
 * trigger zone further along x. The player moves by Go, one frame per step, and turns by Look. The
 * three tests check what is enabled, played or unlocked, and whether the host quit, along the
 * parents' room and hiding ending, the doorbell and grandpa death, and the hello-door jumpscare.
 */
using UnityEngine;
using Xunit;

public class HorrorEventsTests
{
    static horrorEventsHandler H;
    static GameObject P;
    static Camera Cam;
    static copCar Car;
    /// <summary>
    /// House resets this running x, so each build numbers its zones from 10.
    /// </summary>
    static int X;

    /// <summary>
    /// Trigger zones are 2 wide, so a step 3 or more away counts as leaving.
    /// </summary>
    static T Z<T>(float x) where T : Component { var c = Scene.Add<BoxCollider>("zone", position: new Vector3(x, 0, 0)); (c.isTrigger, c.size) = (true, Vector3.one * 2); return c.gameObject.AddComponent<T>(); }
    static GameObject M(float x = 0, float z = 0) { var s = Scene.Sound("o", 60); s.transform.position = new Vector3(x, 0, z); s.gameObject.AddComponent<Animation>(); return s.gameObject.AddComponent<Animator>().gameObject; }
    static T A<T>(float x = 0, float z = 0) where T : Component => M(x, z).AddComponent<T>();
    static AudioSource S() => M().GetComponent<AudioSource>();
    // Each field gets a new object; zones at x 10 footsteps, 20 creak, 30 parents' door, 40 chase, 50 hide room.
    static T Wire<T>(T o)
    {
        foreach (var f in typeof(T).GetFields())
        {
            var t = f.FieldType;
            // Arrays get one element, clips are named after their field, and any other Component
            // gets a new object. The isPlayerHere test comes before the general Component test, so
            // those fields get zones. Other field types are left as they are.
            object v = t == typeof(GameObject) ? M() : t == typeof(AudioSource) ? S() : t == typeof(AudioSource[]) ? new[] { S() } : t == typeof(GameObject[]) ? new[] { M() } : t == typeof(AudioClip) ? Scene.Clip(f.Name)
                : t == typeof(Transform) ? M().transform : t == typeof(isPlayerHere) ? Z<isPlayerHere>(X += 10) : typeof(Component).IsAssignableFrom(t) ? M().AddComponent(t) : null;
            if (v != null) f.SetValue(o, v);
        }
        return o;
    }
    static void Go(float x) { P.transform.position = new Vector3(x, 0, 0); Host.Frame(); }
    static void Look(float y) => Cam.transform.rotation = Quaternion.Euler(0, y, 0);
    static int Bells => H.doorbell.played.Count;
    /// <summary>
    /// Death shows as the grain filter on and player control off.
    /// </summary>
    static bool Dead => Cam.GetComponent<CameraFilterPack_Film_Grain>().enabled && !P.GetComponent<FirstPersonAIO>().enabled;

    static void House()
    {
        Scene.New();
        X = 0;
        var gm = Scene.GM();
        Scene.Phone(gm.gameObject);
        Wire(gm.gameObject.AddComponent<notifCaller>());
        H = Wire(gm.gameObject.AddComponent<horrorEventsHandler>());
        Scene.Subtitles();
        // Unlocked achievements are read back through SteamClient later.
        Steamworks.SteamClient.Init(1);
        Scene.Add<steamAch>("steam", "SteamManager");
        P = Scene.Make("player", "Player", new Vector3(0, 0, -50));
        P.AddComponent<BoxCollider>();
        P.AddComponent<Rigidbody>();
        P.AddComponent<FirstPersonAIO>();
        Cam = Scene.MainCamera(P.transform.position, P.transform);
        // Adds every CameraFilterPack type in the assembly, so any filter the scripts turn on
        // exists on the camera.
        foreach (var t in typeof(CameraFilterPack_3D_Ghost).Assembly.GetTypes()) if (t.Name.StartsWith("CameraFilterPack")) Cam.gameObject.AddComponent(t);
        // The stop trigger at z 10 lies 1.6 ahead of the cop car at z 8.4.
        var stop = Scene.Add<BoxCollider>("stop", position: new Vector3(100, 0, 10));
        stop.isTrigger = true;
        (Car = A<copCar>(100, 8.4f)).gameObject.AddComponent<BoxCollider>();
        (H.blackPanel, H.parentsDoor.player, H.hideRoomDoor.player, H.copCar, Car.copCarStopper) = (gm.blackPanel, P, P, Car.gameObject, stop.gameObject);
        Scene.Play();
    }

    [Fact]
    public void ParentsRoomThenHidingToTheEnding()
    {
        House();
        var v = Wire(A<invaderSeenFromParents>(60, 10));
        v.playerCamera = Cam;
        Z<parentsRoomTrigger>(60).invader = v.invader;
        var s = Object.FindObjectOfType<showThisSub>();
        // Facing away at 60: after 4 s the invader is on but InvaderSeen1 is 0; turning back for
        // 3.1 s sets the flag, starts Walk and plays one sound.
        Look(180);
        Go(60);
        Assert.StartsWith("don't ask me why", Scene.Line(s));
        Host.Run(4f);
        Assert.True(v.invader.enabled && PlayerPrefs.GetInt("InvaderSeen1") == 0);
        Look(0);
        Host.Run(3.1f);
        Assert.True(PlayerPrefs.GetInt("InvaderSeen1") == 1 && v.GetComponent<Animator>().GetBool("Walk") && v.GetComponent<AudioSource>().played.Count == 1);
        v.invader.enabled = false;
        // Re-entering shows nothing until HasBeenDown is set and ParentsRoomTextShown is cleared.
        Go(-9); Go(60);
        Assert.False(v.invader.enabled || Scene.Line(s) != null);
        PlayerPrefs.SetInt("HasBeenDown", 1);
        PlayerPrefs.SetInt("ParentsRoomTextShown", 0);
        Go(-9); Go(60);
        Assert.StartsWith("and then don't ask", Scene.Line(s));

        // The hide room at 50 starts a timeline: at 8.1 s windows and Paula, 3 s later the glass
        // shatters, and 9.8 s after that comes the Paula notification.
        Go(50);
        Host.Run(8.1f);
        Assert.True(H.litWindows[0].activeSelf && H.paulaWalking.activeSelf);
        Host.Run(3f);
        Assert.True(H.shatterDone && H.glassShatter.isPlaying);
        Host.Run(9.8f);
        Assert.StartsWith("It's paula", H.GetComponent<notifCaller>().notificationText.text);
        // Zones 10, 20 and 30 bring the footsteps, the creak and the opened parents' door.
        Go(10); Go(20); Go(30);
        Assert.True(H.intruderLight.activeSelf && H.intruderFootsteps.GetComponent<AudioSource>().isPlaying && H.FloorCreak.GetComponent<AudioSource>().isPlaying && H.parentsDoor.opened);
        // The car is hidden by 4.9 s. By 11.5 s the music plays and the car has stopped, and 0.3 s
        // later the end text and ach_03 follow.
        Host.Run(4.9f);
        Assert.False(Car.gameObject.activeSelf);
        Host.Run(6.6f);
        Assert.True(H.endingMusic.isPlaying && H.brokenGlass.activeSelf && Car.speed <= 0 && !H.endText.activeSelf);
        Host.Run(0.3f);
        Assert.True(H.endText.activeSelf && Steamworks.SteamClient.Unlocked.Contains("ach_03"));
        // After 27 s the black is under 0.3 with no quit yet; 2 s later it is full and the host
        // quits, with one doorbell.
        Host.Run(27f);
        Assert.True(H.blackPanel.canvasRenderer.GetAlpha() < 0.3f && !Host.Quit);
        Host.Run(2f);
        Assert.True(H.blackPanel.canvasRenderer.GetAlpha() == 1 && Host.Quit && Bells == 1);
    }

    [Fact]
    public void BellBlindsStepsStaresAndTheKillingGrandpa()
    {
        House();
        Scene.Add<TMPro.TextMeshProUGUI>("hint", "ControlsText");
        var (b, f, g) = (Wire(Z<openBlinds>(70)), Wire(Z<footstepsTrigger>(80)), Wire(A<parentsRoomGrandpa>(45)));
        Z<destroyStareGranpa>(90);
        var stare = Scene.Add<BoxCollider>("stare", "Clickable", new Vector3(90, 0, 0));
        g.gameObject.AddComponent<BoxCollider>();
        g.gameObject.SetActive(false);
        (g.player, g.playerCamera, g.playerFoot, g.audios, H.parentsRoomInvader) = (P, Cam.gameObject, P.transform, H.audios, g.gameObject);
        // After K and L, the doorbell rings once within 22 s and a second time by 33.1 s.
        Host.Press(KeyCode.K);
        Host.Press(KeyCode.L);
        Host.Run(22f);
        Assert.Equal(1, Bells);
        Host.Run(11.1f);
        Assert.Equal(2, Bells);
        // The blind at 70 opens within 0.6 s.
        Go(70);
        Host.Run(0.6f);
        Assert.True(b.blind.GetBlendShapeWeight(0) >= 99);
        // Entering the footsteps zone twice plays its sound once, closes the blind and removes the
        // stare object.
        Go(80); Go(-9); Go(80);
        Host.Run(0.6f);
        Assert.True(b.blind.GetBlendShapeWeight(0) <= 1 && f.footstepsAS.played.Count == 1 && stare == null);
        // Zones 30 and 40 set grandpa running; reaching 45 kills the player with the glitch clip
        // and the death sound, and 12 s later the host quits without the ending.
        Go(30); Go(40);
        Assert.True(g.GetComponent<Animator>().GetBool("run"));
        Go(45);
        Assert.True(H.playerDead && Dead && g.eerie.clip == g.glitchBeforeQuit && g.deathSound.isPlaying);
        Host.Run(12f);
        Assert.True(Host.Quit && Car.gameObject.activeSelf && !H.ending && H.endingMusic.played.Count == 0);
    }

    [Fact]
    public void HelloDoorArmsAJumpscareFiredOnceWhenSeen()
    {
        House();
        var j = Wire(A<jumpscareCube>(0, 4));
        (j.playerCamera, j.jumpscareTrigger, j.playerScript) = (Cam, Z<jumpscareTriggerHello>(0), P.GetComponent<FirstPersonAIO>());
        var d = A<DoorHelloGrandpa>(0, 1.5f);
        (d.tag, d.player, d.helloGrandpaOBJ, d.jumpscareCube) = ("Door", P, M(), j);
        d.gameObject.AddComponent<BoxCollider>();
        Go(0);
        Scene.Click(d.transform.position);
        Assert.True(d.opened && !d.helloGrandpaOBJ.activeSelf);
        // Stepping out to x -3 and back re-enters the trigger; facing away keeps grandpa hidden,
        // and facing back fires the kill within 0.3 s.
        Go(-3);
        Host.Run(1.5f);
        Look(180);
        Go(0);
        Host.Run(0.5f);
        Assert.False(j.grandpa.activeSelf);
        Look(0);
        Host.Run(0.3f);
        Assert.True(j.grandpa.GetComponent<Animator>().GetBool("kill") && Dead && j.eerie.isPlaying && j.jumpscareLight.activeSelf);
        // The host quits by 11 s, with the cube's sound played once.
        Host.Run(11f);
        Assert.True(Host.Quit && j.audioSource.played.Count == 1);
    }
}
