/*
 * Runs SedateManager.Intoxicated with a black panel found by its BlackPanel tag, six camera
 * filters and a mixer, and checks the timeline. The screen goes black, Master drops to -80 and Joe
 * is hidden right away. The psychedelic sound, the filters, the blur and dad's notifier start
 * between 3.9 and 4.1 s. The sound rises to 0.4 over the next 3 s, and picture and sound return
 * between 8.8 and 9.1 s.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class SedationTests
{
    [Fact]
    public void IntoxicatedBlacksOutTurnsEverythingPsychedelicAndBringsSoundAndPictureBack()
    {
        Scene.New();
        var black = Scene.Add<Image>("black", "BlackPanel").canvasRenderer;
        black.SetAlpha(0);
        var cam = Scene.MainCamera(Vector3.zero).gameObject;
        var filters = new Behaviour[] { cam.AddComponent<CameraFilterPack_3D_Anomaly>(), cam.AddComponent<CameraFilterPack_Blur_Focus>(),
            cam.AddComponent<CameraFilterPack_Distortion_Dream>(), cam.AddComponent<CameraFilterPack_Real_VHS>(),
            cam.AddComponent<CameraFilterPack_Film_Grain>(), cam.AddComponent<CameraFilterPack_Color_RGB>() };
        // The filters start disabled so that turning them on can be seen.
        foreach (var f in filters) f.enabled = false;
        var s = Scene.Add<SedateManager>("sedate");
        s.playerCamera = cam;
        // A 60 s clip keeps the sound playing while its volume is checked.
        var psy = s.psychedelicAS = Scene.Sound("psychedelic", 60);
        var mixer = s.mixerMain = new AudioMixer();
        s.intoxicatedBlur = Scene.Make("blur");
        s.dadIntoxicatedNotifCaller = Scene.Make("dad intoxicated notif");
        s.joeFrontDesk = Scene.Make("Joe at the front desk");
        Scene.Play();
        Host.Frame();
        Assert.False(s.intoxicatedBlur.activeSelf || s.dadIntoxicatedNotifCaller.activeSelf);

        s.Intoxicated();
        Host.Frame();
        Assert.False(s.joeFrontDesk.activeSelf);
        Assert.Equal(1f, black.GetAlpha());
        Assert.True(mixer.GetFloat("Master", out var master) && master == -80f);
        // The sound has not played at 3.9 s and has played once by 4.1 s.
        Host.Run(3.9f);
        Assert.Empty(psy.played);
        Host.Run(0.2f);
        Assert.Single(psy.played);
        Assert.All(filters, f => Assert.True(f.enabled));
        Assert.True(s.intoxicatedBlur.activeSelf && s.dadIntoxicatedNotifCaller.activeSelf);
        Assert.InRange(psy.volume, 0f, 0.05f);
        // At 4.1 s the volume is near 0. Three seconds later it is 0.4.
        Host.Run(3f);
        Assert.Equal(0.4f, psy.volume, 3);
        // At 8.8 s everything is still black and muted. By 9.1 s Master is back at 0 and the panel
        // is clear.
        Host.Run(1.7f);
        Assert.Equal(1f, black.GetAlpha());
        mixer.GetFloat("Master", out master);
        Assert.Equal(-80f, master);
        Host.Run(0.3f);
        mixer.GetFloat("Master", out master);
        Assert.Equal(0f, master);
        Assert.Equal(0f, black.GetAlpha());
    }
}
