/*
 * Builds a hall with a player 0.6 behind the origin and a GM holding one hesitation clip. It
 * checks a plain door, an exit door that refuses for the whole test, the fridge door with its lamp
 * and closing reminder, and a landline call gated by flags. Each helper object gets an
 * AudioSource, collider and Animation, so sounds and animation names can be read back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player starts 0.6 behind the origin; things stand around it.
public class HomeDoorTests
{
    static GameObject P;
    static showThisSub S;

    /// <summary>
    /// The tag defaults to Door; the fridge trigger and the phone pass null. The Animation records
    /// the clip names played.
    /// </summary>
    static T Box<T>(float x, float z, string tag = "Door") where T : Component
    {
        var g = Scene.Add<AudioSource>("thing", tag, new Vector3(x, 0, z)).gameObject;
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animation>();
        return g.AddComponent<T>();
    }

    static Camera Hall()
    {
        Scene.New();
        Scene.GM().gameObject.AddComponent<audioList>().hesitation = new[] { Scene.Clip("uh") };
        S = Scene.Subtitles();
        // From z -0.6, a door at z 1.5 is 2.1 away and the first click does nothing; from the
        // origin, 1.5 away, it works.
        P = Scene.Add<BoxCollider>("player", "Player", new Vector3(0, 0, -0.6f)).gameObject;
        P.AddComponent<AudioSource>();
        return Scene.MainCamera(P.transform.position, P.transform);
    }

    /// <summary>
    /// Clicks the component's position, then runs wait seconds.
    /// </summary>
    static void At(Component c, float wait = 0) { Scene.Click(c.transform.position); Host.Run(wait); }

    [Fact]
    public void DoorsExitDoorsAndTheFridge()
    {
        Hall();
        var (d, x, r, lamp) = (Box<Door>(0, 1.5f), Box<Door>(1.5f, 0), Box<DoorRef>(0, -1.5f), Scene.Make("lamp"));
        (d.player, d.doorOpen, d.doorClose, x.player, x.thisIsAnExitDoor, r.player, r.refrigLights) = (P, Scene.Clip("open"), Scene.Clip("close"), P, true, P, new[] { lamp });
        // The trigger at z 9 plays the reminder if the player steps in while the fridge is open.
        Box<shouldHaveClosedRefigDoor>(0, 9, null).GetComponent<BoxCollider>().isTrigger = true;
        Scene.Play();

        At(d);
        Assert.False(d.opened);
        P.transform.position = Vector3.zero;
        At(d);
        At(d);
        Assert.Equal(new[] { "MotelMainDoorOpen", "MotelMainDoorClose" }, d.GetComponent<Animation>().played);
        // The exit door first answers with a line; after the InvaderSeen1 and Invader1Sorted
        // flags, the player's source has played two clips and the door has still not opened.
        At(x);
        Assert.StartsWith("I didn't wanna go out", Scene.Line(S));
        PlayerPrefs.SetInt("InvaderSeen1", 1);
        At(x);
        PlayerPrefs.SetInt("Invader1Sorted", 1);
        At(x);
        var said = P.GetComponent<AudioSource>().played;
        Assert.True(said.Count == 2 && !x.opened && d.GetComponent<AudioSource>().played[1] == d.doorClose);

        // After 0.15 s the flag is set but the lamp is still off; it lights by 0.25 s.
        At(r, 0.15f);
        Assert.True(PlayerPrefs.GetInt("RefDoorOpen") == 1 && !lamp.activeSelf);
        Host.Run(0.1f);
        Assert.True(lamp.activeSelf);
        // One frame inside the trigger is enough for the reminder line.
        P.transform.position = new Vector3(0, 0, 9);
        Host.Frame();
        P.transform.position = Vector3.zero;
        Assert.StartsWith("I probably should have closed", Scene.Line(S));
        // Closing clears the flag; the lamp is still on at 0.5 s, and by 0.6 s it is off with the
        // reply line.
        At(r, 0.5f);
        Assert.True(PlayerPrefs.GetInt("RefDoorOpen") == 0 && lamp.activeSelf);
        Host.Run(0.1f);
        Assert.True(!lamp.activeSelf && Scene.Line(S) == Scene.Text("home", "and so I did"));
    }

    [Fact]
    public void LandlineWaitsForHelloGrandpa()
    {
        var cam = Hall();
        var ph = Box<phone>(0, 1.5f, null);
        (ph.mainPlayer, ph.playerCam, ph.blackPanel, ph.convoCanvas) = (P, cam, Scene.Add<Image>("black"), Scene.Make("talk"));
        var mom = Scene.Add<TextMeshProUGUI>("mom", parent: ph.convoCanvas.transform);
        (ph.momConvoText = mom.gameObject.AddComponent<introSubChain>()).autoNextTime = 3;
        ph.convoCanvas.SetActive(false);
        Scene.Play();
        float Black() => ph.blackPanel.canvasRenderer.GetAlpha();

        // Out of reach, the click neither darkens the screen nor shows a line.
        At(ph, 2);
        Assert.True(Black() == 0 && Scene.Line(S) == null);
        P.transform.position = Vector3.zero;
        At(ph, 2);
        Assert.StartsWith("I had nothing to do", Scene.Line(S));
        Host.Run(4f);
        Assert.StartsWith("though my mom usually called", Scene.Line(S));
        // With HelloGrandpaSorted and nothingToDoWithPhone set, the phone still refuses; the line
        // is empty 6 s later and TalkedToMom stays 0.
        Host.Run(9f);
        PlayerPrefs.SetInt("HelloGrandpaSorted", 1);
        ph.nothingToDoWithPhone = true;
        At(ph, 2);
        Assert.StartsWith("I had nothing to do", Scene.Line(S));
        Host.Run(6f);
        Assert.True(Scene.Line(S) == "" && PlayerPrefs.GetInt("TalkedToMom") == 0);
        ph.nothingToDoWithPhone = false;
        // Clearing nothingToDoWithPhone starts the call: flag, talk canvas, full black and the mom
        // text, then black fades to 0 within 5.2 s.
        At(ph, 2);
        Assert.True(PlayerPrefs.GetInt("TalkedToMom") == 1 && ph.convoCanvas.activeSelf && Black() == 1 && mom.enabled);
        Host.Run(5.2f);
        Assert.Equal(0f, Black());
    }
}
