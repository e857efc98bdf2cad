using UnityEngine;

//this script enables and disables a tv and light in multiple scenes.
public class TV_EP2 : MonoBehaviour
{
    float distance;
    public GameObject player;
    public GameObject tvLight;
    Ray ray;
    public GameObject videoPlayerObject;
    private UnityEngine.Video.VideoPlayer videoPlayer;
    public AudioSource clickSound;
    public AudioClip turnOn, turnOff;
    private bool turnedOn;
    public bool on => turnedOn;

    // Start is called before the first frame update
    void Start()
    {
        //get the VideoPlayer component, then disable it
        videoPlayer = videoPlayerObject.GetComponent<UnityEngine.Video.VideoPlayer>();
        // The object starts inactive, so the video stays off until the first click turns it on.
        videoPlayerObject.SetActive(false);
        if (tvLight)
        {
            tvLight.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //get the distance between the tv and the player
        distance = Vector3.Distance(transform.position, player.transform.position);
        //create a raycast on the mouse
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        //if left mouse clicked and distance is less than X, toggle the video player, click sound and light
        if (Input.GetButtonDown("Fire1") && distance < 2.5)
        {
            if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == this.gameObject)
            {
                if(turnedOn == false)
                {
                    videoPlayerObject.SetActive(true);
                    // The object must be activated before Play, since an inactive VideoPlayer does
                    // not play.
                    videoPlayer.Play();
                    clickSound.clip = turnOn;
                    clickSound.Play();
                    if (tvLight)
                    {
                        tvLight.SetActive(true);
                    }
                    turnedOn = true;
                }
                else
                {
                    // Stopping before deactivating means the next turn-on plays from the start.
                    videoPlayer.Stop();
                    videoPlayerObject.SetActive(false);
                    clickSound.clip = turnOff;
                    clickSound.Play();
                    if (tvLight)
                    {
                        tvLight.SetActive(false);
                    }
                    turnedOn = false;
                }
            }
        }
    }
}
