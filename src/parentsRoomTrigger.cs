/*
 * Shows a one-time subtitle on entering the parents' room, worded by the HasBeenDown flag. It also
 * reveals the invader renderer while InvaderSeen1 is 0.
 */
using UnityEngine;

public class parentsRoomTrigger : MonoBehaviour
{
    private showThisSub sub;
    public SkinnedMeshRenderer invader;
    void Start(){
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        // In test mode the shown flag is cleared on every start, so the subtitle can appear again.
        if(GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>().test){
            PlayerPrefs.SetInt("ParentsRoomTextShown", 0);
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player"){
            //first time
            if(PlayerPrefs.GetInt("HasBeenDown") == 0 && PlayerPrefs.GetInt("ParentsRoomTextShown") == 0){
                sub.ShowSubAndClose(Defto.getText("don't ask me why but I went straight to my parents room"), 5);
                PlayerPrefs.SetInt("ParentsRoomTextShown", 1);
            }else if(PlayerPrefs.GetInt("HasBeenDown") == 1 && PlayerPrefs.GetInt("ParentsRoomTextShown") == 0){
                sub.ShowSubAndClose(Defto.getText("and then don't ask me why but I to my parents room, to do I-don't-know-what"), 5);
                PlayerPrefs.SetInt("ParentsRoomTextShown", 1);
            }

            if(PlayerPrefs.GetInt("InvaderSeen1") == 0){
                invader.enabled = true;
            }
        }
    }
}
