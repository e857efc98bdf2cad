/*
 * Drives the EP2 phone menu and its chat notifications in a scene built in code. Phone() wires an
 * escPhone and a notifCallerEP2 onto the GM object. Zone and Notif place trigger boxes along the x
 * axis, and Go moves a tagged body into one for a frame and then parks it back out. The static
 * fields p and n hold the current scene's phone and notifier and are replaced by each Phone()
 * call, so every test calls it before touching them. Delays are checked by running the host clock
 * to just short of, then just past, the expected time.
 */
using Lean.Gui;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = escPhone.NetworkStatus;

public class PhoneTests
{
    static escPhone p;
    static notifCallerEP2 n;

    // The EP2 GM with its phone and chat notifications; each chat array holds one line named after it.
    static void Phone(bool test = true)
    {
        Scene.New();
        var gm = Scene.GM(test).gameObject;
        p = Scene.Phone(gm);
        n = gm.AddComponent<notifCallerEP2>();
        p.scrollB = new[] { Scene.Add<Scrollbar>("scroll") };
        p.bar1 = Scene.Add<Image>("bar1"); p.bar2 = Scene.Add<Image>("bar2");
        p.bar3 = Scene.Add<Image>("bar3"); p.bar4 = Scene.Add<Image>("bar4");
        p.networkBarsObj = Scene.Make("bars");
        p.noServiceObj = Scene.Make("no service");
        // GetFields() without binding flags returns only public fields, so only the notifier's
        // public GameObject[] fields get a one-element array here; On() reads element 0 of these
        // arrays.
        foreach (var f in typeof(notifCallerEP2).GetFields())
            if (f.FieldType == typeof(GameObject[])) f.SetValue(n, new[] { Scene.Make(f.Name) });
        var chats = Scene.Make("chats").transform;
        // The four panels are added to one parent in the order blur, mom, dad, aydan, so their
        // sibling indexes start at 0 to 3. A panel found later at index 3 has therefore been moved
        // to the end.
        n.blurPanelLastSiblightScript = Scene.Add<setAsLastSibling>("blur", parent: chats);
        n.momPanelLastSiblingScript = Scene.Add<setAsLastSibling>("mom", parent: chats);
        n.dadPanelLastSiblingScript = Scene.Add<setAsLastSibling>("dad", parent: chats);
        n.aydanPanelLastSiblingScript = Scene.Add<setAsLastSibling>("aydan", parent: chats);
        // The mom panel is the same object that carries the mom sibling script, so showing it
        // shows that chat panel.
        n.momPanel = n.momPanelLastSiblingScript.gameObject;
        n.notif = Scene.Add<LeanPulse>("banner");
        n.senderNameText = Scene.Add<Text>("sender");
        n.notificationText = Scene.Add<Text>("notification");
        n.escInfoText = Scene.Make("esc info");
    }

    /// <summary>
    /// The name and tag are both set to the given tag. Bodies wait at z = -50, away from the zones
    /// on the x axis, so they touch no trigger until Go moves them.
    /// </summary>
    static Transform Body(string tag) { var b = Scene.Add<BoxCollider>(tag, tag, new Vector3(0, 0, -50)); return b.transform; }

    internal static T Zone<T>(float x) where T : Component
    {
        // The name joins the component type and x, so two zones of one type at different x get
        // distinct names. Each zone is a trigger box centred at (x, 0, 0).
        var c = Scene.Add<BoxCollider>(typeof(T).Name + x, position: new Vector3(x, 0, 0));
        c.isTrigger = true;
        return c.gameObject.AddComponent<T>();
    }

    static notifTrigger Notif(float x, string f) { var t = Zone<notifTrigger>(x); t.notifFunction = f; return t; }

    /// <summary>
    /// The first frame inside the zone lets its trigger see the body. Moving back to z = -50 and
    /// stepping again takes the body out, so a later Go into the same zone counts as a fresh entry.
    /// </summary>
    static void Go(Transform who, float x) { who.position = new Vector3(x, 0, 0); Host.Frame(); who.position = new Vector3(0, 0, -50); Host.Frame(); }

    internal static bool On(GameObject[] a) => a[0].activeSelf;

