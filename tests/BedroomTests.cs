/*
 * Runs the bedroom scripts through scripted scenes and checks what the player sees and hears. Room
 * builds a new scene with a walking player, a bed player with camera filters, an alarm clock and a
 * door. It adds either the light bed switch with a saver or the dark bed switch with an under-bed
 * player, sounds and a clock typer, then starts the scene and runs one frame. The helpers turn
 * clicks, Space taps and elapsed time into input, and check subtitles, rotations and typed text.
 * Tests reach the scene's objects through static fields that the last Room call filled in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BedroomTests
{
    /// <summary>
    /// Room replaces these on each call. Things is set only in the light room, and Under, Amb,
    /// Builder and Typed only in the dark one.
    /// </summary>
    static GameObject Main, BedP, Under, GetUp;
    static AudioSource Alarm;
    static Behaviour[] Fx; static Transform[] Things;
    static sleepCamRaycast W; static showThisSub S; static escPhone E; static Door Dr;
    static AudioSource Amb, Builder; static dialogueType Typed;

    // Bedroom: bed at the origin, walking player 1.5 units off, bed player in bed, alarm clock near.
    static void Room(bool dark = false, bool test = true, bool inBed = true)
    {
        Scene.New();
        // test goes straight to Scene.GM. With false, FirstTimeUpInTheDarkHorrorBuilds sees the
        // dark bed's steps arrive over several seconds; with true,
        // DarkBedTestModeThenUnderBedOnceMomAlerted sees them all after the first frame.
        var gm = Scene.GM(test);
        E = Scene.Phone(gm.gameObject);
        S = Scene.Subtitles();
        Main = Scene.Make("player", "Player", new Vector3(0, 0, -1.5f));
        // The controller starts paused so AlarmClickThenSpaceGetsUp can check that getting up
        // clears controllerPauseState.
        Main.AddComponent<FirstPersonAIO>().ControllerPause();
        var pc = Scene.MainCamera(Main.transform.position, Main.transform);
        var bc = Scene.MainCamera(Vector3.zero, (BedP = Scene.Make("bed player")).transform).gameObject;
        // Filters is true only when all three of these behaviours are enabled.
        Fx = new Behaviour[] { bc.AddComponent<CameraFilterPack_Blur_BlurHole>(), bc.AddComponent<CameraFilterPack_Color_Chromatic_Plus>(), bc.AddComponent<CameraFilterPack_Distortion_Dream>() };
        (Alarm = Scene.Sound("alarm", 100)).transform.position = new Vector3(1, 0, 2);
        // A collider so the click that Ring makes at the alarm's position has something to hit.
        Alarm.gameObject.AddComponent<BoxCollider>();
        W = BedP.AddComponent<sleepCamRaycast>();
        (W.alarmClock, W.alarmOffSound, W.bedPlayer, W.mainPlayer, W.getUpText, W.blackPanel, W.darkScene) = (Alarm.gameObject, Scene.Clip("off"), BedP, Main, GetUp = Scene.Make("get up"), gm.blackPanel, dark);
        Dr = Scene.Add<Door>("room door", "Door", new Vector3(5, 0, 0));
        Dr.player = Main;
        var bed = Scene.Make("bed");
        bed.AddComponent<BoxCollider>();
        // Only the light room gets a saver whose three items' places are kept; only the dark room
        // gets the under-bed player, the sounds and the clock typer.
        if (!dark)
        {
            var b = bed.AddComponent<bedSwitch>();
            (b.mainPlayer, b.bedPlayer, b.bedCamera, b.playerCam, b.blackPanel, b.helloGranpa, b.roomDoor) = (Main, BedP, bc, pc, gm.blackPanel, Scene.Make("hello"), Dr);
            var s = b.b4LoadingNewScene = Scene.Add<beforeLoadingNewScene>("saver");
            Things = new[] { s.bottle1 = Scene.Make("bottle 1").transform, s.bottle2 = Scene.Make("bottle 2").transform, s.food = Scene.Make("food").transform };
        }
        else
        {
            var d = bed.AddComponent<bedSwitchDark>();
            (d.mainPlayer, d.bedPlayer, d.bedCamera, d.playerCam, d.blackPanel, d.helloGranpa, d.roomDoor, d.gm, d.getupText, d.darkScene) = (Main, BedP, bc, pc, gm.blackPanel, Scene.Make("hello"), Dr, gm, GetUp, true);
            d.underBedCamera = Scene.MainCamera(Vector3.zero, (d.underBedPlayer = Under = Scene.Make("under bed")).transform).gameObject;
            // Stays inactive until the MomAlerted case turns it on.
            Under.SetActive(false);
            (d.timeText, d.ambience, d.horrorBuilder) = (Typed = Scene.Typer(), Amb = Scene.Sound("ambience", 100), Builder = Scene.Sound("builder", 100));
        }
        (inBed ? Main : BedP).SetActive(false);
        // One frame, so the scripts' start-up code has run before a test acts.
        Scene.Play(); Host.Frame();
    }

    /// <summary>
    /// Clicks wherever the alarm is, so moving the alarm 11 units away tests reach with the same
    /// call.
    /// </summary>
    static void Ring() => Scene.Click(Alarm.transform.position);
    /// <summary>
    /// The 1.6 s wait covers the black fade: one second after Space the panel reads alpha 1, and
    /// the switch is done after 0.6 s more.
    /// </summary>
    static void ClickBed() { Scene.Click(Vector3.zero); Host.Run(1.6f); }
    static void Space() { Scene.Tap(KeyCode.Space); Host.Run(1.6f); }
    /// <summary>
    /// null expects no subtitle; any other key is looked up in the home text table.
    /// </summary>
    static void Says(string key) => Assert.Equal(key == null ? null : Scene.Text("home", key), Scene.Line(S));
    /// <summary>
    /// Passes when the local rotation is within 0.1 degrees of Euler(x, y, 0).
    /// </summary>
    static void Rot(Transform t, float x, float y) => Assert.True(Quaternion.Angle(Quaternion.Euler(x, y, 0), t.localRotation) < .1f);
    /// <summary>
    /// The clock must read the home text for 1:16 AM with every character visible.
    /// </summary>
    static void Typed116() { var t = Typed.GetComponent<TMPro.TextMeshProUGUI>(); Assert.Equal((Scene.Text("home", "1:16 AM"), t.text.Length), (t.text, t.maxVisibleCharacters)); }
    static bool Filters => Fx.All(f => f.enabled);
    const string Wake = "i woke up at around 8 after a nap that evening";

    [Fact]
    public void AlarmClickThenSpaceGetsUp()
    {
        Room();
        Alarm.Play(); Ring();
        Assert.True(GetUp.activeSelf && !Alarm.isPlaying);
        // played[0] is the ringing clip from Alarm.Play, so played[1] must be the off sound that
        // the click added.
        Assert.Equal(W.alarmOffSound, Alarm.played[1]);
        Says(Wake);
        Scene.Tap(KeyCode.Space); Host.Run(1f);
        Assert.Equal(1f, W.blackPanel.canvasRenderer.GetAlpha(), 2);
        Host.Run(0.6f);
        Assert.True(Main.activeSelf && !BedP.activeSelf && !GetUp.activeSelf && !Main.GetComponent<FirstPersonAIO>().controllerPauseState);
        Assert.Equal(0, PlayerPrefs.GetInt("InBed"));
    }

    [Fact]
    public void GettingUpNeedsAlarmInReachNoPhoneAndSaysAgainNextTime()
    {
        Room();
        Space();
        // At 11 units the click does not turn the alarm off, so no subtitle appears.
        Alarm.transform.position = new Vector3(1, 0, 11); Ring();
        Says(null);
        Alarm.transform.position = new Vector3(1, 0, 2); Ring();
        // While the phone is paused, Space leaves the bed player in bed.
        E.isPaused = true; Space();
        Assert.True(BedP.activeSelf);
        E.isPaused = false; Space();
        Says(Wake);
        // After going back to bed and getting up again, the line changes to the second-time text.
        ClickBed(); Space();
        Says("and got up again...");

        // In the dark room the click adds no off sound (played holds one clip) and shows no get-up
        // text, yet Space still gets up.
        Room(dark: true);
        Ring();
        Assert.Single(Alarm.played);
        Assert.False(GetUp.activeSelf);
        Space();
        Assert.True(Main.activeSelf);
    }

    [Fact]
    public void BedAndSofaLooksTurnTheSofaWithinClamps()
    {
        Scene.New();
        E = Scene.Phone(Scene.GM().gameObject);
        var bed = Scene.Add<sleepyMouseLook>("bed cam", parent: Scene.Make("bed body").transform);
        var sofa = Scene.Add<sofaMouseLook>("sofa cam", parent: Scene.Make("sofa body").transform);
        (bed.playerBody, sofa.playerBody) = (bed.transform.parent, sofa.transform.parent);
        // One frame of Mouse X 10 and Mouse Y -5 puts the bed camera at -20 pitch and its body at
        // 110 yaw; a further second with the phone paused leaves the bed body there.
        Scene.Play(); Host.SetAxis("Mouse X", 10); Host.SetAxis("Mouse Y", -5); Host.Frame();
        Rot(bed.transform, -20, 0);
        Rot(bed.playerBody, 0, 110);
        E.isPaused = true; Host.Run(1f);
        Rot(bed.playerBody, 0, 110);
        Rot(sofa.transform, 30, 0);
        Rot(sofa.playerBody, 0, 325);
    }

    [Fact]
    public void AfterHomeworkBedSavesAndDarkSceneRestores()
    {
        Room(inBed: false);
        // Moves one bottle and turns the other so the dark scene's loader has values to restore.
        Things[0].position = new Vector3(1, 2, 3); Things[1].rotation = Quaternion.Euler(0, 45, 0);
        // With food and homework done, the bed click sets RemoveInvader and loads Scene 1 Dark
        // instead of putting the player in bed.
        PlayerPrefs.SetInt("FoodDone", 1); PlayerPrefs.SetInt("HomeworkDone", 1); ClickBed();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveInvader"));
        Assert.Equal(new[] { "Scene 1 Dark" }, Host.LoadedScenes);

        (Scene.Root = new GameObject("Scene 1 Dark")).SetActive(false);
        // A loader with darkScene true, under an inactive root named for the dark scene, reads
        // back the saved position and rotation when the scene starts.
        var b = Scene.Add<beforeLoadingNewScene>("loader");
        (b.bottle1, b.bottle2, b.food, b.darkScene) = (Scene.Make("b1").transform, Scene.Make("b2").transform, Scene.Make("f").transform, true);
        Scene.Play(); Host.Frame();
        Assert.Equal(new Vector3(1, 2, 3), b.bottle1.position);
        Rot(b.bottle2, 0, 45);
    }

    [Fact]
    public void BedWantsReachNoPhoneClosedDoorThenBranchesOnMeal()
    {
        Room(inBed: false);
        // Each click fails on one condition in turn: an open door, a meal without homework, a
        // paused phone, InBed already 1, standing 2.5 units away. Only the last click, from 1.5
        // units, puts the player in bed.
        Dr.opened = true; ClickBed();
        Says("I always closed my door before going to bed");
        Dr.opened = false; PlayerPrefs.SetInt("FoodDone", 1); ClickBed();
        Says("I remember I had homework to do before going to bed again");
        PlayerPrefs.SetInt("FoodDone", 0); E.isPaused = true; ClickBed(); E.isPaused = false;
        PlayerPrefs.SetInt("InBed", 1); ClickBed(); PlayerPrefs.SetInt("InBed", 0);
        Main.transform.position = new Vector3(0, 0, -2.5f); ClickBed();
        Assert.True(Main.activeSelf);
        Main.transform.position = new Vector3(0, 0, -1.5f); ClickBed();
        // Going to bed in the light room leaves the filters not all on and stores InBed as 1.
        Assert.True(BedP.activeSelf && !Main.activeSelf && !Filters && PlayerPrefs.GetInt("InBed") == 1);
        Says("I went to bed again...");
    }

    [Fact]
    public void FirstTimeUpInTheDarkHorrorBuilds()
    {
        // With test false the steps come on a timer: the builder sound by 4.6 s, the clock text by
        // 5.6 s, and the ambience, filters and water line by 6.6 s. The line is gone 5 s later.
        Room(dark: true, test: false);
        Host.Run(4.6f);
        Assert.True(Builder.isPlaying);
        Host.Run(1f);
        Typed116();
        Host.Run(1f);
        Assert.True(Amb.isPlaying && Filters);
        Says("I got up to get some water");
        Host.Run(5f);
        Says(null);
    }

    [Fact]
    public void DarkBedTestModeThenUnderBedOnceMomAlerted()
    {
        Room(dark: true);
        // In test mode the whole dark state is there after the first frame, and a second later
        // there is still no subtitle.
        Assert.True(BedP.activeSelf && Builder.isPlaying && Amb.isPlaying && Filters && !Main.activeSelf);
        Host.Run(1f);
        Typed116();
        Says(null);
        Space(); ClickBed();
        Says("I had to get water");
        Assert.True(Main.activeSelf);
        // Without MomAlerted the bed click only gives the water line; with it, the click sends the
        // player under the bed with the get-up text shown.
        PlayerPrefs.SetInt("MomAlerted", 1); ClickBed();
        Assert.True(Under.activeSelf && GetUp.activeSelf && !Main.activeSelf);
    }
}
