/*
 * Tests itemPick in the store. Items are 0.3-unit boxes with rigidbodies, tagged by role, picked
 * up by clicking through the main camera and thrown with G. First, with canCarryMultiple on, only
 * two boot items fit in the hand, and bootItemsDetector accepts all three once they sit on it.
 * Then store items are picked up and thrown repeatedly to check the stealing line, the
 * achievements and the cashier's appearances.
 */
using System.Collections.Generic;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;
using static Scene;
using static UnityEngine.Host;

public class StoreTests
{
    static GameObject Item(string tag, float x = 0, float z = 1.2f)
    {
        var g = Make(tag, tag, new Vector3(x, 0, z));
        g.AddComponent<BoxCollider>().size = Vector3.one * 0.3f; g.AddComponent<Rigidbody>();
        return g;
    }

    [Fact]
    public void BootItemsGoTwoAtATimeAndStoreMischiefBringsTheCashier()
    {
        New(); SteamClient.Init(1);
        var gm = GM(); var sub = Subtitles();
        Add<steamAch>("steam", "SteamManager"); Add<TextMeshProUGUI>("controls", "ControlsText");
        var p = Add<itemPick>("player", "Player"); p.gameObject.AddComponent<BoxCollider>();
        var cam = p.playerCam = MainCamera(default, p.transform).transform;
        (p.itemHere = Make("hand", parent: cam).transform).localPosition = Vector3.forward / 2;
        p.allCurrentItems = new List<GameObject>(); p.canCarryMultiple = true;
        var door = (p.storeDoor = Add<isPlayerHere>("store", position: Vector3.right * 50)).gameObject.AddComponent<BoxCollider>();
        door.size = Vector3.one * 9; door.isTrigger = true;
        var ui = (p.cashierScript = Add<cashier>("cashier")).dialogueUI = gm.dialogueUI;
        var said = (p.cashierScript.dialogueText = Typer()).GetComponent<TextMeshProUGUI>();
        var a = Item("BootItem", -1, 1); var b = Item("BootItem", 1, 1); var c = Item("BootItem"); var abc = new[] { a, b, c };
        var boot = Add<bootItemsDetector>("boot", position: Vector3.up * 9);
        boot.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 3;
        Play(); Frame();
        foreach (var g in abc) Click(g.transform.position);
        Assert.Equal(Text("ep2_subs", "OnlyHadTwoHands"), Line(sub));
        // The first item is parented to the hand and the second sits at local x = -0.5. The third
        // is refused with the OnlyHadTwoHands line.
        Assert.True(a.transform.parent == p.itemHere && b.transform.localPosition.x == -0.5f && c.transform.parent != p.itemHere);
        // A held item loses its rigidbody and its collider is turned off.
        Assert.False(b.GetComponent<Rigidbody>() || b.GetComponent<BoxCollider>().enabled);
        Tap(KeyCode.G);
        // Throwing drops both items from the hand, turns their colliders back on and sends them
        // forward faster than 3.9.
        Assert.All(new[] { a, b }, g => Assert.True(g.transform.parent == null && g.GetComponent<BoxCollider>().enabled && g.GetComponent<Rigidbody>().velocity.z > 3.9f));
        // The detector confirms only once all three items sit on it. RemoveHoodItemsRB then
        // parents them to it and strips their rigidbodies.
        Assert.False(boot.confirmBootItems());
        foreach (var g in abc) g.transform.position = boot.transform.position;
        Assert.True(boot.confirmBootItems());
        boot.RemoveHoodItemsRB(); Frame();
        Assert.All(abc, g => Assert.True(g.transform.parent == boot.transform && !g.GetComponent<Rigidbody>()));

        p.canCarryMultiple = false;
        var it = Item("StoreItem"); var rb = it.GetComponent<Rigidbody>();
        // The first two passes reuse it, and every later pass picks up a fresh item. Only the
        // first pickup shows the stealing line, and it unlocks SHOPLIFT.
        for (int i = 0; i <= 61; i++)
        {
            Click((i < 2 ? it : Item("StoreItem")).transform.position);
            Assert.True(p.inHand);
            Assert.Equal(i == 0 ? Text("ep2_subs", "StealingItem") : null, Line(sub));
            if (i == 0) Assert.True(it.transform.parent == p.itemHere && rb.isKinematic && SteamClient.Unlocked.Contains("SHOPLIFT"));
            // Looking up before throwing sends the item upward.
            cam.LookAt(cam.position + Vector3.up); Tap(KeyCode.G);
            Assert.Equal(i == 11 || i == 61, ui.activeSelf);
            // After the first throw the item is left to fall for 5 s and put back in reach.
            if (i == 0) { Assert.True(it.transform.parent == null && !rb.isKinematic && rb.velocity.y > 3.9f); Run(5); it.transform.position = Vector3.forward; }
            // Moving the door box to the origin puts the player inside the store from here on. The
            // cashier appears on the 10th throw inside it (i = 11), unlocking REBEL, and again on
            // the 60th (i = 61).
            if (i == 1) door.transform.position = default;
            if (i == 11) { Assert.True(said.text == Text("ep2_dialogues", "cashier_50") && SteamClient.Unlocked.Contains("REBEL")); Run(2); }
        }
        Assert.Equal(Text("ep2_dialogues", "cashier_60"), said.text);
    }
}
