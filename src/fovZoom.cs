/*
 * Holding Fire2 eases the field of view toward zoomFOV; releasing it eases back to the value read
 * in Start, with an optional first-child camera kept in sync.
 */
using UnityEngine;

public class fovZoom : MonoBehaviour
{
    bool dontZoom;

    public float initialFOV;
    public float zoomSpeed = 5;
    public bool affectChildCam;

    public float zoomFOV = 40;

    float fov;


    Camera childCam;
    Camera thisCam;

    // Start is called before the first frame update
    void Start()
    {
        if(affectChildCam)
        {
            childCam = gameObject.transform.GetChild(0).GetComponent<Camera>();
        }
        thisCam = gameObject.GetComponent<Camera>();
        initialFOV = gameObject.GetComponent<Camera>().fieldOfView;
    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetButtonDown("Fire2"))
        {
            dontZoom = true;
        }


        if (Input.GetButton("Fire2"))
        {
            // Lerp by zoomSpeed times deltaTime closes that share of the gap each frame: at 5 and
            // 60 fps about 8%, so the FOV approaches the target without overshooting.
            fov = Mathf.Lerp(gameObject.GetComponent<Camera>().fieldOfView, zoomFOV, zoomSpeed * Time.deltaTime);
            thisCam.fieldOfView = fov;
            if(childCam)
            {
                childCam.fieldOfView = fov;
            }

        }

        if (Input.GetButtonUp("Fire2"))
        {
            dontZoom = false;

        }




        if (!dontZoom)
        {

            fov = Mathf.Lerp(gameObject.GetComponent<Camera>().fieldOfView, initialFOV, zoomSpeed * Time.deltaTime);
            thisCam.fieldOfView = fov;
            if (childCam)
            {
                childCam.fieldOfView = fov;
            }


        }
    }
}
