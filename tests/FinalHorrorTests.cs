/*
 * Checks the final horror sequence run by FinalHorrorManagerEP2 (aliased as H), along with the mic
 * meter, the outro texts and the end credits. Build puts the phone, H and FlashManager on the game
 * manager. It adds a player with controller and mouse look, a camera carrying six filter effects,
 * the door creeper, the door with its dialogue, a jumpscare creeper and zone, a closet, four look
 * points, the flash light and a mic reader. Wire then fills the null sound, clip and object
 * fields. BreakIn runs until the door is broken open, optionally with the player in the closet.
 * The test flag shortens the waits, as BreakIn's 1 s versus 16 s and 3.05 s versus 12.05 s show.
 */
using System.Linq;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using H = FinalHorrorManagerEP2;

public class FinalHorrorTests
{
    static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    static GameObject M(string n, Vector3 p = default) => Scene.Make(n, position: p);
    static T A<T>(GameObject g) where T : Component => g.AddComponent<T>();
    static void R(float secs) => Host.Run(secs);
    static void Box(GameObject g, Vector3 s, bool t = false) { var b = A<BoxCollider>(g); b.size = s; b.isTrigger = t; }
    /// <summary>
    /// Build fills this in a fixed order and turns on only index 5. AssertDead expects the reverse:
    /// index 5 off and the other five on.
    /// </summary>
    static Behaviour[] fx;

    // Each unset sound, clip and object field gets its own.
    static void Wire(object o)
    {
        foreach (var f in o.GetType().GetFields())
            if (f.GetValue(o) == null)
                f.SetValue(o, f.FieldType == typeof(AudioSource) ? Scene.Sound(f.Name, 100) : f.FieldType == typeof(AudioClip) ? Scene.Clip(f.Name)
                    : f.FieldType == typeof(AudioClip[]) ? new[] { Scene.Clip(f.Name) } : f.FieldType == typeof(GameObject) ? M(f.Name) : null);
    }

    static H Build(bool test)
    {
        Scene.New();
        var gm = Scene.GM(test);
        Wire(A<escPhone>(gm.gameObject));
        var h = A<H>(gm.gameObject);
        var f = A<FlashManager>(gm.gameObject);
        var p = h.player = Scene.Make("player", "Player");
        Box(p, V(0.5f, 4, 0.5f)); A<FirstPersonController>(p); A<MouseLook>(p);
        var cam = h.playerCamera = Scene.MainCamera(V(0, 1.6f, 0), p.transform).gameObject;
        fx = new[] { typeof(CameraFilterPack_3D_Anomaly), typeof(CameraFilterPack_Blur_Focus), typeof(CameraFilterPack_Distortion_Dream), typeof(CameraFilterPack_Real_VHS), typeof(CameraFilterPack_Film_Grain), typeof(CameraFilterPack_AAA_Blood_Hit) }.Select(t => (Behaviour)cam.AddComponent(t)).ToArray();
        foreach (var x in fx) x.enabled = x == fx[5];
        var c = h.creeperOnDoor = M("creeper", V(0, 0, -8));
        A<AudioSource>(c); A<UnityEngine.AI.NavMeshAgent>(c); A<Animator>(c);
        (h.mainDoorCreeper = A<OnDoorCreeper>(c)).playerT = p.transform;
        h.runingCreeperRig = A<UnityEngine.Animations.Rigging.RigBuilder>(c);
        h.atDoor = M("at door", V(0, 0, -2.5f)).transform;
        var d = h.roomDoor = A<MotelMainDoor>(M("door", V(0, 1, -2)));
        Box(d.gameObject, V(1.2f, 2, 0.1f)); A<AudioSource>(d.gameObject); A<Animation>(d.gameObject);
        var cd = A<CreeperOnDoorDialogues>(d.gameObject); cd.dialogueUI = gm.dialogueUI; cd.dialogueText = Scene.Typer();
        // notOpenable stops the door from being opened; only OpenedDoorJumpscaresOnceWhenSeen
        // clears it.
        d.player = p; d.openAnim = "open"; d.notOpenable = true; Wire(d); h.mixer = gm.mixer;
        var j = h.onDoorJumpscareCreeper = M("door creeper", V(0, 1, -2.5f));
        A<Animator>(j); (h.doorCreeper = A<OnDoorCreeper>(j)).playerT = p.transform;
        h.jumpscareAtDoorViewTrigger = A<ViewTrigger>(j);
        // A trigger 2 wide and 0.6 deep, centred at z −1.3 just inside the door. The door
        // jumpscare test moves the player to z −1.2, inside it.
        Box(h.jumpcareCollider = M("at door zone", V(0, 1, -1.3f)), V(2, 2, 0.6f), true);
        h.playerHereAtDoor = A<isPlayerHere>(h.jumpcareCollider);
        var k = h.closetScript = A<MotelRoomCloset>(M("closet", V(4, 1, 1)));
        Box(k.gameObject, Vector3.one, true); A<Animation>(k.gameObject); A<AudioSource>(k.gameObject); A<isPlayerHere>(k.gameObject); k.player = p;
        h.creeperLookHere1 = M("look 1", V(1, 0, 1.5f)).transform; h.creeperLookHere2 = M("look 2", V(-2, 0, 1.5f)).transform;
        h.creeperLookHere3 = M("look 3", V(2, 0, 1.5f)).transform; h.creeperLookHere4 = M("look 4", V(-2, 0, -1)).transform;
        f.flashLight = M("flash"); A<Light>(f.flashLight); A<AudioSource>(f.flashLight).clip = Scene.Clip("flash");
        f.flashViewTrigger = A<ViewTrigger>(M("flash seen", V(0, 1.6f, -4)));
        var m = h.micProcess = A<micProcess>(A<micInput>(M("mic")).gameObject);
        (m.fill, m.soundSlider) = (Scene.Add<Image>("fill"), Scene.Add<Slider>("slider"));
        Wire(h); Wire(f);
        Scene.Play();
        // A short run comes before the mic is fed 128 zero samples, giving a quiet baseline that
        // later loud buffers are compared against.
        R(0.02f);
        Microphone.Feed(new float[128]);
        return h;
    }

