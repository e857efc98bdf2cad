/*
 * Checks the motel drawer and the items inside it. Room builds a scene with the drawer at the
 * origin and a medicine box and a comb 0.8 to either side, each with its own collider and
 * AudioSource. The player stands at the origin within reach. Black reads the fade panel's alpha,
 * so asserts can follow the fade while the medicine is taken.
 */
using UnityEngine;
using Xunit;

public class DrawerTests
{
    static gameManager gm;
    static showThisSub sub;
    static GameObject player;
    static DrawerAtMotel d;
    static DrawerItem med, comb;

    /// <summary>
    /// The w-wide box lets clicks hit the object, and the AudioSource lets its sounds be read back.
    /// </summary>
    static T Thing<T>(string name, float x, float w) where T : Component
    {
        var t = Scene.Add<T>(name, position: new Vector3(x, 0.8f, 1));
        t.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, 0.2f, w);
        t.gameObject.AddComponent<AudioSource>();
        return t;
    }

    static void Room()
    {
        Scene.New();
        gm = Scene.GM();
        gm.blackPanel.gameObject.tag = "BlackPanel";
        sub = Scene.Subtitles();
        player = Scene.Make("player");
        Scene.MainCamera(new Vector3(0, 1, 0));
        d = Thing<DrawerAtMotel>("drawer", 0, 0.5f);
        d.player = player; d.drawerLight = Scene.Make("drawer light");
        d.drawerOpen = Scene.Clip("open"); d.drawerClose = Scene.Clip("close");
        med = Thing<DrawerItem>("medicine", 0.8f, 0.2f);
        comb = Thing<DrawerItem>("comb", -0.8f, 0.2f);
        med.isMed = true; med.pillsShake = Scene.Clip("pills");
        med.med3dPanel = Scene.Make("med panel");
        med.player = comb.player = player;
        Scene.Play(); Host.Frame();
    }

    static float Black() => gm.blackPanel.canvasRenderer.GetAlpha();

    [Fact]
    public void DrawerSlidesOutAndBackMedicineIsTaken()
    {
        Room();
        var panel = med.med3dPanel;
        var sounds = d.GetComponent<AudioSource>().played;
        // The second click comes while the first is still under way and is expected to do nothing.
        // The drawer ends open at x 0.29–0.3, and only one open sound is recorded.
        Scene.Click(d.transform.position);
        Scene.Click(d.transform.position);
        Host.Run(2f); Assert.InRange(d.transform.position.x, 0.29f, 0.3f);
        Assert.True(d.drawerLight.activeSelf);
        Scene.Click(d.transform.position);
        Host.Run(2f); Assert.InRange(d.transform.position.x, -0.01f, 0.01f);
        Assert.False(d.drawerLight.activeSelf);
        Assert.Equal(new[] { "open", "close" }, sounds.ConvertAll(c => c.name));

        // Taking the medicine fades to black by 1.4 s. The pills sound plays and GotMed is stored
        // by 1.5 s. The object is destroyed a second later, and the panel is clear again by 3.5 s.
        Scene.Click(med.transform.position);
        Host.Run(1.4f); Assert.Equal(1f, Black(), 2);
        Host.Run(0.1f); Assert.Single(med.GetComponent<AudioSource>().played);
        Assert.Equal(1, PlayerPrefs.GetInt("GotMed"));
        Assert.True(panel.activeSelf && med);
        Host.Run(1f); Assert.False(med);
        Host.Run(1f); Assert.Equal(0f, Black(), 2);

        // The comb is not needed, so clicking it only shows DidntNeedThat.
        Scene.Click(comb.transform.position); Assert.Equal(Scene.Text("ep2_subs", "DidntNeedThat"), Scene.Line(sub));
    }

    [Fact]
    public void ClicksFromBeyondReachAreIgnored()
    {
        Room();
        // Two units back puts every object out of reach, so no click plays a sound, fades or shows
        // a line.
        player.transform.position = new Vector3(0, 0, -2);
        foreach (var t in new Component[] { d, med, comb }) Scene.Click(t.transform.position);
        Host.Run(2f); Assert.Empty(d.GetComponent<AudioSource>().played);
        Assert.Equal(0f, Black());
        Assert.Null(Scene.Line(sub));
    }
}
