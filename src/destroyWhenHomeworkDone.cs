using UnityEngine;

public class destroyWhenHomeworkDone : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so the object disappears as soon as the pref is set by any script.
        if (PlayerPrefs.GetInt("HomeworkDone") == 1)
        {
            Destroy(this.gameObject);
        }
    }
}
