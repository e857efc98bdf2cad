/*
 * Assembles the main menu scene in code, wires the panels, camera points, overlays and loading
 * text into a mainMenuManager, then switches the objects on and lets Host drive time. It prints
 * where the buttons and episodes panels sit after one second. It then calls EpisodePanelShow, runs
 * three seconds and prints the panels and camera again. Finally it calls LoadHitchhike and prints
 * the scene names Host recorded and whether the loading text is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part for the main menu: builds the menu scene in code, runs it, presses what the
// menu's buttons call and prints where the panels went and which scene was asked for.
static class Program
{
    /// <summary>
    /// Passing typeof(RectTransform) makes it the object's transform, which the cast below relies
    /// on; SetParent with false keeps the local values as given.
    /// </summary>
    static RectTransform Panel(GameObject root, string name, float x, float y)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(root.transform, false);
        var rt = (RectTransform)go.transform;
        rt.anchoredPosition = new Vector2(x, y);
        return rt;
    }

    static GameObject Child(GameObject root, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(root.transform, false);
        return go;
    }

    static void Main()
    {
        Host.Reset();
        var scene = new GameObject("main menu EP2");
        // Staying inactive while components are added and fields filled means no Awake or OnEnable
        // can see an unassigned field.
        scene.SetActive(false);

        var menu = Child(scene, "menu").AddComponent<mainMenuManager>();
        menu.f2fintroPanel = Panel(scene, "intro panel", 0, 200);
        menu.f2fintroPanelToPos = Panel(scene, "intro panel target", 0, 900);
        menu.mmButtonsPanel = Panel(scene, "buttons panel", -600, 0);
        menu.mmButtonsPanelToPos = Panel(scene, "buttons panel target", -600, -900);
        menu.episodesPanel = Panel(scene, "episodes panel", -1600, 0);
        menu.episodeInfoPanel = Panel(scene, "episode info panel", 1600, 200);
        menu.creditsPanel = Panel(scene, "credits panel", -1600, -400);
        menu.savedPanel = Panel(scene, "saved panel", -1600, 400);
        menu.optionsPanel = Panel(scene, "options panel", -1600, 800);
        menu.camPos1 = Child(scene, "camera point 1").transform;
        menu.camPos2 = Child(scene, "camera point 2").transform;
        // camPos1 and the camera both stay at the origin, so a non-zero printed camera position
        // shows the camera moved.
        menu.camPos2.position = new Vector3(2, 1, -3);
        menu.camPos2.localRotation = Quaternion.Euler(0, 30, 0);
        menu.mainCamera = Child(scene, "Main Camera");
        // Camera.main only finds an active object with this tag and an enabled Camera; without it
        // Camera.main gives null.
        menu.mainCamera.tag = "MainCamera";
        menu.mainCamera.AddComponent<Camera>();
        menu.blackPanel = Child(scene, "black panel").AddComponent<Image>();
        menu.blackPanelOver = Child(scene, "black panel over").AddComponent<Image>();
        menu.blackPanelSpeed = 1f;
        menu.loadingText = Child(scene, "loading text");
        Child(scene, "localization").AddComponent<localizationSetup>();
        // It sits outside the scene root and is switched on before it, so its components are live
        // before the menu's.
        var steam = new GameObject("SteamManager");
        steam.SetActive(false);
        steam.tag = "SteamManager";
        steam.AddComponent<steamManager>();
        steam.AddComponent<steamAch>();

        steam.SetActive(true);
        scene.SetActive(true);
        Host.Run(1f);
        Console.WriteLine("Menu shown: buttons panel at " + menu.mmButtonsPanel.anchoredPosition + ", episodes panel at " + menu.episodesPanel.anchoredPosition);

        Console.WriteLine("EpisodePanelShow");
        menu.EpisodePanelShow();
        Host.Run(3f);
        Console.WriteLine("  buttons panel went to " + menu.mmButtonsPanel.anchoredPosition);
        Console.WriteLine("  intro panel went to " + menu.f2fintroPanel.anchoredPosition);
        Console.WriteLine("  episodes panel went to " + menu.episodesPanel.anchoredPosition);
        Console.WriteLine("  episode info panel went to " + menu.episodeInfoPanel.anchoredPosition);
        Console.WriteLine("  camera went to " + menu.mainCamera.transform.position);

        Console.WriteLine("LoadHitchhike");
        menu.LoadHitchhike();
        // One frame gives LoadHitchhike's work a chance to run before the recorded scene names are
        // read.
        Host.Frame();
        Console.WriteLine("  scene asked for: '" + string.Join("', '", Host.LoadedScenes) + "'");
        Console.WriteLine("  loading text shown: " + menu.loadingText.activeSelf);
    }
}
