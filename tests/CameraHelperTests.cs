/*
 * Drives one scene through the camera helpers. The dot image must light only for a
 * Clickable-tagged box the camera looks at. Holding Fire2 for a second must narrow the field of
 * view below 40.5, and releasing it must bring it back above 59.5 with the child camera matching.
 * The rain particles must stop when the camera sits 25 units away and play again when it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraHelperTests
{
    [Fact]
    public void DotZoomAndParticlesFollowTheCamera()
    {
        Scene.New();
        var cam = Scene.MainCamera(Vector3.zero);
        cam.gameObject.AddComponent<fovZoom>().affectChildCam = true;
        var child = Scene.Add<Camera>("child", parent: cam.transform);
        var dot = Scene.Add<Image>("dot");
        dot.gameObject.AddComponent<interactableObjectUI>().interactableTags = new[] { "Door", "Clickable" };
        var rain = Scene.Add<ParticleSystem>("rain", position: new Vector3(0, 0, 10));
        rain.gameObject.AddComponent<particleSystemLOD>();
        rain.Play();
        Scene.Play();
        // Boxes from earlier passes stay in the scene. Only the Clickable target is expected to
        // enable the dot, even though Door is also in interactableTags.
        foreach (var (tag, x, on) in new[] { ("Clickable", 2, true), (null, -2, false), ("Door", 4, false) })
        {
            cam.transform.LookAt(Scene.Add<BoxCollider>("thing", tag, new Vector3(x, 0, 2)).transform.position);
            Host.Frame();
            Assert.Equal(on, dot.enabled);
        }
        Host.Press("Fire2");
        Host.Run(1f);
        Assert.True(cam.fieldOfView < 40.5f);
        Host.Release("Fire2");
        Host.Run(1f);
        cam.transform.position = new Vector3(0, 0, -15);
        Host.Frame();
        Assert.True(cam.fieldOfView > 59.5f && child.fieldOfView == cam.fieldOfView && !rain.isPlaying);
        cam.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(rain.isPlaying);
    }
}
