/*
 * Builds the home GM with its phone and notifCaller, then moves a player through trigger zones
 * from PhoneTests to check which chat arrays turn on. Besides the chat arrays, it checks the
 * banner's sender and count texts and the MomAlerted flags. The later triggers wait for progress
 * flags such as FoodDone, HomeworkDone and DrankWater. The last test calls the delayed door text
 * and the Paula text directly.
 */
using Lean.Gui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PhoneTests;

public class HomeNotificationTests
{
    static notifCaller n;
    static Transform player;

    // The home GM with its phone and notifCaller; each chat array holds one line named after it.
    static void Home()
    {
        Scene.New();
        var gm = Scene.GM().gameObject;
        var p = Scene.Phone(gm);
        p.scrollB = new[] { Scene.Add<Scrollbar>("scroll") };
        n = gm.AddComponent<notifCaller>();
        // Reflection gives every public GameObject[] field a one-element array, so On(array)
        // checks that single object.
        foreach (var f in typeof(notifCaller).GetFields())
            if (f.FieldType == typeof(GameObject[])) f.SetValue(n, new[] { Scene.Make(f.Name) });
        n.notif = Scene.Add<LeanPulse>("banner");
        n.senderNameText = Scene.Add<Text>("sender");
        n.notificationText = Scene.Add<Text>("notification");
        n.escInfoText = Scene.Make("esc info");
        // The player waits at z -50, outside every zone.
        player = Scene.Add<BoxCollider>("player", "Player", new Vector3(0, 0, -50)).transform;
    }

    /// <summary>
    /// Walk stands one frame at each x, then returns to -50 for a frame, so the next Walk enters
    /// the zones again.
    /// </summary>
    static void Walk(params float[] xs)
    {
        foreach (var x in xs) { player.position = new Vector3(x, 0, 0); Host.Frame(); }
        player.position = new Vector3(0, 0, -50);
        Host.Frame();
    }

    [Fact]
    public void EnteringTheFirstTriggerSendsMomsMessagesOnce()
    {
        Home();
        Zone<callMumNotification>(10);
        Scene.Play();
        Host.Frame();
        Assert.False(On(n.momTexts1));
        Walk(10);
        // Entering shows Mom with three messages; the esc hint appears within 1 s.
        Assert.Equal("Mom", n.senderNameText.text);
        Assert.Equal("3 Text Messages", n.notificationText.text);
        Assert.True(n.notif.gameObject.activeSelf && On(n.momTexts1));
        Host.Run(1f);
        Assert.True(n.escInfoText.activeSelf);
        // With the chat hidden, entering again does not show it a second time.
        n.momTexts1[0].SetActive(false);
        Walk(10);
        Assert.False(On(n.momTexts1));
    }

    [Fact]
    public void LaterTriggersWaitForTheirProgressFlags()
    {
        Home();
        Zone<callFriendNotification>(20);
        Zone<callFriendNotification2>(30);
        Zone<callMumNotification2>(40);
        var alert = Zone<callMumNotificationAleart>(50);
        alert.helloGrandpa = Scene.Make("hello grandpa");
        alert.helloGrandpa.SetActive(false);
        Zone<callMumNotificationAlert2>(60);
        Scene.Play();
        // With no flags set, no zone shows anything, helloGrandpa stays off and MomAlerted stays
        // 0.
        Walk(20, 30, 40, 50, 60);
        Assert.False(On(n.friendTexts) || On(n.friendTexts2) || On(n.momTexts2) || On(n.momTextsAleart) || On(n.momTextsAlert2));
        Assert.False(alert.helloGrandpa.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("MomAlerted"));
        // FoodDone opens both friend zones; the banner keeps the second friend's text.
        PlayerPrefs.SetInt("FoodDone", 1);
        Walk(20, 30);
        Assert.Equal("i'm sorry miles gotta see u tmrw", n.notificationText.text);
        Assert.True(On(n.friendTexts) && On(n.friendTexts2) && !On(n.momTexts2));
        PlayerPrefs.SetInt("HomeworkDone", 1);
        PlayerPrefs.SetInt("DrankWater", 1);
        // HomeworkDone and DrankWater open the zone at 40, but the one at 60 still waits until the
        // alert at 50 has fired.
        Walk(40, 60);
        Assert.True(On(n.momTexts2));
        Assert.False(On(n.momTextsAlert2));
        Walk(50, 60);
        Assert.True(On(n.momTextsAleart) && On(n.momTextsAlert2) && alert.helloGrandpa.activeSelf);
        // The alert shows four messages, sets both MomAlerted flags and activates helloGrandpa.
        Assert.Equal("4 Text Messages", n.notificationText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("MomAlerted"));
        Assert.Equal(1, PlayerPrefs.GetInt("MomAlerted2"));
    }

    [Fact]
    public void DontOpenTheDoorComesAfterItsDelayOnceAndPaulasTextAtOnce()
    {
        Home();
        Scene.Play();
        Host.Frame();
        var scroll = n.GetComponent<escPhone>().scrollB[0];
        // The scroll starts at 1, so the reset to 0 after the text arrives can be seen.
        scroll.value = 1;
        n.MumDontOpenDoor();
        Host.Run(4.4f);
        // Calling again 4.4 s after the first call adds no second delivery; the texts arrive
        // between 4.4 and 4.6 s.
        n.MumDontOpenDoor();
        Assert.False(On(n.momDoorOpenTexts));
        Host.Run(.2f);
        Assert.Equal("Don't answer the door", n.notificationText.text);
        Assert.True(On(n.momDoorOpenTexts));
        Host.Run(.1f);
        Assert.Equal(0f, scroll.value);
        n.momDoorOpenTexts[0].SetActive(false);
        // Hidden afterwards, the texts stay off through 5 more seconds.
        Host.Run(5f);
        Assert.False(On(n.momDoorOpenTexts));
        // The Paula text needs no delay.
        n.MomPualaText();
        Assert.Equal("It's paula at the door", n.notificationText.text);
        Assert.True(On(n.momPaulaTexts));
    }
}