    /// <summary>
    /// Clicks the door twice, 2 s apart.
    /// </summary>
    static void Talk(H h) { Scene.Click(h.roomDoor.transform.position); R(2); Scene.Click(h.roomDoor.transform.position); }

    static H BreakIn(bool test, bool hide)
    {
        var h = Build(test);
        h.Perform();
        R(test ? 1 : 16);
        // Sets the knock stage directly, without the K tap and the waits the stage test goes
        // through.
        h._currentKnock = H.CurretKnock.knock;
        Talk(h);
        // (4, 0, 1) is the closet's position, inside its trigger box.
        if (hide) h.player.transform.position = V(4, 0, 1);
        R(test ? 3.05f : 12.05f);
        Assert.True(h.roomDoor.opened);
        return h;
    }

    /// <summary>
    /// True when the door creeper's anim integer equals the given value and it stands within 0.1 of
    /// the target.
    /// </summary>
    static bool At(H h, Transform t, int anim) => h.creeperOnDoor.GetComponent<Animator>().GetInteger("anim") == anim && Vector3.Distance(h.creeperOnDoor.transform.position, t.position) < 0.1f;
    static void Look(Vector3 at) { Camera.main.transform.LookAt(at); R(0.04f); }

    /// <summary>
    /// The shared death ending. Both mixer groups are at −80, isDead is set and the phone is
    /// disabled. The effects are flipped and player control is off. The glitch clip is the last one
    /// on the eerie source, with the heartbeat playing. The main menu loads after 10 s but not at
    /// 9.
    /// </summary>
    static void AssertDead(H h)
    {
        h.mixer.GetFloat("Interior", out var i); h.mixer.GetFloat("Ambience", out var a);
        Assert.True(i == -80 && a == -80 && h.GetComponent<gameManager>().isDead && !h.GetComponent<escPhone>().enabled);
        Assert.Equal(fx.Select(x => x != fx[5]), fx.Select(x => x.enabled));
        Assert.False(h.player.GetComponent<FirstPersonController>().enabled || h.player.GetComponent<MouseLook>().enabled);
        Assert.True(h.eerie.played.Last() == h.glitchBeforeQuit && h.heartBeatAS.isPlaying);
        R(9); Assert.Empty(Host.LoadedScenes);
        R(1); Assert.Equal(new[] { "main menu EP2" }, Host.LoadedScenes);
    }

