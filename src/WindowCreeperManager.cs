using UnityEngine;

/// <summary>
/// After the player has lain in bed long enough, the creeper shows at the window and the player
/// may get up.
/// </summary>
public class WindowCreeperManager : MonoBehaviour
{
    public GameObject windowCreeper;
    public BedAtMotel bed;

    void Start()
    {
        windowCreeper.SetActive(false);
    }

    public void InBedLongEnough()
    {
        windowCreeper.SetActive(true);
        windowCreeper.GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("CreeperSeen", 1);
        bed.OnCanGetUp();
    }
}
