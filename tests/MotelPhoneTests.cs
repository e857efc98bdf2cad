/*
 * Follows PhoneAtMotel through its scripted ring, the creeper sneaking into the closet, and the
 * pickup that sends the joe object walking to its target. Phone builds the player, the phone 1.5
 * units ahead, the clips, the footsteps source, the open closet and the joe object with an
 * Animator, then plays one frame. The test flag goes to Scene.GM, normal picks the plain motel
 * scene, and Walks reads the Animator's walk bool.
 */
using UnityEngine;
using Xunit;

public class MotelPhoneTests
{
    static PhoneAtMotel Phone(out GameObject p, bool test = true, bool normal = false)
    {
        Scene.New();
        Scene.GM(test);
        p = Scene.Make("Player", "Player", new Vector3(0, 1, 0));
        Scene.MainCamera(p.transform.position, p.transform);
        var ph = Scene.Add<PhoneAtMotel>("phone", position: new Vector3(0, 1, 1.5f));
        ph.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        ph.AS = ph.gameObject.AddComponent<AudioSource>();
        ph.AS.mute = true;
        ph.player = p;
        ph.normalMotelScene = normal;
        ph.phoneRing = Scene.Clip("ring", 10);
        ph.phoneStatic = Scene.Clip("static", 3);
        ph.pickupAndPutBack = Scene.Clip("handset", 0.5f);
        ph.creeperFootsteps = Scene.Sound("steps", 5).gameObject;
        ph.creeperFootsteps.transform.position = new Vector3(4, 0, 0);
        ph.creeperFootstepsToPos = Scene.Make("steps to", position: new Vector3(4, 0, 1));
        ph.creeperSneaky = Scene.Make("creeper");
        var c = ph.closet = Scene.Add<MotelRoomCloset>("closet", position: new Vector3(5, 0, 0));
        c.gameObject.AddComponent<Animation>();
        c.gameObject.AddComponent<AudioSource>();
        c.player = p;
        c.opened = true;
        c.closeAnim = "close";
        c.doorClose = Scene.Clip("closet shut");
        var j = Scene.Add<JoeDarkScene>("Joe", position: new Vector3(0, 0, 5));
        j.gameObject.AddComponent<Animator>();
        j.target = Scene.Make("Joe's spot", position: new Vector3(2, 0, 5)).transform;
        ph.joe = j.gameObject;
        Scene.Play();
        Host.Frame();
        return ph;
    }

    static bool Walks(PhoneAtMotel ph) => ph.joe.GetComponent<Animator>().GetBool("walk");

    [Fact]
    public void ThePhoneRingsTheCreeperSneaksAndTheFirstPickupSendsJoe()
    {
        var ph = Phone(out _);
        var steps = ph.creeperFootsteps;
        // Times add up: ring and unmute by 1.1 s, footsteps by 3.1 s, creeper shown by 5.1 s,
        // closet closed by 6.9 s, and the creeper destroyed by 7.9 s.
        Host.Run(1.1f);
        Assert.Equal(new[] { ph.phoneRing }, ph.AS.played);
        Assert.False(ph.AS.mute);
        Host.Run(2f);
        Assert.Single(steps.GetComponent<AudioSource>().played);
        Assert.False(ph.creeperSneaky.activeSelf);
        Host.Run(2f);
        Assert.True(ph.creeperSneaky.activeSelf && ph.closet.opened);
        Host.Run(1.8f);
        Assert.Equal(new[] { "close" }, ph.closet.GetComponent<Animation>().played);
        // A destroyed Unity object compares equal to null, which the creeperSneaky checks rely on.
        Assert.False(ph.closet.opened || ph.creeperSneaky == null);
        Host.Run(1f);
        Assert.True(ph.creeperSneaky == null);
        // In test mode the click plays the static clip and joe walks at once. About 2.1 s later
        // joe stands on its spot two units away, and the footsteps sit on their target.
        Scene.Click(ph.transform.position);
        Assert.Equal(ph.phoneStatic, ph.AS.played[^1]);
        Assert.True(Walks(ph));
        Host.Run(2.1f);
        Assert.False(Walks(ph));
        Assert.True(Vector3.Distance(ph.joe.transform.position, new Vector3(2, 0, 5)) < 0.1f);
        Assert.True(Vector3.Distance(steps.transform.position, ph.creeperFootstepsToPos.transform.position) < 0.1f);
    }

    [Fact]
    public void OutsideTestModeJoeWaitsForTheStaticAndFarClicksAreIgnored()
    {
        var ph = Phone(out var p, false);
        // Two units from the phone the click is ignored, while at 1.5 units it plays only the
        // static clip.
        p.transform.position = new Vector3(0, 1, -0.5f);
        Scene.Click(ph.transform.position);
        Assert.Empty(ph.AS.played);
        p.transform.position = new Vector3(0, 1, 0);
        Scene.Click(ph.transform.position);
        Assert.Equal(new[] { ph.phoneStatic }, ph.AS.played);
        // Outside test mode joe waits: it is not walking at 2.9 s and is walking by 3.1 s, in line
        // with the 3 passed for the static clip.
        Host.Run(2.9f);
        Assert.False(Walks(ph));
        Host.Run(0.2f);
        Assert.True(Walks(ph));
    }

    [Fact]
    public void TheNormalMotelPhoneStartsAnsweredAndClicksAtMostOncePerClickLength()
    {
        var ph = Phone(out _, normal: true);
        Host.Run(1.1f);
        Assert.Empty(ph.AS.played);
        // Two clicks in one frame and one more 0.5 s later give two handset clips, so a click
        // during the 0.5 handset clip is dropped. The normal scene never rings and never sends
        // joe.
        Scene.Click(ph.transform.position);
        Scene.Click(ph.transform.position);
        Host.Run(0.5f);
        Scene.Click(ph.transform.position);
        Assert.Equal(new[] { ph.pickupAndPutBack, ph.pickupAndPutBack }, ph.AS.played);
        Assert.False(Walks(ph));
    }
}
