using UnityEngine;

public class shouldHaveClosedRefigDoor : MonoBehaviour {
    showThisSub sub;
    // Start is called before the first frame update
    void Start() {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        // Both flags are reset on scene start so values saved by a previous session cannot trigger
        // the door line before the door is opened again.
        PlayerPrefs.SetInt("RefDoorOpen", 0);
        PlayerPrefs.SetInt("RefDoorOpenAlert", 0);
    }

    // Update is called once per frame
    void Update() {
    }

    private void OnTriggerEnter(Collider other) {
        if (other.tag == "Player") {
            if (PlayerPrefs.GetInt("RefDoorOpen") == 1) {
                // Fires on every entry while the door stays open, not just once.
                sub.ShowSubAndClose(Defto.getText("I probably should have closed refrigrator's door"));
                PlayerPrefs.SetInt("RefDoorOpenAlert", 1);
            }
        }
    }
}
