/*
 * Raises a window blind's first blend shape while the player stands in the trigger and lowers it
 * after they leave. It plays an up or down sound and shows or clears a localized control hint on
 * the shared controls text.
 */
using UnityEngine;
using TMPro;

public class openBlinds : MonoBehaviour {

    public SkinnedMeshRenderer blind;
    public AudioSource blindSound;
    public AudioClip upSound, downSound;
    /// <summary>
    /// Current blend weight, stepped by one per invoke and kept between 0 and 100.
    /// </summary>
    private float mSize;
    [Range(0, 1)]
    public float blindVolume = 0.5f;

    public string windowCode;
    private showThisSub sub;
    private bool aroundWindow;

    private TextMeshProUGUI controlsText;

    private float db;
  
    void Start () {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        controlsText = GameObject.FindGameObjectWithTag("ControlsText").GetComponent<TextMeshProUGUI>();
    }
	
	void Update () {
    
    }

    //scale up when the player is around window
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Player"){
            CancelInvoke("ScaleDown");
            // Cancelling the opposite invoke first stops both from running at once when the player
            // crosses the edge quickly.
            InvokeRepeating("ScaleUp", 0, 0.005f);
            blindSound.Stop();
            blindSound.PlayOneShot(upSound, blindVolume);
            controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "Crouch");
            aroundWindow = true;
        }
    }

    //scale down when the player is not around window
    private void OnTriggerExit(Collider other) {
        if(other.gameObject.tag == "Player"){
            CancelInvoke("ScaleUp");
            InvokeRepeating("ScaleDown", 0, 0.005f);
            blindSound.PlayOneShot(downSound, blindVolume);
            controlsText.text = "";
            aroundWindow = false;
        }
    }

    void ScaleUp(){
        if(mSize >= 100){
            CancelInvoke("ScaleUp");
            return;
        }
        // The post-increment passes the old value, so starting from 0 the weights set are 0 to 99,
        // and the repeat stops once mSize reaches 100.
        blind.GetComponent<SkinnedMeshRenderer>().SetBlendShapeWeight(0, mSize++);
    }
    void ScaleDown(){
        if(mSize <= 0){
            CancelInvoke("ScaleDown");
            return;
        }
        blind.GetComponent<SkinnedMeshRenderer>().SetBlendShapeWeight(0, mSize--);
    }
}
