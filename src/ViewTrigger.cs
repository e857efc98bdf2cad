using UnityEngine;

/// <summary>
/// onScreen is true while this object is inside the main camera's view.
/// </summary>
public class ViewTrigger : MonoBehaviour
{
    Vector3 screenPoint;
    public bool onScreen;

    void Update()
    {
        screenPoint = Camera.main.WorldToViewportPoint(transform.position);
        // Viewport x and y run 0..1 across the screen; z > 0 rejects points behind the camera.
        onScreen = screenPoint.z > 0 && screenPoint.x > 0 && screenPoint.x < 1 && screenPoint.y > 0 && screenPoint.y < 1;
    }
}