    [Fact]
    public void EscapeOpensThePhoneWithTheBarsOfTheLastCrossedNetworkAndClosesIt()
    {
        Phone();
        var car = Body("Car");
        // The car crosses a zone set to Bar3 before the phone opens, so the bars shown should come
        // from that zone.
        Zone<networkTrigger>(10)._networkStatus = S.Bar3;
        Scene.Play();
        Go(car, 10);
        // The scrollbar is set to 1 before opening so that its later return to 0 can be seen.
        p.scrollB[0].value = 1;
        Scene.Tap(KeyCode.Escape);
        Assert.True(p.phoneCanvas.activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.True(Cursor.visible);
        // With Bar3, three bars are at full alpha and the fourth is dimmed to 0.1.
        Assert.Equal(new[] { 1f, 1f, 1f, .1f }, new[] { p.bar1.color.a, p.bar2.color.a, p.bar3.color.a, p.bar4.color.a });
        Assert.Equal(1f, p.scrollB[0].value);
        // Just after the tap the scrollbar still reads 1, and it reads 0 after 0.1 s. Opening
        // resets it after a short delay, not at once.
        Host.Run(.1f);
        Assert.Equal(0f, p.scrollB[0].value);
        // A second Escape closes the phone and hides and locks the cursor again.
        Scene.Tap(KeyCode.Escape);
        Assert.False(p.phoneCanvas.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void EscapeWaitsForTheSceneAndConversationsAndEachStatusLightsItsBars()
    {
        // With test mode off the scene has not started, and the first Escape below is ignored for
        // that reason.
        Phone(false);
        var player = Body("Player");
        Zone<networkTrigger>(10)._networkStatus = S.Bar2;
        Zone<networkTrigger>(20)._networkStatus = S.NoService;
        Scene.Play();
        Go(player, 10);
        // The player crosses Bar2 and then NoService. The later zone decides the status shown.
        Go(player, 20);
        Scene.Tap(KeyCode.Escape);
        Assert.False(p.phoneCanvas.activeSelf);
        var gm = p.GetComponent<gameManager>();
        gm.StartScene();
        // Escape is also ignored while a conversation runs, even after StartScene.
        gm.isConversing = true;
        Scene.Tap(KeyCode.Escape);
        Assert.False(p.phoneCanvas.activeSelf);
        gm.isConversing = false;
        Scene.Tap(KeyCode.Escape);
        Assert.True(p.phoneCanvas.activeSelf);
        Assert.True(p.noServiceObj.activeSelf);
        Assert.False(p.networkBarsObj.activeSelf);
        // The status is set directly and applied with SetNetworkStatus, without crossing a
        // trigger.
        foreach (var s in new[] { S.Bar1, S.Bar2, S.Bar4 })
        {
            p.networkStatus = s;
            p.SetNetworkStatus();
            Assert.True(p.networkBarsObj.activeSelf && !p.noServiceObj.activeSelf);
            // The count of full-alpha bars must equal the status's integer value plus one, and the
            // no-service object must stay hidden.
            Assert.Equal((int)s + 1, System.Array.FindAll(new[] { p.bar1, p.bar2, p.bar3, p.bar4 }, b => b.color.a == 1f).Length);
        }
    }

    [Fact]
    public void DadsNotificationFromATriggerAndHisRepliesOnceThePhoneOpens()
    {
        Phone();
        var car = Body("Car");
        Notif(10, "DadNotification1");
        Scene.Play();
        // A frame before any crossing shows that dad's texts start hidden.
        Host.Frame();
        Assert.False(On(n.dadTexts1));
        // Crossing the zone named DadNotification1 fills the banner with "Dad" and "1 Text
        // Messages", shows dad's first texts and moves his panel to the end.
        Go(car, 10);
        Assert.Equal("Dad", n.senderNameText.text);
        Assert.Equal("1 Text Messages", n.notificationText.text);
        Assert.True(n.notif.gameObject.activeSelf && On(n.dadTexts1));
        Assert.Equal(3, n.dadPanelLastSiblingScript.transform.GetSiblingIndex());
        Scene.Tap(KeyCode.Escape);
        // After the phone opens, dad's first reply appears between 1.4 and 1.6 s. His second reply
        // is still hidden at 1.6 s and shown by 2.1 s.
        Host.Run(1.4f);
        Assert.False(On(n.dadReply1));
        Host.Run(.2f);
        Assert.True(On(n.dadReply1));
        Assert.False(On(n.dadReply2));
        Host.Run(.5f);
        Assert.True(On(n.dadReply2));
    }

    [Fact]
    public void AydanAndDadTriggersTakeOnlyTheCarAndEachNotificationRunsOnce()
    {
        Phone();
        var car = Body("Car");
        var player = Body("Player");
        Zone<callAydanNotif1>(10);
        Zone<callDadNotif1>(20);
        Scene.Play();
        // The player passes through both zones and nothing is shown, because these triggers react
        // only to the Car tag.
        Go(player, 10);
        Go(player, 20);
        Assert.False(On(n.aydanTexts1) || On(n.dadTexts1));
        Go(car, 10);
        Assert.Equal("Aydan Williams", n.senderNameText.text);
        Assert.True(On(n.aydanTexts1));
        // The Esc hint turns on between 0.9 and 1.1 s after Aydan's banner, and it is off again by
        // 5.9 s.
        Host.Run(.9f);
        Assert.False(n.escInfoText.activeSelf);
        Host.Run(.2f);
        Assert.True(n.escInfoText.activeSelf);
        Host.Run(4.8f);
        Assert.False(n.escInfoText.activeSelf);
        Go(car, 20);
        Assert.Equal("Dad", n.senderNameText.text);
        Assert.True(On(n.dadTexts1));
        // Going back into Aydan's zone leaves the sender as "Dad", so Aydan's notification does
        // not run a second time.
        Go(car, 10);
        Assert.Equal("Dad", n.senderNameText.text);
    }

    [Fact]
    public void MomsNotificationsShowHerPanelRetagTheStoreAndRevealHerReply()
    {
        Phone();
        var player = Body("Player");
        Notif(10, "MomNotification1");
        var store = Zone<calMomNotif2>(20);
        store.buyItems = new[] { Scene.Make("soda") };
        Scene.Play();
        Host.Frame();
        Assert.False(n.momPanel.activeSelf);
        Go(player, 10);
        // Mom's first notification shows her panel and her first texts, and it also turns on dad's
        // third reply.
        Assert.True(n.momPanel.activeSelf && On(n.momTexts1) && On(n.dadReply3));
        Scene.Tap(KeyCode.Escape);
        // With the phone open, mom's reply appears between 1.1 and 1.3 s.
        Host.Run(1.1f);
        Assert.False(On(n.momReply1));
        Host.Run(.2f);
        Assert.True(On(n.momReply1));
        Scene.Tap(KeyCode.Escape);
        // The reply is hidden by hand so that reopening the phone at the end can be seen to show
        // it again.
        n.momReply1[0].SetActive(false);
        // Without the NorwoodAlert key the store zone shows no texts, and the store items keep the
        // StoreItem tag.
        Go(player, 20);
        Assert.False(On(n.momTexts2));
        Assert.Equal("StoreItem", store.buyItems[0].tag);
        // With NorwoodAlert set to 1, the next pass shows the "3 Text Messages" banner and mom's
        // second texts, and it retags the items BuyItem.
        PlayerPrefs.SetInt("NorwoodAlert", 1);
        Go(player, 20);
        Assert.Equal("3 Text Messages", n.notificationText.text);
        Assert.True(On(n.momTexts2));
        Assert.Equal("BuyItem", store.buyItems[0].tag);
        Scene.Tap(KeyCode.Escape);
        Assert.True(On(n.momReply1));
    }

    [Fact]
    public void MotelBurstSendsThreeBannersThenTheSignalDropsAndIntoxicationSwapsDadsLines()
    {
        Phone();
        var car = Body("Car");
        Notif(10, "BurstNotificationAtMotel");
        Notif(20, "DadNotifWhenIntoxicated");
        Scene.Play();
        // The status is set after Play, so the drop to Bar1 below comes from the motel trigger
        // alone.
        p.networkStatus = S.Bar3;
        Go(car, 10);
        // The drop to Bar1 happens in the same frame as the crossing.
        Assert.Equal(S.Bar1, p.networkStatus);
        // No banner has a sender name for about the first second. By 1.1 s the banner holds dad's
        // localized line and only dad's burst text is on.
        Host.Run(.9f);
        Assert.Equal("", n.senderNameText.text);
        Host.Run(.2f);
        Assert.Equal(Scene.Text("ep2_chats_dad", "Wdym Reroute"), n.notificationText.text);
        Assert.True(On(n.dadBurstText) && !On(n.momBurstText));
        // Mom's banner follows by 1.6 s and Aydan's by 3.0 s. Each shows its own burst text, and a
        // burst text is still hidden at the step before its banner.
        Host.Run(.5f);
        Assert.Equal("Mom", n.senderNameText.text);
        Assert.True(On(n.momBurstText) && !On(n.aydanBurstText));
        Host.Run(1.4f);
        Assert.Equal("Aydan Williams", n.senderNameText.text);
        Assert.Equal(Scene.Text("ep2_chats_aydan", "where you at"), n.notificationText.text);
        Assert.True(On(n.aydanBurstText));
        Scene.Tap(KeyCode.Escape);
        // After the phone opens, the bars still show at 1.9 s. By 2.1 s they give way to no
        // service, and the texts that intoxication later removes are on.
        Host.Run(1.9f);
        Assert.True(p.networkBarsObj.activeSelf);
        Host.Run(.2f);
        Assert.True(p.noServiceObj.activeSelf);
        Assert.False(p.networkBarsObj.activeSelf);
        Assert.True(On(n.intoxicatedRemoveTexts));
        // The intoxicated trigger hides those texts, shows dad's intoxicated texts and moves the
        // blur panel to the end.
        Go(car, 20);
        Assert.False(On(n.intoxicatedRemoveTexts));
        Assert.True(On(n.dadIntoxicatedNotifTexts));
        Assert.Equal(3, n.blurPanelLastSiblightScript.transform.GetSiblingIndex());
    }
}