    [Fact]
    public void FlashRunsOnceWhenReadyAndSeen()
    {
        var h = Build(false);
        var f = h.GetComponent<FlashManager>();
        var a = f.flashLight.GetComponent<AudioSource>();
        var l = f.flashLight.GetComponent<Light>();
        var seen = f.flashViewTrigger.transform.position;
        // F does nothing before flashReady. Once ready, the flash waits until its view trigger is
        // seen. The light is on about 0.43 s after the look and off by 0.63 s. The footsteps then
        // whisper follow. The door creeper appears between 10.5 and 10.7 s after the look, with no
        // second flash.
        Scene.Tap(KeyCode.F); Assert.False(f.flashReady);
        f.flashReady = true;
        R(1); Assert.Empty(a.played);
        Look(seen); Assert.Single(a.played);
        R(0.43f); Assert.True(l.enabled);
        R(0.2f); Assert.False(l.enabled);
        R(2); Assert.Equal(new[] { f.footsteps, f.whisper }, f.woodenfootsteps.played);
        R(7.9f); Assert.False(h.creeperOnDoor.activeSelf);
        R(0.2f); Assert.True(h.creeperOnDoor.activeSelf && a.played.Count == 1);

        // In test mode, F after the look brings the creeper within 2.7 s, and K jumps straight to
        // the slam, setting doorCode to DEADASS SLAMS.
        h = Build(true);
        Look(seen);
        Scene.Tap(KeyCode.F);
        R(2.7f); Assert.True(h.creeperOnDoor.activeSelf);
        Scene.Tap(KeyCode.K);
        Assert.True(h.roomDoor.doorCode == "DEADASS SLAMS" && h.creeperOnDoor.GetComponent<AudioSource>().played.Last() == h.bigSmashKnocks[0] && h.roomDoor.GetComponent<Animation>().played.Last() == "BigDoorSlam");
    }

    [Fact]
    public void DoorTalksMoveStagesToBreakIn()
    {
        // The fixed seed makes the random knock counts repeatable.
        Random.InitState(1);
        var h = Build(false);
        var a = h.creeperOnDoor.GetComponent<AudioSource>();
        h.Perform();
        Scene.Tap(KeyCode.K);
        // Within 2 s of K, the creeper stands at atDoor with anim 1 after one sound. Among the
        // first three sounds the second is lightThud. About 2 s after the third, doorCode becomes
        // DEADASS and the after-hello ambience starts.
        R(2); Assert.True(At(h, h.atDoor, 1) && a.played.Count == 1);
        for (int i = 0; i < 1000 && a.played.Count < 3; i++) Host.Frame();
        Assert.True(a.played[1] == h.lightThud && h.roomDoor.doorCode == null && h.horrorAmbienceAfterHello.played.Count == 0);
        R(1.95f); Assert.Null(h.roomDoor.doorCode);
        R(0.1f); Assert.True(h.roomDoor.doorCode == "DEADASS" && h.horrorAmbienceAfterHello.isPlaying);
        int n = a.played.Count;
        R(40); Assert.InRange(a.played.Count - n, 4, 9);
        // After Talk the knocking keeps the same 4 to 9 per 40 s, now using only the first knocks
        // clip. One click stops it for at least 15 s. Another click plays the big smash and
        // BigDoorSlam.
        Talk(h);
        n = a.played.Count;
        R(40); Assert.InRange(a.played.Count - n, 4, 9);
        Assert.All(a.played.Skip(n), x => Assert.Equal(h.knocks[0], x));
        Scene.Click(h.roomDoor.transform.position);
        n = a.played.Count;
        R(15); Assert.Equal(n, a.played.Count);
        Scene.Click(h.roomDoor.transform.position);
        Assert.True(a.played.Last() == h.bigSmashKnocks[0] && h.roomDoor.GetComponent<Animation>().played.Last() == "BigDoorSlam");
        Assert.True(h.hauntingMelody.isPlaying && h.roomDoor.doorCode == "DEADASS SLAMS");
        // The door breaks open about 12 s after the slam: still closed at 11.9 s, and the break
        // clip has played by 12.1 s.
        R(11.9f); Assert.False(h.roomDoor.opened);
        R(0.2f); Assert.Equal(h.roomDoor.doorBreakOpenClip, h.roomDoor.GetComponent<AudioSource>().played.Last());
    }

    [Fact]
    public void ChaseCatchesUnhiddenPlayer()
    {
        var h = BreakIn(true, false);
        R(0.9f); Assert.False(h.hauting);
        // With the player not hidden, haunting is still unset at 0.9 s. By 1.6 s the single death
        // sound is girlscream and Jumpscare is on. Half a second later the creeper is at (0, 0,
        // 0.7).
        R(0.7f); Assert.True(h.deathSound.played.Single() == h.girlscream && h.creeperOnDoor.GetComponent<Animator>().GetBool("Jumpscare"));
        R(0.5f); Assert.True(Vector3.Distance(h.creeperOnDoor.transform.position, V(0, 0, 0.7f)) < 0.05f);
        AssertDead(h);
    }

