/*
 * Covers two trigger volumes. audioControlEP2 sets the Ambience mixer value from its door and
 * flags and wakes the front desk rig; PostCoffeeMachineArea starts a dialogue after a delay.
 * Volume places a 4 by 3 by 4 trigger at the origin with the player five units outside it, and
 * Enter moves the player to the centre and runs the given time.
 */
using UnityEngine;
using UnityEngine.Animations.Rigging;
using UnityEngine.Audio;
using Xunit;

public class OfficeTests
{
    static showThisSub sub;
    static GameObject p;

    static T Volume<T>() where T : MonoBehaviour
    {
        Scene.New();
        sub = Scene.Subtitles();
        p = Scene.Make("Player", "Player", new Vector3(0, 1, -5));
        p.AddComponent<BoxCollider>();
        var v = Scene.Add<T>("volume", position: new Vector3(0, 1, 0));
        var b = v.gameObject.AddComponent<BoxCollider>();
        b.isTrigger = true;
        b.size = new Vector3(4, 3, 4);
        return v;
    }

    static audioControlEP2 Office(bool keepMax = false, bool dark = false)
    {
        var v = Volume<audioControlEP2>();
        v.nearDoor = Scene.Add<MotelMainDoor>("office door");
        v.nearDoor.enabled = false;
        v.mixer = new AudioMixer();
        v.frontDeskManRigBuilder = Scene.Add<RigBuilder>("front desk man");
        v.doorCode = "OFFICE";
        v.keepMaxOnTrigger = keepMax;
        v.darkMotelScene = dark;
        Scene.Play();
        Host.Frame();
        return v;
    }

    static float Ambience(audioControlEP2 v) { v.mixer.GetFloat("Ambience", out var a); return a; }

    static void Enter(float seconds) { p.transform.position = new Vector3(0, 1, 0); Host.Run(seconds); }

    [Fact]
    public void TheOfficeTurnsTheAmbienceDownWithItsDoorShutAndWakesTheFrontDeskOnce()
    {
        var v = Office();
        Assert.False(v.frontDeskManRigBuilder.enabled);
        Enter(0.1f);
        // Inside with the door shut the ambience is -9. The CreepiestVibes line appears between
        // 0.1 and 2.1 s after entry, and opening the door brings the ambience to 0 within 0.1 s.
        Assert.Equal(-9f, Ambience(v));
        Assert.True(v.frontDeskManRigBuilder.enabled);
        Assert.Null(Scene.Line(sub));
        Host.Run(2f);
        Assert.Equal(Scene.Text("ep2_subs", "CreepiestVibes"), Scene.Line(sub));
        v.nearDoor.opened = true;
        Host.Run(0.1f);
        Assert.Equal(0f, Ambience(v));
        Host.Run(7f);
        p.transform.position = new Vector3(0, 1, -5);
        Host.Run(0.1f);
        // Leaving and entering again shows no line, so the line appears only once.
        Enter(3f);
        Assert.Null(Scene.Line(sub));
    }

    [Fact]
    public void KeepMaxHoldsTheAmbienceUpAndStopsTheRigAndTheDarkMotelStaysSilent()
    {
        // The dark motel flag keeps the -9 level and the rig but shows no line. keepMax holds the
        // level at 0 with the door shut and disables a rig that was enabled by hand.
        var v = Office(dark: true);
        Enter(3f);
        Assert.Equal(-9f, Ambience(v));
        Assert.True(v.frontDeskManRigBuilder.enabled);
        Assert.Null(Scene.Line(sub));
        v = Office(keepMax: true);
        v.frontDeskManRigBuilder.enabled = true;
        Enter(3f);
        Assert.Equal(0f, Ambience(v));
        Assert.False(v.frontDeskManRigBuilder.enabled);
        Assert.Null(Scene.Line(sub));
    }

    [Fact]
    public void ThePlayerFirstEnteringTheCoffeeAreaStartsJoesDialogueTenSecondsLater()
    {
        var area = Volume<PostCoffeeMachineArea>();
        var gm = Scene.GM();
        var joe = area.joeDialogues = Scene.Add<JoeDialogues>("Joe");
        joe.dialogueUI = Scene.Make("Joe's dialogue");
        joe.dialogueText = Scene.Typer();
        // A plain creeper object already stands inside the volume, and the dialogue is still
        // closed 10.9 s after start, so it does not start the dialogue.
        Scene.Make("creeper", position: new Vector3(0, 1, 0)).AddComponent<BoxCollider>();
        Scene.Play();
        joe.dialogueUI.SetActive(false);
        Host.Run(1f);
        // The dialogue opens between 9.9 and 10.1 s after the player enters, sets isConversing and
        // types joe_10. Fire1 after 5 s closes it, and a second entry lasting 11 s opens nothing.
        Enter(9.9f);
        Assert.False(joe.dialogueUI.activeSelf);
        Host.Run(0.2f);
        Assert.True(joe.dialogueUI.activeSelf && gm.isConversing);
        Assert.Equal(Scene.Text("ep2_dialogues", "joe_10"), joe.dialogueText.GetComponent<TMPro.TextMeshProUGUI>().text);
        Host.Run(5f);
        Host.Press("Fire1");
        Host.Frame();
        Assert.False(joe.dialogueUI.activeSelf || gm.isConversing);
        p.transform.position = new Vector3(0, 1, -5);
        Host.Run(0.1f);
        Enter(11f);
        Assert.False(joe.dialogueUI.activeSelf);
    }
}
