/*
 * Checks how gameManager opens an EP2 scene in three cases: in test mode, through the chain of
 * intro texts, and in the dark variant. GM() builds a fresh scene, resets the start counter and
 * wires the player, the EP2 start point and the item holder. Text() builds an introSubChain and
 * links it to the next text. The tests then step the clock and read the intro panel's alpha and
 * the started count.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class SceneStartTests
{
    static int started;
    static void OnStarted() => started++;

    static gameManager GM(bool test)
    {
        Scene.New();
        started = 0;
        // Removing the handler before adding it leaves exactly one subscription to the static
        // event, however many tests call GM(). The started counter therefore counts raises.
        gameManager.sceneStarted -= OnStarted;
        gameManager.sceneStarted += OnStarted;
        var gm = Scene.GM(test);
        gm.scene2 = true;
        gm.playerFirstPerson = Scene.Make("player", "Player", new Vector3(5, 1, 5));
        gm.playerFirstPerson.AddComponent<FirstPersonController>();
        gm.EP2StarPos = Scene.Make("start", position: new Vector3(40, 1, 0)).transform;
        gm.EP2PlayerItems = Scene.Make("items", position: new Vector3(3, 0, 3)).transform;
        return gm;
    }

    static introSubChain Text(string name, introSubChain next = null)
    {
        var go = Scene.Make(name, "IntroSubText");
        go.AddComponent<TextMeshProUGUI>();
        var c = go.AddComponent<introSubChain>();
        // nextText is not public, so reflection sets it. A null next leaves this text as the end
        // of the chain.
        typeof(introSubChain).GetField("nextText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, next?.gameObject);
        return c;
    }

    static bool Shown(introSubChain c) => c.GetComponent<TextMeshProUGUI>().enabled;
    static float Black(gameManager gm) => gm.introBlackPanel.canvasRenderer.GetAlpha();

    [Fact]
    public void TestModeStartsTheSceneAtOnce()
    {
        var gm = GM(true);
        Scene.Play();
        Assert.False(gm.introCanvas.activeSelf);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Test mode keeps the player where it was placed, leaves MotelScenePlayed at 0 and keeps
        // the controller on.
        Assert.Equal(new Vector3(5, 1, 5), gm.playerFirstPerson.transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("MotelScenePlayed"));
        Assert.True(gm.playerFirstPerson.GetComponent<FirstPersonController>().enabled);
        // sceneStarted is raised once, between 0.9 and 1.1 s.
        Host.Run(0.9f);
        Assert.Equal(0, started);
        Host.Run(0.2f);
        Assert.Equal(1, started);
        // The intro panel is about half faded at 2.6 s and clear by 4.2 s.
        Host.Run(1.5f);
        Assert.InRange(Black(gm), 0.4f, 0.6f);
        Host.Run(1.6f);
        Assert.Equal(0f, Black(gm));
    }

    [Fact]
    public void TheIntroTextsPassOnKeyReleaseOrTimeAndTheLastStartsTheScene()
    {
        var gm = GM(false);
        var last = Text("text 2");
        last.autoNextTime = 2f;
        last.clearTextsBefore = true;
        var first = gm.firstSubText = Text("text 1", last);
        var fpc = gm.playerFirstPerson.GetComponent<FirstPersonController>();
        Scene.Play();
        Host.Frame();
        Assert.True(gm.introCanvas.activeSelf);
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // Outside test mode the player is moved to the EP2 start, the items are moved to the
        // origin, MotelScenePlayed is set to 1 and the controller is turned off.
        Assert.Equal(new Vector3(40, 1, 0), gm.playerFirstPerson.transform.position);
        Assert.Equal(Vector3.zero, gm.EP2PlayerItems.position);
        Assert.Equal(1, PlayerPrefs.GetInt("MotelScenePlayed"));
        Assert.False(fpc.enabled);
        // The first text shows between 0.9 and 1.1 s after IntroTextEnded.
        gm.IntroTextEnded();
        Host.Run(0.9f);
        Assert.False(Shown(first));
        Host.Run(0.2f);
        Assert.True(Shown(first));
        // Holding Space does not advance the chain. Releasing it swaps the first text for the
        // last.
        Host.Press(KeyCode.Space);
        Host.Run(0.5f);
        Assert.False(Shown(last));
        Host.Release(KeyCode.Space);
        Host.Frame();
        Assert.True(Shown(last));
        Assert.False(Shown(first));
        Assert.False(gm.ss);
        // The last text's autoNextTime of 2 s ends the chain. The scene is then started, both
        // texts are hidden, the cursor is locked and the controller is turned back on.
        Host.Run(2.1f);
        Assert.True(gm.ss);
        Assert.False(first.gameObject.activeSelf || last.gameObject.activeSelf);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(fpc.enabled);
        // The event follows within a further second.
        Host.Run(1f);
        Assert.Equal(1, started);
    }

    [Fact]
    public void TheDarkSceneStartsInBedWithQuieterAmbienceAndFadesInLater()
    {
        var gm = GM(false);
        // The dark scene shows the bed player, hides and moves the first-person player to the bed
        // position, and sets Ambience to -9.
        gm.scene2 = false;
        gm.scene2Dark = true;
        gm.darkSceneStartPos = Scene.Make("bed pos", position: new Vector3(-7, 0, 2)).transform;
        gm.bedPlayer = Scene.Make("bed player");
        gm.bedPlayer.SetActive(false);
        Scene.Play();
        Host.Frame();
        Assert.True(gm.bedPlayer.activeSelf);
        Assert.False(gm.playerFirstPerson.activeSelf);
        Assert.Equal(new Vector3(-7, 0, 2), gm.playerFirstPerson.transform.position);
        gm.mixer.GetFloat("Ambience", out var ambience);
        Assert.Equal(-9f, ambience);
        // After StartScene, sceneStarted is raised within 4.9 s while the panel is still black.
        // The panel is clear by 8.1 s.
        gm.StartScene();
        Host.Run(4.9f);
        Assert.Equal(1, started);
        Assert.Equal(1f, Black(gm));
        Host.Run(3.2f);
        Assert.Equal(0f, Black(gm));
    }
}
