/*
 * Mouse look for the sofa view. It locks the cursor at start, then on every frame turns the
 * camera's pitch and the player body's yaw by mouse input scaled by sensitivity and frame time.
 * Unlike the bed look, it ignores pause and clamps both angles.
 */
using UnityEngine;

public class sofaMouseLook : MonoBehaviour {
    public float mouseSensitivity = 100f;
    float xRotation = 0f, yRotation = 270f;
    public Transform playerBody;
    bool testMode;
    gameManager gm;

    // Start is called before the first frame update
    void Start() {
        Cursor.lockState = CursorLockMode.Locked;
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        testMode = gm.test;
    }

    private void OnEnable() {
        gameManager.sceneStarted += new gameManager.SceneStarted(SceneHasStarted);
    }

    private void OnDisable() {
        gameManager.sceneStarted -= new gameManager.SceneStarted(SceneHasStarted);
    }

    void SceneHasStarted() {
    }

    // Update is called once per frame
    void Update() {
        PerformMouseMove();
    }

    void PerformMouseMove() {

        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;
        xRotation -= mouseY;
        // Pitch stays within -40 to 30 degrees. Yaw stays within 215 to 325, a 110-degree arc
        // centred on the starting 270.
        xRotation = Mathf.Clamp(xRotation, -40, 30f);
        yRotation += mouseX;
        yRotation = Mathf.Clamp(yRotation, 215, 325f);
        transform.localRotation = Quaternion.Euler(xRotation, 0, 0);
        playerBody.localRotation = Quaternion.Euler(0, yRotation, 0);
    }
}
