/*
 * Runs one logBarrier from the player's first click to its settled state. A far click does
 * nothing, and a near one starts the log. The log then turns its parent around the origin while
 * the player stays in front of it, with the drag sound muted or not depending on where the player
 * stands. Once the log settles, the test checks the delayed rustling sound, the subtitle shown
 * when a car touches the log, and a second log that settles by being moved onto the end trigger.
 */
using UnityEngine;
using Xunit;
using static Scene;
using static UnityEngine.Host;

public class LogBarrierTests
{
    [Fact]
    public void AClickedLogTurnsToThePlayerTillItSettles()
    {
        New();
        var sub = Subtitles();
        var p = Make("player", "Player", new Vector3(4.5f, 0, 2));
        MainCamera(p.transform.position, p.transform);
        var parent = Make("parent").transform;
        var g = Make("log", "Log", Vector3.forward * 2, parent);
        g.AddComponent<BoxCollider>().size = Vector3.one / 2;
        var rb = g.AddComponent<Rigidbody>(); var drag = g.AddComponent<AudioSource>(); var log = g.AddComponent<logBarrier>();
        log.logParent = parent; log.mainPlayer = p; log.rustlingBushes = Sound("bushes", 20);
        Make("end", "BarrierEndTrigger", new Vector3(2, 0, 0.5f)).AddComponent<BoxCollider>().isTrigger = true;
        var g2 = Make("log2", "Log", Vector3.right * -20); g2.AddComponent<BoxCollider>(); g2.AddComponent<Rigidbody>(); g2.AddComponent<AudioSource>();
        var l2 = g2.AddComponent<logBarrier>(); l2.mainPlayer = p; l2.logParent = g2.transform;
        var car = Make("car", "Car", Vector3.up * 9); car.AddComponent<BoxCollider>();
        // This is set before Play, yet the first assertion after the far click finds it at 0, so
        // startup clears it.
        PlayerPrefs.SetInt("LogsSettled", 1);
        Play();
        Click(g.transform.position);
        Assert.True(PlayerPrefs.GetInt("LogMoved") + PlayerPrefs.GetInt("LogsSettled") == 0 && drag.mute && rb.isKinematic);
        p.transform.position = new Vector3(2.5f, 0, 1.3f);
        Click(g.transform.position); Run(1);
        Assert.Equal(Text("ep2_subs", "ItWasHeavy"), Line(sub));
        Assert.True(PlayerPrefs.GetInt("LogMoved") == 1 && !drag.mute && !rb.isKinematic && parent.eulerAngles.y > 5);
        var at = p.transform.position; float y;
        // Puts the player deg degrees past the parent's current heading at radius r from the
        // origin and runs half a second. It then checks the drag mute, where null skips that
        // check, and whether the parent turned.
        void To(float deg, float r, bool? mute, bool turns)
        {
            p.transform.position = Quaternion.Euler(0, parent.eulerAngles.y + deg, 0) * Vector3.forward * r; y = parent.eulerAngles.y; Run(0.5f);
            Assert.True(drag.mute == (mute ?? drag.mute) && (y != parent.eulerAngles.y) == turns);
        }
        To(1, 4, true, true); To(10, 4, false, true);
        To(50, 4.8f, null, false); To(50, 5.5f, true, false);
        p.transform.position = at;
        for (int i = 0; i < 500 && !log.logSettled; i++) Frame();
        Assert.True(drag.mute && rb.isKinematic && g.tag == "Untagged");
        Assert.Equal(1, PlayerPrefs.GetInt("LogSettled") - PlayerPrefs.GetInt("LogsSettled"));
        // Rustling starts between 2.9 and 3.1 seconds after settling and has stopped 7 seconds
        // after that.
        y = parent.eulerAngles.y; Run(2.9f);
        Assert.True(y == parent.eulerAngles.y && log.rustlingBushes.played.Count == 0);
        Run(0.2f);
        Assert.True(log.rustlingBushes.isPlaying);
        Run(7);
        Assert.False(log.rustlingBushes.isPlaying);
        car.transform.position = g.transform.position; Frame();
        Assert.Equal(Text("ep2_subs", "LogBarrierHit"), Line(sub));
        g2.transform.position = new Vector3(2, 0, 0.5f); Frame();
        Assert.True(PlayerPrefs.GetInt("LogsSettled") == 1 && l2.logSettled);
    }
}
