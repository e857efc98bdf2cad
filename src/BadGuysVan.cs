/*
 * Plays a sound whenever an object tagged "Car" hits this object, and shows one localized subtitle
 * on the first such hit while the "GM" object's gameManager does not report isDead. Unless
 * avoidAsFadeIn is set, Start saves the engine volume, zeroes it and hands it to a
 * FadeAudioSource.StartFade coroutine.
 */
using UnityEngine;

public class BadGuysVan : MonoBehaviour
{
    public AudioSource AS;
    public AudioSource engineAS;
    bool once;
    showThisSub sub;
    float iEngineVolume;
    public bool avoidAsFadeIn;

    // Start is called before the first frame update
    void Start()
    {
        if (!avoidAsFadeIn)
        {
            iEngineVolume = engineAS.volume;
            engineAS.volume = 0;
            StartCoroutine(FadeAudioSource.StartFade(engineAS, 3f, iEngineVolume));
        }

        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Car")
        {
            AS.Play();
            // The sound replays on every car hit. A hit while isDead is true leaves once unset, so
            // a later hit can still show the subtitle.
            if (!once)
            {
                if (!GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>().isDead)
                {
                    sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CarHitsVan"), 5f);
                    once = true;
                }
            }
        }
    }
}
