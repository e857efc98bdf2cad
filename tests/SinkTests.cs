/*
 * Tests clicking the motel sink. Sink() builds a player with the main camera as a child, a
 * 0.5-unit sink box one unit ahead, a black panel, subtitles and a disabled flash manager and
 * door, then plays the scene and returns the sink. The static sub holds the subtitles for Line.
 * Clicks go through Scene.Click, which aims the camera at the sink.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SinkTests
{
    static showThisSub sub;

    static SinkAtMotel Sink(out GameObject p)
    {
        Scene.New();
        p = Scene.Make("Player", "Player", new Vector3(0, 1, 0));
        var cam = Scene.MainCamera(p.transform.position, p.transform).gameObject;
        cam.AddComponent<CameraFilterPack_AAA_Blood_Hit>();
        Scene.Add<Image>("black", "BlackPanel").canvasRenderer.SetAlpha(0);
        sub = Scene.Subtitles();
        var s = Scene.Add<SinkAtMotel>("sink", position: new Vector3(0, 1, 1));
        // The sink's box is what the click through the camera hits.
        s.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
        s.gameObject.AddComponent<AudioSource>();
        s.mainPlayer = p;
        s.playerCamera = cam;
        s.tapWater = Scene.Clip("tap", 3);
        s.medSeq = Scene.Clip("med", 6);
        s.med3D = Scene.Make("med");
        s.phoneBlur = Scene.Make("phone blur");
        s.flashManager = Scene.Add<FlashManager>("flash");
        s.flashManager.enabled = false;
        s.roomDoor = Scene.Add<MotelMainDoor>("room door");
        s.roomDoor.enabled = false;
        s.roomDoor.doorCode = "MAIN ROOM DOOR";
        Scene.Play();
        Host.Frame();
        return s;
    }

    [Fact]
    public void TheMedicineAtTheSinkLocksTheRoomAndReadiesTheFlash()
    {
        var s = Sink(out _);
        var black = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>().canvasRenderer;
        PlayerPrefs.SetInt("GotMed", 1);
        // With GotMed set, the click starts the medicine sequence. The panel is black and the
        // medicine is shown by 1.4 s.
        Scene.Click(s.transform.position);
        Host.Run(1.4f);
        Assert.Equal(1f, black.GetAlpha(), 2);
        Assert.True(s.med3D.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(new[] { s.medSeq }, s.GetComponent<AudioSource>().played);
        Assert.False(s.med3D.activeSelf || s.phoneBlur.activeSelf || s.playerCamera.GetComponent<CameraFilterPack_AAA_Blood_Hit>().enabled);
        // By 1.6 s the medicine clip has played, the medicine, phone blur and blood filter are
        // off, and the door is locked with " DARK" added to its code.
        Assert.True(s.roomDoor.notOpenable);
        Assert.Equal("MAIN ROOM DOOR DARK", s.roomDoor.doorCode);
        // The panel is part faded at 7.6 s. The flash becomes ready between 19.4 and 19.6 s.
        Host.Run(6f);
        Assert.InRange(black.GetAlpha(), 0.5f, 0.95f);
        Host.Run(11.8f);
        Assert.False(s.flashManager.flashReady);
        Host.Run(0.2f);
        Assert.True(s.flashManager.flashReady);
    }

    [Fact]
    public void AnOpenDoorOnlySaysSoFarClicksAreIgnoredAndOtherClicksRunTheTap()
    {
        var s = Sink(out var p);
        var AS = s.GetComponent<AudioSource>();
        // While the door is open, a click only shows the doorWasOpen line.
        s.roomDoor.opened = true;
        Scene.Click(s.transform.position);
        Assert.Equal(Scene.Text("ep2_subs", "doorWasOpen"), Scene.Line(sub));
        s.roomDoor.opened = false;
        // At z = -0.6 the player stands 1.6 from the sink, and the click plays nothing.
        p.transform.position = new Vector3(0, 1, -0.6f);
        Scene.Click(s.transform.position);
        Host.Run(2f);
        Assert.Empty(AS.played);
        p.transform.position = new Vector3(0, 1, 0);
        // From the original spot without GotMed, the click plays the tap water.
        Scene.Click(s.transform.position);
        Host.Run(2f);
        PlayerPrefs.SetInt("GotMed", 1);
        // With GotMed, the first click plays the medicine and the second plays the tap water
        // again.
        Scene.Click(s.transform.position);
        Scene.Click(s.transform.position);
        Host.Run(2f);
        Assert.Equal(new[] { s.tapWater, s.medSeq, s.tapWater }, AS.played);
    }
}
