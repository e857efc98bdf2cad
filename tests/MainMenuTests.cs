/*
 * Drives the main menu's public button methods and checks where the panels, the camera and the
 * scene loads end up. Menu places each panel's RectTransform at a start position and each "to"
 * marker at its target, then plays one frame. The tests call the button methods directly and wait
 * long enough for the moves to finish. They then read back the anchored positions, the camera
 * position, and the scenes and URLs that Host recorded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static mainMenuManager Menu()
    {
        Scene.New();
        var menu = Scene.Add<mainMenuManager>("menu");
        // The second and third arguments are the anchored x and y that the position assertions
        // below compare against.
        menu.f2fintroPanel = Scene.Rect("intro", 0, 200);
        menu.f2fintroPanelToPos = Scene.Rect("intro to", 0, 900);
        menu.mmButtonsPanel = Scene.Rect("buttons", -600, 0);
        menu.mmButtonsPanelToPos = Scene.Rect("buttons to", -600, -900);
        menu.episodesPanel = Scene.Rect("episodes", -1600, 0);
        menu.episodeInfoPanel = Scene.Rect("episode info", 1600, 200);
        menu.creditsPanel = Scene.Rect("credits", -1600, -400);
        menu.savedPanel = Scene.Rect("saved", -1600, 400);
        menu.optionsPanel = Scene.Rect("options", -1600, 800);
        menu.camPos1 = Scene.Make("cam 1").transform;
        menu.camPos2 = Scene.Make("cam 2", position: new Vector3(2, 1, -3)).transform;
        menu.mainCamera = Scene.MainCamera(Vector3.zero).gameObject;
        menu.blackPanel = Scene.Add<Image>("black");
        menu.blackPanelOver = Scene.Add<Image>("black over");
        menu.blackPanelSpeed = 1f;
        menu.loadingText = Scene.Make("loading");
        Scene.Add<localizationSetup>("localization");
        Scene.Play();
        Host.Frame();
        return menu;
    }

    [Fact]
    public void EpisodePanelMovesThePanelsAndCameraAndBackToMainMenuReturnsThem()
    {
        var menu = Menu();
        menu.EpisodePanelShow();
        // Four seconds lets every move finish at these settings, and precision 0 compares to whole
        // units.
        Host.Run(4f);
        Assert.Equal(-900f, menu.mmButtonsPanel.anchoredPosition.y, 0);
        Assert.Equal(-600f, menu.episodesPanel.anchoredPosition.x, 0);
        Assert.Equal(0f, menu.episodeInfoPanel.anchoredPosition.x, 0);
        Assert.True(Vector3.Distance(menu.mainCamera.transform.position, menu.camPos2.position) < 0.01f);

        menu.BackToMainMenu();
        Host.Run(4f);
        Assert.Equal(0f, menu.mmButtonsPanel.anchoredPosition.y, 0);
        Assert.Equal(-1600f, menu.episodesPanel.anchoredPosition.x, 0);
        Assert.True(Vector3.Distance(menu.mainCamera.transform.position, menu.camPos1.position) < 0.01f);
    }

    [Fact]
    public void LoadHitchhikeStartsTheEpisodeOrOffersTheSavedGame()
    {
        var menu = Menu();
        menu.EpisodePanelShow();
        menu.LoadHitchhike();
        Assert.Equal(new[] { "EP2 First Scene" }, Host.LoadedScenes);
        Assert.True(menu.loadingText.activeSelf);

        menu = Menu();
        // This is set after Play, so the menu reads the flag when LoadHitchhike is called rather
        // than at startup.
        PlayerPrefs.SetInt("MotelScenePlayed", 1);
        menu.EpisodePanelShow();
        menu.LoadHitchhike();
        Host.Run(4f);
        Assert.Empty(Host.LoadedScenes);
        Assert.Equal(-600f, menu.savedPanel.anchoredPosition.x, 0);
        Assert.Equal(-1600f, menu.episodesPanel.anchoredPosition.x, 0);

        // NewGame and SavedGame each load one scene, appended in call order.
        menu.NewGame();
        menu.SavedGame();
        Assert.Equal(new[] { "EP2 First Scene", "EP2 Motel Scene" }, Host.LoadedScenes);
    }

    [Fact]
    public void ShiftCLoadsTheCredits()
    {
        Menu();
        Scene.Tap(KeyCode.C);
        Assert.Empty(Host.LoadedScenes);
        // Press keeps Shift held, so the second C tap counts as Shift+C.
        Host.Press(KeyCode.LeftShift);
        Scene.Tap(KeyCode.C);
        Assert.Equal(new[] { "credits scene" }, Host.LoadedScenes);
    }

    [Fact]
    public void LinksOpenTheirOwnPagesAndQuitQuits()
    {
        var menu = Menu();
        menu.Discord();
        menu.Twitter();
        menu.Instagram();
        menu.LoadHomeAlone();
        menu.EP3();
        menu.EP4();
        // The six link methods each open one URL, and no two are the same; the last three are
        // checked only for containing their own number.
        Assert.Equal(6, Host.OpenedUrls.Count);
        Assert.Equal(6, new System.Collections.Generic.HashSet<string>(Host.OpenedUrls).Count);
        Assert.Equal("https://chat.example/community", Host.OpenedUrls[0]);
        Assert.Contains("1671340", Host.OpenedUrls[3]);
        Assert.Contains("2120900", Host.OpenedUrls[4]);
        Assert.Contains("2506160", Host.OpenedUrls[5]);
        Assert.False(Host.Quit);
        menu.Quit();
        Assert.True(Host.Quit);
    }
}
