/*
 * Handles a clickable item in a drawer that reacts only to clicks from within 2 units. A medicine
 * item (isMed) fades the screen to black, plays the pill clip and sets GotMed to 1 in PlayerPrefs.
 * It then shows the 3D panel, fades back and destroys itself. Any other item shows a localized
 * subtitle instead. Start writes GotMed as 0 every time this component starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawerItem : MonoBehaviour
{

    private float distance;
    public GameObject player;
    public GameObject med3dPanel;
    private Ray ray;
    public bool isMed;
    private showThisSub sub;
    private Image blackPanel;
    private float blackFadeTime = 1f;
    private bool once;
    public AudioClip pillsShake;

    private AudioSource AS;

    void Start()
    {
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
        PlayerPrefs.SetInt("GotMed", 0);
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        if(med3dPanel)
        {
            med3dPanel.SetActive(false);
        }
        if(pillsShake)
        {
            // The AudioSource is fetched only when pillsShake is set, and Wait uses it, so a
            // medicine item needs that clip assigned.
            AS = GetComponent<AudioSource>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        distance = Vector3.Distance(transform.position, player.transform.position);
        if (Input.GetButtonDown("Fire1") && distance < 2)
        {
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    if(isMed)
                    {
                        // once stops repeat clicks during the fade from starting the sequence
                        // again before the object is gone.
                        if(!once)
                        {
                            StartCoroutine(Wait());
                            once = true;
                        }
                    }
                    else
                    {
                        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "DidntNeedThat"));
                    }
                    
                }
            }
        }
    }

    IEnumerator Wait()
    {
        blackPanel.CrossFadeAlpha(1, blackFadeTime, true);

        // Waits the 1 s fade plus 0.5 s, so the sound and panel change happen while the screen is
        // fully black.
        yield return new WaitForSeconds(blackFadeTime + 0.5f);

        AS.PlayOneShot(pillsShake);
        PlayerPrefs.SetInt("GotMed", 1);
        med3dPanel.SetActive(true);

        yield return new WaitForSeconds(1f);

        blackPanel.CrossFadeAlpha(0, blackFadeTime, true);

        Destroy(gameObject);

    }

}
