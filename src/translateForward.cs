/// <summary>
/// Each frame, moves the object along its own local forward axis, scaled by frame time so speed
/// holds at any frame rate.
/// </summary>
public class translateForward : UnityEngine.MonoBehaviour {
    private void Start() {
    }
    private void Update() {
        base.transform.Translate(UnityEngine.Vector3.forward * speed * UnityEngine.Time.deltaTime);
    }
    /// <summary>
    /// Units per second: 0.5 covers half a unit per second.
    /// </summary>
    public float speed = 0.5f;
}
