using UnityEngine;
using Steamworks.Data;

public class steamAch : MonoBehaviour {

    Achievement ach;
    public float readingTime;
    bool once;
	// Start is called before the first frame update
	void Start () {
		
	}

    public void ReadingNow() {
        readingTime += Time.deltaTime;
    }

    // Update is called once per frame
    void Update () {
        // Reading time is only added when ReadingNow is called each frame; above 100 s the
        // achievement fires once per instance.
        if (readingTime > 100 && !once) {
            UnlockAchievement("READER");
            once = true;
        }
	}

    public void UnlockAchievement(string ID) {
        // Without a valid Steam client the unlock is skipped and not retried.
        if (Steamworks.SteamClient.IsValid) {
            ach = new Achievement(ID);
            ach.Trigger(true);
            Debug.Log("Achievemnet Unlocked: " + ID);
        }
    }
}
