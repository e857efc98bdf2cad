using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in keeps global state, as the engine does: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a scene in code as the editor would: objects are made under an inactive root, wired, and
/// woken together by Play(); then the test steps frames, sets input and clicks through the main camera.
/// </summary>
public static class Scene
{
    public static GameObject Root;
    static AudioSource sfx;

    public static void New()
    {
        Host.Reset();
        sfx = null;
        Root = new GameObject("scene");
        Root.SetActive(false);
    }

    public static void Play() => Root.SetActive(true);

    public static GameObject Make(string name, string tag = null, Vector3 position = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent ?? Root.transform, false);
        go.transform.position = position;
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(string name, string tag = null, Vector3 position = default, Transform parent = null) where T : Component
        => Make(name, tag, position, parent).AddComponent<T>();

    public static RectTransform Rect(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent ?? Root.transform, false);
        var rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        return rt;
    }

    public static AudioClip Clip(string name, float length = 1f) => AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);

    public static AudioSource Sound(string name, float length = 1f, Transform parent = null)
    {
        var s = Add<AudioSource>(name, parent: parent);
        s.clip = Clip(name, length);
        return s;
    }

    /// <summary>The subtitle line, as the game's canvas holds it.</summary>
    public static showThisSub Subtitles(Transform parent = null)
    {
        var go = Make("subtitles", parent: parent);
        go.AddComponent<TextMeshProUGUI>();
        return go.AddComponent<showThisSub>();
    }

    public static Camera MainCamera(Vector3 position, Transform parent = null) => Add<Camera>("Main Camera", "MainCamera", position, parent);

    // The phone menu on the GM object, with the canvas its Start hides.
    public static escPhone Phone(GameObject gm)
    {
        var e = gm.AddComponent<escPhone>();
        e.phoneCanvas = Make("phone");
        return e;
    }

    /// <summary>Turns the main camera at a point and clicks there (Fire1 down for one frame).</summary>
    public static void Click(Vector3 at, string button = "Fire1")
    {
        Camera.main.transform.LookAt(at);
        Host.MousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Host.Press(button);
        Host.Frame();
        Host.Release(button);
        Host.Frame();
    }

    public static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
        Host.Release(key);
        Host.Frame();
    }

    /// <summary>The game manager as the scenes wire it (tagged GM), in test mode unless asked.</summary>
    public static gameManager GM(bool test = true)
    {
        var gm = Add<gameManager>("GM", "GM");
        gm.test = test;
        gm.turnOnCanvas = new GameObject[0];
        gm.introBlackPanel = Add<Image>("intro black panel");
        gm.blackPanel = Add<Image>("black panel");
        gm.blackPanel2 = Add<Image>("black panel 2");
        gm.introCanvas = Make("intro canvas");
        gm.dialogueUI = Make("dialogue UI");
        gm.mixer = new UnityEngine.Audio.AudioMixer();
        return gm;
    }

    /// <summary>A typewriter text, with the DialogueSFX source it looks for.</summary>
    public static dialogueType Typer(string name = "typed text", Transform parent = null)
    {
        if (sfx == null) (sfx = Sound("DialogueSFX")).tag = "DialogueSFX";
        var go = Make(name, parent: parent);
        go.AddComponent<TextMeshProUGUI>();
        return go.AddComponent<dialogueType>();
    }

    public static string Line(showThisSub sub) => sub.GetComponent<TextMeshProUGUI>().enabled ? sub.GetComponent<TextMeshProUGUI>().text : null;

    public static string Text(string table, string key) => CYDARIALocalizedText.GetLocalizedText(table, key);
}
