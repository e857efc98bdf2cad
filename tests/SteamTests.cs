/*
 * Covers steamManager and steamAch on a top-level object tagged SteamManager. One test covers the
 * READER achievement for time spent on the paused phone. The other covers the manager's lifetime:
 * a second instance is removed, callbacks run while frames pass, the object outlives a scene load,
 * and quitting shuts the client down.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SteamTests
{
    // The Steam object sits at the scene's top level, as DontDestroyOnLoad needs.
    static GameObject Steam()
    {
        // The object is made with new GameObject rather than Scene.Make, so it has no parent.
        var go = new GameObject("SteamManager") { tag = "SteamManager" };
        go.AddComponent<steamManager>();
        go.AddComponent<steamAch>();
        return go;
    }

    [Fact]
    public void ReadingOnTheOpenPhoneForOver100SecondsUnlocksReader()
    {
        Scene.New();
        Steam();
        var esc = Scene.Phone(Scene.GM().gameObject);
        Scene.Play();
        Host.Frame();
        esc.isPaused = true;
        // With 1 s frames, Run(99) steps 99 frames. Nothing unlocks by 99 s, and READER unlocks by
        // 102 s.
        Host.FrameDelta = 1f;
        Host.Run(99f);
        Assert.Empty(SteamClient.Unlocked);
        Host.Run(3f);
        Assert.Equal(new[] { "READER" }, SteamClient.Unlocked);
    }

    [Fact]
    public void OneManagerInitsSurvivesLoadsRunsCallbacksAndQuitShutsSteamDown()
    {
        Scene.New();
        var first = Steam();
        Assert.True(SteamClient.IsValid);
        var second = Steam();
        var level = Scene.Make("level");
        Scene.Play();
        Host.Frame();
        // The second manager is destroyed when the scene plays.
        Assert.False(second);
        int n = SteamClient.Callbacks;
        Host.Run(0.1f);
        Assert.Equal(n + 5, SteamClient.Callbacks);
        // Loading a scene destroys the level object but keeps the first manager.
        SceneManager.LoadScene("EP2 First Scene");
        Host.Frame();
        Assert.True(first);
        Assert.False(level);
        // After quitting, the client is no longer valid, and a later unlock is not recorded.
        Application.Quit();
        Assert.False(SteamClient.IsValid);
        first.GetComponent<steamAch>().UnlockAchievement("SURVIVOR");
        Assert.Empty(SteamClient.Unlocked);
    }
}
