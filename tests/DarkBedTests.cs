/*
 * Checks getting up from and back into the motel bed in the dark scene. Bed builds a fresh scene
 * with a game manager, subtitles, the controls text, a camera 1.6 up and the bed 2 ahead. It adds
 * an inactive walking player, a room checker whose 9-unit box holds the bag at the start, and the
 * room door. Its two flags set the test mode and canGetUpAnytime. Each call overwrites the static
 * fields, so a second Bed call in one test replaces the first scene.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class DarkBedTests
{
    static BedAtMotelDarkScene bed;
    static UnityEngine.UI.Image black;
    static TextMeshProUGUI controls;

    static void Bed(bool test, bool canGetUp)
    {
        Scene.New();
        (black = Scene.GM(test).blackPanel).tag = "BlackPanel";
        Scene.Subtitles();
        controls = Scene.Add<TextMeshProUGUI>("controls", "ControlsText");
        Scene.MainCamera(new Vector3(0, 1.6f, 0));
        bed = Scene.Add<BedAtMotelDarkScene>("bed", position: new Vector3(0, 0.5f, 2));
        bed.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 2);
        (bed.mainPlayer = Scene.Make("player")).SetActive(false);
        bed.bedPlayer = Scene.Make("bed player");
        (bed.roomItemsChecker = Scene.Add<RoomItemChecker>("room")).gameObject.AddComponent<BoxCollider>().size = Vector3.one * 9;
        Scene.Make("bag", "BootItem");
        (bed.roomDoor = Scene.Add<MotelMainDoor>("door")).player = bed.mainPlayer;
        bed.canGetUpAnytime = canGetUp;
        bed.canGoToBedAnytime = true;
        Scene.Play();
        Host.Frame();
    }

    static void Space() { Scene.Tap(KeyCode.Space); Host.Run(1.6f); }
    static void Click() { Scene.Click(bed.transform.position); Host.Run(1.6f); }
    /// <summary>
    /// At x 20 the bag lies outside the room checker's 9-unit box; at 0 it is back inside.
    /// </summary>
    static void Bag(float x) => GameObject.FindGameObjectWithTag("BootItem").transform.position = Vector3.right * x;
    /// <summary>
    /// True only when the bed flag, the bed player and the inactive walking player all agree.
    /// </summary>
    static bool InBed => bed.inBed && bed.bedPlayer.activeSelf && !bed.mainPlayer.activeSelf;

    [Fact]
    public void SpaceGetsUpAndClickGoesBackToBed()
    {
        Bed(false, true);
        Assert.Equal(Scene.Text("ep2_Controls", "GetUp"), controls.text);
        Scene.Tap(KeyCode.Space);
        Host.Run(1);
        Assert.Equal(1f, black.canvasRenderer.GetAlpha(), 1);
        Host.Run(0.6f);
        Assert.True(bed.mainPlayer.activeSelf && !bed.bedPlayer.activeSelf && !bed.inBed && controls.text == "");
        Click();
        Assert.True(InBed);
    }

    [Fact]
    public void BedNeedsItemsClosedDoorAndReach()
    {
        Bed(false, false);
        Space();
        Assert.True(InBed);
        // With canGetUpAnytime false, the first Space leaves the player in bed until OnCanGetUp is
        // called.
        bed.OnCanGetUp();
        Space();
        Bag(20);
        Click();
        Assert.Equal(Scene.Text("ep2_subs", "CouldntLetGoStuff"), Scene.Line(Object.FindObjectOfType<showThisSub>()));
        Bag(0);
        // In turn, an open door and then standing 5 units off each keep the player out of bed.
        // With Intoxicated set, the player lies down even with the bag left outside.
        bed.roomDoor.opened = true;
        Click();
        bed.roomDoor.opened = false;
        bed.mainPlayer.transform.position = Vector3.right * 5;
        Click();
        Assert.False(bed.inBed);
        bed.mainPlayer.transform.position = Vector3.zero;
        Bag(20);
        PlayerPrefs.SetInt("Intoxicated", 1);
        Click();
        Assert.True(InBed);

        // In test mode, the bag outside the room does not stop the player going to bed.
        Bed(true, true);
        Bag(20);
        Space();
        Click();
        Assert.True(InBed);
    }
}
