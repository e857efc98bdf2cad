using UnityEngine;

/// <summary>
/// Sits on the GM object. The Tommy door's first opening shows the jumpscare, unless Tommy has
/// already gone.
/// </summary>
public class TommyJumpscareManager : MonoBehaviour
{
    public GameObject tommyJumpscare;
    [HideInInspector]
    public bool tommyGone;

    void Start()
    {
        tommyJumpscare.SetActive(false);
    }

    public void PerformJumpscare()
    {
        if (!tommyGone)
        {
            tommyJumpscare.SetActive(true);
            tommyJumpscare.GetComponent<AudioSource>().Play();
        }
    }
}
