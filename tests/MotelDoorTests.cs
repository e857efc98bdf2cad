/*
 * Checks MotelMainDoor clicks, locked-door answers, reach and pause rules, and the triggers that
 * open doors or swap curtains on their own. World builds the manager objects and puts the player
 * at the origin with the camera on it. It parks the creeper and tommy objects 50 units away until
 * a test moves them. Door adds an Animation and an AudioSource so that Anims and the played clip
 * list record each open and close.
 */
using UnityEngine;
using Xunit;

public class MotelDoorTests
{
    static gameManager gm;
    static escPhone esc;
    static TommyJumpscareManager tj;
    static showThisSub sub;
    static GameObject player, creeper, tommy;
    static readonly Vector3 at = new Vector3(0, 0, 2);

    static void World()
    {
        Scene.New();
        gm = Scene.GM();
        esc = Scene.Phone(gm.gameObject);
        tj = gm.gameObject.AddComponent<TommyJumpscareManager>();
        tj.tommyJumpscare = Scene.Sound("tommy scare").gameObject;
        gm.gameObject.AddComponent<FinalHorrorManagerEP2>().enabled = false;
        sub = Scene.Subtitles();
        player = Box<BoxCollider>("Player", 0, 0, 1).gameObject;
        creeper = Box<BoxCollider>("Creeper", 0, -50, 1).gameObject;
        tommy = Box<BoxCollider>("Tommy", 0, -50, 1).gameObject;
        Scene.MainCamera(Vector3.up, player.transform);
    }

