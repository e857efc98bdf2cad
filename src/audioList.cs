using UnityEngine;

public class audioList : MonoBehaviour
{
    public AudioClip[] hesitation;
    public AudioClip randHesitation;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Picks a random clip and also stores it in randHesitation. An empty array makes the indexer
    /// throw, since Random.Range(0, 0) returns 0.
    /// </summary>
    public AudioClip getHesitation()
    {
        randHesitation = hesitation[Random.Range(0, hesitation.Length)];

        return randHesitation;
    }
}
