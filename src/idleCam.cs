/*
 * Mouse look that pitches this camera and yaws the player body, with both angles clamped. It runs
 * only after gameManager.sceneStarted fires, in test mode, or when dontRelyOnStartScene is set,
 * and not while escPhone reports a pause. The handler is added in OnEnable and removed in
 * OnDisable, so a disabled instance does not receive the event.
 */
using UnityEngine;

public class idleCam : MonoBehaviour
{
    public Transform playerBody;
    public float mouseSensitivity = 100f;
    private bool testMode;

    [HideInInspector]
    public float rotationX;
    public float xRotation = 15f;
    /// <summary>
    /// The 370 default lies outside yMin..yMax, so the first mouse move clamps the yaw to 55.
    /// </summary>
    public float yRotation = 370f;
    public float yMin = -55f;
    public float yMax = 55f;
    bool ss;

    gameManager gm;

    escPhone escPhoneManager;

    public bool dontRelyOnStartScene;


    // Start is called before the first frame update
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        escPhoneManager = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        testMode = gm.test;

    }

    private void OnEnable()
    {
        gameManager.sceneStarted += SceneHasStarted;
    }
    private void OnDisable()
    {
        gameManager.sceneStarted -= SceneHasStarted;
    }

    void SceneHasStarted()
    {
        ss = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(ss || testMode || dontRelyOnStartScene)
        {
            if(!escPhoneManager.isPaused)
            {
                PerformMouseMove();         
            }
        }
    }

    void PerformMouseMove()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        // Mouse Y is subtracted, so moving the mouse up lowers the x angle and tilts the view up;
        // pitch is fixed to ±30, while yMin and yMax bound only the yaw.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -30f, 30f);
        yRotation += mouseX;
        yRotation = Mathf.Clamp(yRotation, yMin, yMax);
  
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
        playerBody.localRotation = Quaternion.Euler(0f, yRotation, 0f);
    }



}
