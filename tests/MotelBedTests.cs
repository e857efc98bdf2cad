/*
 * Exercises the motel bed: sleeping and getting up with fades, the refusals when conditions are
 * unmet, the intoxicated path to another scene, the room item checker, and the pickups that make
 * the bed. Room rebuilds the shared static fields, with a room trigger six units wide around the
 * bed and one bag inside it. Play starts the scene and only then sets bedMade, so the bed sees
 * that value on the first click whatever its startup did.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class MotelBedTests
{
    static gameManager gm;
    static showThisSub sub;
    static TextMeshProUGUI controls;
    static GameObject player, item;
    static TommyJumpscareManager tj;
    static BedAtMotel bed;
    static readonly Vector3 at = new Vector3(0, 0.5f, 0);

    /// <summary>
    /// Makes a small BootItem-tagged bag with a Rigidbody at z -1; it sits inside the room trigger
    /// while the absolute value of x stays under 3.
    /// </summary>
    static GameObject Item(float x)
    {
        var i = Scene.Make("bag", "BootItem", new Vector3(x, 0.2f, -1));
        i.AddComponent<BoxCollider>().size = Vector3.one * 0.3f;
        i.AddComponent<Rigidbody>();
        return i;
    }

    static void Room()
    {
        Scene.New();
        gm = Scene.GM(); gm.blackPanel.gameObject.tag = "BlackPanel";
        tj = gm.gameObject.AddComponent<TommyJumpscareManager>();
        tj.tommyJumpscare = Scene.Sound("tommy scare").gameObject;
        sub = Scene.Subtitles();
        controls = Scene.Add<TextMeshProUGUI>("controls", "ControlsText");
        player = Scene.Make("player", "Player", new Vector3(0, 0, -2));
        Scene.MainCamera(new Vector3(0, 1, -2));
        bed = Scene.Add<BedAtMotel>("bed", position: at);
        bed.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 0.5f, 2);
        bed.mainPlayer = player; bed.bedMatress = Scene.Make("matress");
        bed.bedPlayer = Scene.Make("bed player"); bed.bedPlayer.SetActive(false);
        var room = bed.roomItemsChecker = Scene.Add<RoomItemChecker>("room", position: Vector3.up);
        var box = room.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true; box.size = Vector3.one * 6;
        item = Item(0.6f);
        (bed.roomDoor = Scene.Add<MotelMainDoor>("room door")).player = player;
        var w = bed.windowCreeperManager = Scene.Add<WindowCreeperManager>("window");
        w.windowCreeper = Scene.Sound("window creeper").gameObject; w.bed = bed;
        bed.psychedelicAS = Scene.Sound("psychedelic");
    }

    static void Play(bool made = false) { Scene.Play(); Host.Frame(); bed.bedMade = made; }
    static float Black() => gm.blackPanel.canvasRenderer.GetAlpha();
    static void Sub(string key) => Assert.Equal(Scene.Text("ep2_subs", key), Scene.Line(sub));

    [Fact]
    public void SleepThenWindowCreeperThenSpaceGetsUp()
    {
        Room(); Play(true); PlayerPrefs.SetInt("Tommy2Talk", 1);
        Scene.Click(at);
        // The fade reaches full black 1.4 seconds after the click, and the player swaps for the
        // bed player 0.1 seconds later.
        Host.Run(1.4f); Assert.Equal(1f, Black(), 2);
        Host.Run(0.1f); Assert.True(bed.bedPlayer.activeSelf && !player.activeSelf);
        Scene.Tap(KeyCode.Space);
        Host.Run(1f); Assert.Equal(0f, Black(), 2);
        var w = bed.windowCreeperManager.windowCreeper;
        // The window creeper appears between 3.8 and 4.0 seconds after the panel is clear again,
        // while the player is still in bed.
        Host.Run(3.8f); Assert.False(w.activeSelf);
        Host.Run(0.2f); Assert.True(w.activeSelf && bed.inBed);
        Assert.Equal(Scene.Text("ep2_Controls", "GetUp"), controls.text);

        Scene.Tap(KeyCode.Space);
        Host.Run(1.4f); Assert.Equal(1f, Black(), 2);
        Host.Run(0.1f); Assert.True(player.activeSelf && !bed.bedPlayer.activeSelf);
        Scene.Click(at); Host.Run(0.1f); Sub("DidntWannaSleepAnymore");
    }

    [Fact]
    public void BedRefusesInOrder()
    {
        Room(); Play();
        // Each click fixes one more condition, so each line shows the next check that fails. The
        // order is: unmade bed, bag outside the room trigger at x 5, the Tommy2Talk flag, then the
        // open door.
        Scene.Click(at); Sub("CouldntSleepThere");
        bed.bedMade = true;
        item.transform.position = Vector3.right * 5;
        Scene.Click(at); Sub("HadToGetMyStuffInRoom");
        item.transform.position = Vector3.zero;
        Scene.Click(at); Sub("TommyStill");
        PlayerPrefs.SetInt("Tommy2Talk", 1);
        bed.roomDoor.opened = true;
        Scene.Click(at); Sub("DoorWideOpen");
        bed.roomDoor.opened = false;
        // With every condition met but the player four units away, the click does nothing and the
        // panel stays clear.
        player.transform.position = Vector3.forward * -4;
        Scene.Click(at); Host.Run(2f); Assert.Equal(0f, Black());
    }

    [Fact]
    public void IntoxicatedBedLoadsTheDarkMotel()
    {
        Room();
        PlayerPrefs.SetInt("Intoxicated", 1);
        // The bag is outside the room and Intoxicated is set before Play, yet the bed still
        // accepts the click.
        item.transform.position = Vector3.right * 5;
        Play(true);
        var ps = bed.psychedelicAS;
        Scene.Click(at);
        Host.Run(1.2f); Assert.Equal(1f, Black(), 2);
        // The psychedelic source is at full volume four seconds after the click and near half 2.5
        // seconds later. The dark motel scene loads between 11.9 and 12.1 seconds.
        Host.Run(2.8f); Assert.Equal(1f, ps.volume);
        Host.Run(2.5f); Assert.InRange(ps.volume, 0.4f, 0.6f);
        Host.Run(5.4f); Assert.Empty(Host.LoadedScenes);
        Host.Run(0.2f); Assert.Equal(new[] { "EP2 Dark Motel Scene" }, Host.LoadedScenes);
    }

    [Fact]
    public void RoomItemCheckerKeepsAndClearsItems()
    {
        Room();
        var loose = Item(-0.6f);
        Object.Destroy(loose.GetComponent<Rigidbody>());
        Play();
        var room = bed.roomItemsChecker;
        // RemoveHoodItemsRB strips the bag's Rigidbody and moves it under the checker, while the
        // bag that never had a Rigidbody stays under the scene root.
        room.RemoveHoodItemsRB();
        Host.Frame(); Assert.Null(item.GetComponent<Rigidbody>());
        Assert.Equal(room.transform, item.transform.parent);
        Assert.Equal(Scene.Root.transform, loose.transform.parent);
        room.DestoryHoodItems();
        // Destroyed Unity objects compare as false, so this checks that both bags are gone.
        Host.Frame(); Assert.False(item || loose);
    }

    [Fact]
    public void BootItemAfterTommyTalkMakesBedAndSendsTommyAway()
    {
        Room();
        bed.noMatressOnStart = true;
        var ip = player.AddComponent<itemPick>();
        ip.motelScene = true;
        ip.itemHere = ip.playerCam = Scene.Make("hand").transform;
        ip.tommy = Scene.Make("tommy");
        var t2 = ip.tommy2 = Scene.Make("tommy2");
        ip.bedMatress = bed.bedMatress; ip.bed = bed; ip.tommyJumpscareManager = tj;
        GameObject i2 = Item(0), i3 = Item(-0.6f);
        Play();
        Scene.Click(item.transform.position);
        // Before TommyTalk is set, picking up a bag and tapping G leaves the bed unmade and the
        // tommy object in place.
        Scene.Tap(KeyCode.G);
        Assert.False(bed.bedMade || tj.tommyGone || !ip.tommy.activeSelf);

        PlayerPrefs.SetInt("TommyTalk", 1);
        Scene.Click(i2.transform.position);
        Assert.True(!ip.tommy.activeSelf && t2.activeSelf && bed.bedMatress.activeSelf && bed.bedMade && tj.tommyGone);
        Sub("NeededEnergySoda");
        tj.PerformJumpscare();
        Assert.False(tj.tommyJumpscare.activeSelf);

        Scene.Tap(KeyCode.G);
        // tommyGone is reset and the subtitle closed, so the third pickup shows that the flag is
        // set again without the line repeating.
        sub.CloseSub(); tj.tommyGone = false;
        Scene.Click(i3.transform.position);
        Assert.True(tj.tommyGone);
        Assert.Null(Scene.Line(sub));
    }
}
