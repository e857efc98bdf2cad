/*
 * Checks subtitle timing. Sub builds a fresh scene, starts it and runs one frame. The tests then
 * show lines, advance the host clock and read the shown line back through Scene.Line, where null
 * means no line is shown.
 */
using UnityEngine;
using Xunit;

public class SubtitleTests
{
    static showThisSub Sub()
    {
        Scene.New();
        var s = Scene.Subtitles();
        Scene.Play();
        Host.Frame();
        return s;
    }

    [Fact]
    public void ShowSubAndCloseHidesTheLineAfterTheDefaultTime()
    {
        var s = Sub();
        Assert.Null(Scene.Line(s));
        s.ShowSubAndClose("Where am I?");
        // Running 4.9 s and then 0.2 s brackets the default close time: the line is still shown at
        // 4.9 s and gone by 5.1 s.
        Host.Run(4.9f);
        Assert.Equal("Where am I?", Scene.Line(s));
        Host.Run(0.2f);
        Assert.Null(Scene.Line(s));
    }

    [Fact]
    public void ShowSubStaysUntilClosedAndANewerLineStopsTheOlderTimer()
    {
        var s = Sub();
        s.ShowSubAndClose("a", 2f);
        Host.Run(1f);
        s.ShowSub("b");
        Host.Run(10f);
        Assert.Equal("b", Scene.Line(s));
        s.CloseSub();
        Assert.Null(Scene.Line(s));
        s.ShowSubAndClose("c", 2f);
        Host.Run(1f);
        // Line c would close at 2 s. Line d is shown at 1 s for 3 s, is still there at 3.5 s and
        // is gone by 4.1 s, so only the newest timer counts.
        s.ShowSubAndClose("d", 3f);
        Host.Run(2.5f);
        Assert.Equal("d", Scene.Line(s));
        Host.Run(0.6f);
        Assert.Null(Scene.Line(s));
    }
}
