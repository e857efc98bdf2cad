/*
 * Mouse look for the bed view. On each frame while not paused, the mouse axes, scaled by
 * sensitivity and frame time, turn the camera up and down on its local x axis and the player body
 * sideways on y, starting from -30 and 90 degrees. While enabled it listens to
 * gameManager.sceneStarted, which sets ss to true.
 */
using UnityEngine;

public class sleepyMouseLook : MonoBehaviour {
    public float mouseSensitivity = 100f;
    float xRotation = -30f, yRotation = 90f;
    public Transform playerBody;
    bool testMode;
    public bool ss;
    gameManager gm;
    escPhone escP;
    // Start is called before the first frame update
    void Start() {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        testMode = gm.test;
        escP = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
    }

    private void OnEnable() {
        gameManager.sceneStarted += new gameManager.SceneStarted(SceneHasStarted);
    }

    private void OnDisable() {
        // Removing a new delegate built from the same method still unsubscribes it, because
        // delegates compare by target and method.
        gameManager.sceneStarted -= new gameManager.SceneStarted(SceneHasStarted);
    }

    void SceneHasStarted() {
        ss = true;
    }

    // Update is called once per frame
    void Update() {
        if (!escP.isPaused) PerformMouseMove();
    }

    void PerformMouseMove() {

        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        // Neither angle is clamped here, so pitch can pass straight up or down.
        xRotation -= mouseY;
        yRotation += mouseX;
        transform.localRotation = Quaternion.Euler(xRotation, 0, 0);
        playerBody.localRotation = Quaternion.Euler(0, yRotation, 0);
    }

}
