/*
 * Clicking this object after the scene-started event either toggles a pair of lights or, when
 * thisRadio is set, mutes and unmutes a radio, and every click plays a random button sound. For
 * the radio, SceneHasStarted plays the first song and starts a NextSong chain. Each link in the
 * chain waits out the current clip, then plays the next song, wrapping to the first. The first
 * radio click also shows a two-part subtitle.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class carLightToggle : MonoBehaviour
{
    //Data
    public Light light1;
    public Light light2;

    float distance;
    Ray ray;

    public AudioClip[] carButtonSounds;
    public AudioSource carButtonAudioSource;

    //Car radio
    public AudioSource radioAS;
    public bool thisRadio;
    bool firstTimeRadio;
    private showThisSub sub;

    public carEP2 car;

    public AudioClip[] songs;
    /// <summary>
    /// Index of the song playing now in songs.
    /// </summary>
    int songIndex;

    [HideInInspector]
    public bool canPlayNextSong;

    bool ss;


    // Start is called before the first frame update
    void Start()
    {
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
    }

    private void OnEnable()
    {
        gameManager.sceneStarted += SceneHasStarted;
    }

    private void OnDisable()
    {
        gameManager.sceneStarted -= SceneHasStarted;
    }

    void SceneHasStarted()
    {
        ss = true;
        if (thisRadio == true)
        {
            canPlayNextSong = true;
            radioAS.mute = false;
            songIndex = 0;
            radioAS.clip = songs[0];
            radioAS.Play();

            StartCoroutine(NextSong());
        }
    }

    /// <summary>
    /// Muting does not stop playback, so waiting the clip's length keeps this timer in step with
    /// the audio. With three songs, index 2 equals Length - 1 and wraps to 0.
    /// </summary>
    IEnumerator NextSong()
    {
        yield return new WaitForSeconds(radioAS.clip.length);

        if (canPlayNextSong)
        {
            if (songIndex == songs.Length-1)
            {
                print("playing first song");
                songIndex = 0;
                radioAS.clip = songs[0];
                radioAS.Play();
                StartCoroutine(NextSong());
            }
            else
            {
                print("playing next song");
                songIndex += 1;
                radioAS.clip = songs[songIndex];
                radioAS.Play();
                StartCoroutine(NextSong());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject == this.gameObject && ss)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                if (!thisRadio)
                {
                    if (this.light1.enabled == true)
                    {
                        this.light1.enabled = false;
                        this.light2.enabled = false;
                    }
                    else if (this.light1.enabled == false)
                    {
                        this.light1.enabled = true;
                        this.light2.enabled = true;
                    }
                }
                else if (thisRadio) 
                {
                    if (firstTimeRadio == false)
                    {
                        StartCoroutine(FirstTimeRadio());
                        firstTimeRadio = true;
                    }
                    // Mute toggles volume only, so the playlist keeps its place while silenced.
                    if (radioAS.mute) { radioAS.mute = false; } else { radioAS.mute = true; }
                }

                // The integer Random.Range excludes its maximum, so any index in carButtonSounds
                // can be picked.
                int carButtonSoundIndex = Random.Range(0, carButtonSounds.Length);
                carButtonAudioSource.clip = carButtonSounds[carButtonSoundIndex];
                carButtonAudioSource.Play();
            }
        }
    }

    IEnumerator FirstTimeRadio()
    {
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "RadioFirstTap1"));
        yield return new WaitForSeconds(5f);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "RadioFirstTap2"),5f);
    }
}