    [Fact]
    public void HiddenPlayerSearchEndsWithJoe()
    {
        var h = BreakIn(false, true);
        // Outside test mode, J leads the search to look points 1, 2 and 3 with anims 9, 10 and 9,
        // at about 6.2, 19.2 and 30.2 s. joeSneak appears between 34.6 and 35 s, with searching,
        // the closet and haunting all cleared.
        Scene.Tap(KeyCode.J);
        R(6.2f); Assert.True(At(h, h.creeperLookHere1, 9));
        R(13); Assert.True(At(h, h.creeperLookHere2, 10));
        R(11); Assert.True(At(h, h.creeperLookHere3, 9));
        R(4.4f); Assert.False(h.joeSneak.activeSelf);
        R(0.4f); Assert.True(h.joeSneak.activeSelf);
        Assert.False(h.searching || h.closetScript.active || h.hauting);

        // In test mode without J, the first look uses anim 10 and the next stop is point 3. With
        // J, joeSneak comes within 5.1 s.
        h = BreakIn(true, true);
        R(6.2f); Assert.True(At(h, h.creeperLookHere1, 10));
        R(8); Assert.True(At(h, h.creeperLookHere3, 9));

        h = BreakIn(true, true);
        Scene.Tap(KeyCode.J);
        R(5.1f); Assert.True(h.joeSneak.activeSelf && !h.searching);
    }

    [Fact]
    public void ShoutFromClosetEndsSearchInChase()
    {
        var h = BreakIn(true, true);
        R(2.1f);
        // A loud 0.5 buffer, 2.1 s into the search, sets haunting between 0.06 and 0.16 s later.
        // The closet is opened by about 0.56 s. Six seconds on the player is dead, with searching
        // off and no Joe.
        Microphone.Feed(Enumerable.Repeat(0.5f, 128).ToArray());
        R(0.06f); Assert.False(h.hauting);
        R(0.1f); Assert.True(h.hauting && !h.closetScript.opened);
        R(0.4f); Assert.True(h.closetScript.opened);
        R(6); Assert.True(h.GetComponent<gameManager>().isDead && !h.searching && !h.joeSneak.activeSelf);

        // Found during the wait after the third look: that wait's walk does not slow the chase.
        h = BreakIn(true, true);
        // 14.2 s places the shout in the wait after the third look. The player then moves 60 units
        // away, and 13 s later the creeper is still chasing with anim 8 at speed 3.
        R(14.2f);
        Microphone.Feed(Enumerable.Repeat(0.5f, 128).ToArray());
        R(0.2f); h.player.transform.position = V(60, 0, 1);
        R(13); Assert.True(h.hauting && At(h, h.creeperOnDoor.transform, 8) && h.creeperOnDoor.GetComponent<UnityEngine.AI.NavMeshAgent>().speed == 3);
    }

    [Fact]
    public void MicLevelSetsColourShoutAndSlider()
    {
        Scene.New();
        var p = A<micProcess>(A<micInput>(M("mic")).gameObject);
        p.fill = Scene.Add<Image>("fill");
        p.soundSlider = Scene.Add<Slider>("slider");
        p.rr = 1;
        Scene.Play();
        R(0.02f);
        foreach (var (amp, col, level) in new[] { (0.5f, Color.red, 0.5f), (0.01f, Color.yellow, 0.6f), (1e-4f, Color.white, 0.2f) })
        {
            Microphone.Feed(Enumerable.Repeat(amp, 128).ToArray());
            R(0.5f);
            // Each level is held for 0.5 s. An amplitude of 0.5 gives red, shouted and slider 0.5.
            // An amplitude of 0.01 gives yellow at 0.6. An amplitude of 1e-4 gives white at 0.2.
            Assert.Equal((col, col == Color.red, level), (p.fill.color, p.shouted, System.MathF.Round(p.soundSlider.value, 1)));
        }
    }

    [Fact]
    public void OpenedDoorJumpscaresOnceWhenSeen()
    {
        var h = Build(true);
        h.roomDoor.notOpenable = false;
        h.Perform();
        R(1);
        Scene.Click(h.roomDoor.transform.position);
        // With the door openable, the click swaps in the jumpscare creeper, hides the door
        // creeper, stops the after-hello ambience, leaves goOutBarrier inactive, and sets doorCode
        // to DEAD within 0.1 s.
        Assert.True(h.onDoorJumpscareCreeper.activeSelf && !h.creeperOnDoor.activeSelf && !h.horrorAmbienceAfterHello.isPlaying && !h.goOutBarrier.activeSelf);
        R(0.1f); Assert.Equal("DEAD", h.roomDoor.doorCode);
        var seen = h.jumpscareAtDoorViewTrigger.transform.position;
        // A look from outside the door zone does nothing. Only after the player steps to z −1.2
        // does a second look light the creeper within 0.3 s and start Jumpscare. Half a second
        // later there is one death sound and the creeper is near (0, 1, −0.5).
        Look(seen);
        R(1);
        Look(V(0, 1.6f, 5));
        h.player.transform.position = V(0, 0, -1.2f);
        R(1); Assert.False(h.onDoorJumpscareLight.activeSelf);
        Look(seen);
        R(0.3f); Assert.True(h.onDoorJumpscareLight.activeSelf && h.onDoorJumpscareCreeper.GetComponent<Animator>().GetBool("Jumpscare"));
        R(0.5f); Assert.True(h.deathSound.played.Count == 1 && Vector3.Distance(h.onDoorJumpscareCreeper.transform.position, V(0, 1, -0.5f)) < 0.15f);
        AssertDead(h);
    }

