/*
 * Checks that clicking TV_EP2 toggles its video object, light and click sounds, and that clicks
 * out of reach are ignored. Tv places the player two units from the TV and can leave tvLight
 * unset.
 */
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class MotelTvTests
{
    static TV_EP2 Tv(out GameObject p, bool light = true)
    {
        Scene.New();
        p = Scene.Make("Player", "Player", new Vector3(0, 1, 0));
        Scene.MainCamera(p.transform.position, p.transform);
        var tv = Scene.Add<TV_EP2>("tv", position: new Vector3(0, 1, 2));
        tv.gameObject.AddComponent<BoxCollider>();
        tv.player = p;
        tv.videoPlayerObject = Scene.Make("video");
        tv.videoPlayerObject.AddComponent<VideoPlayer>();
        if (light) tv.tvLight = Scene.Make("tv light");
        tv.clickSound = Scene.Sound("click");
        tv.turnOn = Scene.Clip("on");
        tv.turnOff = Scene.Clip("off");
        Scene.Play();
        Host.Frame();
        return tv;
    }

    [Fact]
    public void ClicksTurnTheTvVideoSoundAndLightOnThenOff()
    {
        var tv = Tv(out _);
        var video = tv.videoPlayerObject.GetComponent<VideoPlayer>();
        // The video object and light start inactive. One click turns both on, and the next turns
        // everything off and stops the video, playing the on clip and then the off clip.
        Assert.False(tv.videoPlayerObject.activeSelf || tv.tvLight.activeSelf);
        Scene.Click(tv.transform.position);
        Assert.True(video.isPlaying && tv.tvLight.activeSelf);
        Scene.Click(tv.transform.position);
        Assert.False(video.isPlaying || tv.videoPlayerObject.activeSelf || tv.tvLight.activeSelf);
        Assert.Equal(new[] { tv.turnOn, tv.turnOff }, tv.clickSound.played);
    }

    [Fact]
    public void FarClicksAreIgnoredAndATvWithoutLightStillToggles()
    {
        var tv = Tv(out var p, false);
        var video = tv.videoPlayerObject.GetComponent<VideoPlayer>();
        // At 2.6 units the click plays nothing. At 2 units three clicks leave the TV on, and
        // having no light set does not stop the toggling.
        p.transform.position = new Vector3(0, 1, -0.6f);
        Scene.Click(tv.transform.position);
        Assert.False(video.isPlaying);
        Assert.Empty(tv.clickSound.played);
        p.transform.position = new Vector3(0, 1, 0);
        Scene.Click(tv.transform.position);
        Scene.Click(tv.transform.position);
        Scene.Click(tv.transform.position);
        Assert.True(video.isPlaying && tv.on);
    }
}
