/*
 * Checks the Fps label: 50 at the default step, Pause while timeScale is 0.5, and 25 with 0.04 s
 * frames.
 */
using UnityEngine;
using Xunit;

public class FpsTests
{
    [Fact]
    public void LabelReadsTheFrameRateAndPauseWhileTimeIsScaled()
    {
        Scene.New();
        Scene.Add<Fps>("fps");
        Scene.Play();
        Host.Run(0.2f);
        Assert.Equal("FPS :50", GUI.lastLabel);
        Time.timeScale = 0.5f;
        Host.Run(1.5f);
        Assert.Equal("Pause", GUI.lastLabel);
        Time.timeScale = 1f;
        Host.FrameDelta = 0.04f;
        Host.Run(2f);
        Assert.Equal("FPS :25", GUI.lastLabel);
    }
}