    [Fact]
    public void OutroTextsMoveOnThenCreditsLoad()
    {
        Scene.New();
        var joe = Scene.Add<JoeSneak>("joe");
        joe.gameObject.SetActive(false);
        var a = A<outroSubChain>(Scene.Add<TextMeshProUGUI>("outro 1", "IntroSubText").gameObject);
        var b = A<outroSubChain>(Scene.Add<TextMeshProUGUI>("outro 2", "IntroSubText").gameObject);
        // nextText is not public, so reflection links the first outro text to the second.
        typeof(outroSubChain).GetField("nextText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(a, b.gameObject);
        joe.firstText = a;
        b.joeSneak = joe;
        b.autoNextTime = 2;
        b.clearTextsBefore = true;
        string Shown() => $"{a.GetComponent<TextMeshProUGUI>().enabled} {b.GetComponent<TextMeshProUGUI>().enabled}";
        Scene.Play();
        R(0.02f);
        // Activating joe shows only the first text. Holding Space for 0.5 s changes nothing; the
        // second text shows on release. The credits scene loads between 1.9 and 2.1 s later, in
        // line with autoNextTime of 2.
        joe.gameObject.SetActive(true);
        R(0.02f); Assert.Equal("True False", Shown());
        Host.Press(KeyCode.Space);
        R(0.5f); Assert.Equal("True False", Shown());
        Host.Release(KeyCode.Space);
        R(0.02f); Assert.Equal("False True", Shown());
        R(1.9f); Assert.Empty(Host.LoadedScenes);
        R(0.2f); Assert.Equal(new[] { "credits scene" }, Host.LoadedScenes);
    }

    [Fact]
    public void CreditsRollThenMenuLoads()
    {
        Scene.New();
        Steamworks.SteamClient.Init(0);
        Scene.Add<steamAch>("steam", "SteamManager");
        var black = Scene.Add<Image>("black", "BlackPanel").canvasRenderer;
        var c = Scene.Add<EndCreditsManager>("credits");
        (c.pathCreator = Scene.Add<PathCreator>("path")).points = new[] { Vector3.zero, V(0, 0, 10), V(5, 0, 10) };
        c.speed = 1;
        c.towTruck = M("tow truck");
        c.creditPanels = new[] { "a", "-", "b", "-" }.Select(n => M(n)).ToArray();
        c.holdTime = 4;
        Scene.Play();
        // The black panel is clear within about 2 s with nothing unlocked yet. SURVIVOR is
        // unlocked by 3.14 s, with the tow truck past z 3.
        R(2.04f); Assert.True(black.GetAlpha() < 0.01f && Steamworks.SteamClient.Unlocked.Count == 0);
        R(1.1f); Assert.True(Steamworks.SteamClient.Unlocked.Contains("SURVIVOR") && c.towTruck.transform.position.z > 3);
        // Sampled at cumulative times of 4.94, 5.14, 9.14, 12.14, 16.14, 19.14 and 20.14 s. The
        // panels shown are none, a, -, b, -, - and none, never more than one at a time.
        foreach (var (secs, shown) in new[] { (1.8f, ""), (0.2f, "a"), (4f, "-"), (3f, "b"), (4f, "-"), (3f, "-"), (1f, "") })
        {
            R(secs);
            Assert.Equal(shown, string.Concat(c.creditPanels.Where(p => p.activeSelf).Select(p => p.name)));
        }
        // By now the tow truck has been destroyed. The panel darkens again, and the main menu
        // loads between 24.5 and 25.1 s.
        Assert.False(c.towTruck);
        R(4.4f); Assert.True(Host.LoadedScenes.Count == 0 && black.GetAlpha() > 0.5f);
        R(0.6f); Assert.Equal(new[] { "main menu EP2" }, Host.LoadedScenes);
    }
}
