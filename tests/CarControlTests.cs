/*
 * Checks the car's interior buttons and the idle camera in the CarTests driving scene. One test
 * expects a click made right after Play to do nothing. It then expects the horn to sound only
 * while Fire1 is held, the light button to toggle both lights, and the radio button to mute and
 * cue two lines before a later tap unmutes it. The other test expects mouse look to stay frozen
 * until StartScene, and again while the phone is paused.
 */
using UnityEngine;
using Xunit;
using static CarTests;

public class CarControlTests
{
    /// <summary>
    /// Puts a 0.2-sized collider under the car at height 1 and depth 0.8. The x offsets 0, 0.4 and
    /// -0.4 keep the three buttons apart so each Click hits only its own.
    /// </summary>
    static T Button<T>(carEP2 c, string n, float x) where T : Component
    {
        var go = Scene.Make(n, position: new Vector3(x, 1, 0.8f), parent: c.transform);
        go.AddComponent<BoxCollider>().size = Vector3.one * 0.2f;
        return go.AddComponent<T>();
    }

    [Fact]
    public void AfterTheStartHornSoundsWhileHeldButtonsToggleLightsAndRadio()
    {
        var c = Car();
        var horn = Button<carHorn>(c, "horn", 0);
        horn.hornAS = Scene.Sound("horn", 5);
        var lb = Button<carLightToggle>(c, "lights", 0.4f);
        var rb = Button<carLightToggle>(c, "radio", -0.4f);
        foreach (var b in new[] { lb, rb }) { b.carButtonSounds = new[] { Scene.Clip("click") }; b.carButtonAudioSource = Scene.Sound("button"); }
        lb.light1 = c.light1; lb.light2 = c.light2;
        rb.thisRadio = true; rb.radioAS = Scene.Sound("radio");
        rb.songs = new[] { Scene.Clip("song 1", 2), Scene.Clip("song 2", 2) };
        Scene.Play();
        Click(horn);
        Assert.Empty(horn.hornAS.played);
        Host.Run(1f);
        Camera.main.transform.LookAt(horn.transform.position);
        Host.Press("Fire1");
        Host.Run(0.5f);
        Assert.True(horn.hornAS.isPlaying);
        Host.Release("Fire1"); Host.Frame();
        Assert.False(horn.hornAS.isPlaying);
        Click(lb);
        Assert.False(c.light1.enabled || c.light2.enabled);
        Click(lb);
        Assert.True(c.light1.enabled && c.light2.enabled);
        // The first radio tap mutes it and shows RadioFirstTap1, then RadioFirstTap2 after 5 s. A
        // tap 10 s later unmutes it and clears the line.
        Click(rb);
        Assert.True(rb.radioAS.mute);
        Assert.Equal(S("RadioFirstTap1"), Line);
        Host.Run(5f);
        Assert.Equal(S("RadioFirstTap2"), Line);
        Host.Run(5f);
        Click(rb);
        Assert.False(rb.radioAS.mute);
        Assert.Null(Line);
        var s = rb.songs;
        Assert.Equal(new[] { s[0], s[1], s[0], s[1] }, rb.radioAS.played.GetRange(0, 4));
    }

    [Fact]
    public void IdleCamTurnsInClampsAfterTheStartNotWhilePhoneIsOpen()
    {
        var c = Car(false);
        var body = c.carPlayer.transform;
        var cam = body.GetChild(0);
        cam.gameObject.AddComponent<idleCam>().playerBody = body;
        Scene.Play();
        Host.SetAxis("Mouse X", 1); Host.SetAxis("Mouse Y", 1);
        Host.Run(0.5f);
        Assert.Equal(0f, cam.localEulerAngles.x);
        Assert.Equal(0f, body.localEulerAngles.y);
        Gm.StartScene();
        Host.Run(1.5f);
        // The 0.2 s turn from 55 to 35 shows a rate of 100 degrees per second. At that rate, 1.5 s
        // of input would pass 55, so 55 for the body and 330 (that is, −30) for the camera are the
        // clamp limits.
        Assert.Equal(330f, cam.localEulerAngles.x, 1);
        Assert.Equal(55f, body.localEulerAngles.y, 1);
        Host.SetAxis("Mouse X", -1);
        var phone = Gm.GetComponent<escPhone>();
        phone.isPaused = true;
        Host.Run(0.5f);
        Assert.Equal(55f, body.localEulerAngles.y, 1);
        phone.isPaused = false;
        Host.Run(0.2f);
        Assert.Equal(35f, body.localEulerAngles.y, 1);
    }
}