    /// <summary>
    /// Creates an object with a box collider of the given size, then returns the T already on it or
    /// adds one; for T = BoxCollider that is the collider just made.
    /// </summary>
    static T Box<T>(string name, float x, float z, float size, bool trigger = false) where T : Component
    {
        var g = Scene.Make(name, name, new Vector3(x, 0, z));
        var box = g.AddComponent<BoxCollider>();
        box.size = Vector3.one * size; box.isTrigger = trigger;
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static MotelMainDoor Door(string code, float x, float z = 2, bool locked = false)
    {
        var d = Box<MotelMainDoor>(code, x, z, 1);
        d.gameObject.AddComponent<Animation>(); d.gameObject.AddComponent<AudioSource>();
        d.player = player; d.doorCode = code; d.notOpenable = locked;
        d.openAnim = "open"; d.closeAnim = "close";
        d.doorOpen = Scene.Clip("open"); d.doorClose = Scene.Clip("close");
        return d;
    }

    static void Play() { Scene.Play(); Host.Frame(); }
    static string Anims(MotelMainDoor d) => string.Join(",", d.GetComponent<Animation>().played);
    static void Enter(GameObject who, Component t) { who.transform.position = t.transform.position; Host.Frame(); }
    /// <summary>
    /// A null key means no subtitle line is showing.
    /// </summary>
    static void Sub(string key) => Assert.Equal(key == null ? null : Scene.Text("ep2_subs", key), Scene.Line(sub));

    [Fact]
    public void MainRoomDoorOpensWithRoomLinesAndCloses()
    {
        World();
        var d = Door("MAIN ROOM DOOR", 0);
        var key = d.keyObjectUI = Scene.Make("key UI");
        Play();
        Scene.Click(at);
        Assert.True(d.opened && !key.activeSelf);
        // Times add up after the open: no line at 0.7 s, NiceAndWarm at 0.8 s, ExceptTheSmell from
        // 4.8 s to at least 10.6 s, and nothing at 10.8 s.
        foreach (var (s, line) in new[] { (0.7f, null), (0.1f, "NiceAndWarm"), (4f, "ExceptTheSmell"), (5.8f, "ExceptTheSmell"), (0.2f, null) })
        {
            Host.Run(s);
            Sub(line);
        }
        // Close, show the key UI again, and open again; the 5 s wait with no line shows that the
        // room lines do not replay.
        Scene.Click(at);
        key.SetActive(true);
        Scene.Click(at);
        Host.Run(5f);
        Assert.Equal("open,close,open", Anims(d));
        Assert.Equal(new[] { d.doorOpen, d.doorClose, d.doorOpen }, d.GetComponent<AudioSource>().played);
        Sub(null);
    }

    [Fact]
    public void LockedDoorsAnswerByTheirCode()
    {
        World();
        var d = Door("", 0, 2, true);
        var talk = d.gameObject.AddComponent<CreeperOnDoorDialogues>();
        talk.dialogueUI = Scene.Make("dialogue UI"); talk.dialogueText = Scene.Typer();
        var typed = talk.dialogueText.GetComponent<TMPro.TextMeshProUGUI>();
        Play();
        // Each code gets its own subtitle, and since the door is locked no animation ever plays.
        foreach (var (code, key) in new[] { ("MAIN ROOM DOOR DARK", "DidntFeelSafeGoingOut"), ("DEADASS SLAMS", "HeWasBreakingDoor"),
            ("DEAD", "subtitlesNotFound"), ("TOMMY DOOR", "CouldntGoIntoAnyRoom") })
        {
            d.doorCode = code;
            Scene.Click(at);
            Sub(key);
        }
        // With dialogueID 3 this code types the joe_100 line; after 2 s and another click, the
        // DEADASS code types creeper_0.
        d.doorCode = "JOE DEADASS"; talk.dialogueID = 3;
        Scene.Click(at);
        Assert.Equal(Scene.Text("ep2_dialogues", "joe_100"), typed.text);
        Host.Run(2f);
        Scene.Click(at);
        d.doorCode = "DEADASS";
        Scene.Click(at);
        Assert.Equal(Scene.Text("ep2_dialogues", "creeper_0"), typed.text);
        Assert.Equal("", Anims(d));
    }

    [Fact]
    public void ClicksNeedReachTommyScaresOnceJoeHearsDarkDoor()
    {
        World();
        var t = Door("TOMMY DOOR", 0);
        var dark = Door("MAIN ROOM DOOR DARK", 2, 0);
        var joe = Scene.Sound("joe").gameObject.AddComponent<JoeDarkScene>();
        joe.door = dark.transform; joe.doorLine = Scene.Clip("joe line");
        Play();
        // Pausing, conversing and standing out of reach, three units from the door, each block the
        // click, so no animation is recorded.
        esc.isPaused = true;
        Scene.Click(at);
        esc.isPaused = false; gm.isConversing = true;
        Scene.Click(at);
        gm.isConversing = false; player.transform.position = -Vector3.forward;
        Scene.Click(at);
        Assert.Equal("", Anims(t));
        player.transform.position = Vector3.zero;
        // From the origin, three clicks give open, close, open, and the Tommy jumpscare sound
        // plays once across all three.
        for (int i = 0; i < 3; i++) Scene.Click(at);
        Assert.Equal("open,close,open", Anims(t));
        Assert.Single(tj.tommyJumpscare.GetComponent<AudioSource>().played);

        for (int i = 0; i < 3; i++)
        {
            // joeScript is assigned only before the third click, which opens the dark door, and
            // only that click plays the joe line.
            if (i == 2) dark.joeScript = joe;
            Scene.Click(dark.transform.position);
        }
        Assert.Equal("open,close,open", Anims(dark));
        Assert.Equal(new[] { joe.doorLine }, joe.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void DoorsOpenThemselves()
    {
        World();
        var bath = Door("BATH", 10);
        var bt = Box<BathroomDoorOpenTrigger>("bath trigger", 10, 5, 2, true);
        bt.bathroomDoor = bath;
        var sus = Door("SUS", 20);
        var st = Box<SusDoorTrigger>("sus trigger", 20, 5, 2, true);
        st.susDoorAnimation = sus.GetComponent<Animation>(); st.creeper = creeper; st.susDoor = sus;
        var tv = st.tvAS = Scene.Sound("tv"); tv.volume = 0.9f;
        var room = Door("ROOM", 40);
        var ins = Box<MotelRoomCurtainTrigger>("inside", 30, 5, 2, true);
        var outs = Box<MotelRoomCurtainTrigger>("outside", 30, 10, 2, true);
        var cur = ins.curtainObject = outs.curtainObject = Scene.Make("curtains");
        var bl = ins.blindsObject = outs.blindsObject = Scene.Make("blinds");
        var li = ins.blindLight = outs.blindLight = Scene.Make("blind light");
        ins.door = outs.door = room; ins.inside = true;
        Play();

        // The creeper opens the bath door, and the tommy entry adds nothing, since the bath's
        // animation list ends as just open.
        Enter(creeper, bt); Assert.True(bath.opened);
        Enter(tommy, bt);
        Enter(player, st);
        // The sus door closes by itself between 1.9 and 2.1 s after the player enters. It plays
        // its close clip and drops the TV volume from 0.9 to 0.3.
        Host.Run(1.9f); Assert.Equal("", Anims(sus));
        Host.Run(0.2f); Assert.Equal("SusDoorClose", Anims(sus));
        Assert.Equal(new[] { sus.doorClose }, sus.GetComponent<AudioSource>().played);
        Assert.Equal(0.3f, tv.volume, 3);
        // The creeper's entry opens the sus door, which closes again within 2.1 s.
        Enter(creeper, st); Assert.True(sus.opened);
        Host.Run(2.1f); Assert.Equal("SusDoorClose,open,close", Anims(sus));

        // Tommy entering outside first adds no room animation. The player inside hides the
        // curtains and shows the blinds and light, and outside reverses that. Tommy inside and
        // then outside opens and closes the room door.
        Enter(tommy, outs);
        Enter(player, ins); Assert.True(!cur.activeSelf && bl.activeSelf && li.activeSelf);
        Enter(player, outs); Assert.True(cur.activeSelf && !bl.activeSelf && !li.activeSelf);
        Enter(tommy, ins); Assert.True(room.opened);
        Enter(tommy, outs); Assert.False(room.opened);
        Assert.Equal("open", Anims(bath));
        Assert.Equal("open,close", Anims(room));
    }
}
