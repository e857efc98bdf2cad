/*
 * Handles clicks on the homework book through the homework camera, with behaviour split by the
 * "FoodDone" PlayerPrefs flag. Before eating, a click while seated at the desk shows a sound and
 * one refusal subtitle on the first click and another on later clicks. After eating, a click while
 * the TV is off starts fadeWait once. fadeWait marks homework done, fades to black, types a late
 * time, swaps the book models, recolours the directional light and skybox, and then fades back.
 * Start resets "HomeworkDone" to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Steamworks;

public class bookClickDetector : MonoBehaviour
{
    private Ray ray;
    public Image blackPanel;
    public GameObject preHomeworkBook;
    public GameObject postHomeworkBook;
    public Camera homeworkCamera;
    bool hmDone;
    AudioSource source;
    private showThisSub sub;
    public AudioClip hm;
    public AudioClip hah;
    public sofaSwitch desk;
    public TextMeshProUGUI timeText;
    public Material afterHomeworkSkybox;
    public TV_EP2 tv;

    public Color dirLightColorAfterHomework;
    public Light dirLight;

    bool bookClicked;
    // Start is called before the first frame update
    void Start()
    {
        // The alpha is set to 0 before the panel is activated, so it is active but invisible and
        // CrossFadeAlpha can fade it in later.
        blackPanel.canvasRenderer.SetAlpha(0f);
        blackPanel.gameObject.SetActive(true);
        PlayerPrefs.SetInt("HomeworkDone", 0);
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        source = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        ray = homeworkCamera.ScreenPointToRay(Input.mousePosition);     
        RaycastHit hit;
        
        //sarcasticBook while eating (hard to think, annoying sound)
        if (PlayerPrefs.GetInt("FoodDone") == 0)
        {
            // Because of short-circuiting, the raycast runs only on the click frame.
            if (Input.GetButtonDown("Fire1") && Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == gameObject)
                {
                    // hmDone flips after the first seated click, so only the first click shows the
                    // hungry line; clicks while not seated do nothing.
                    if (!hmDone && desk.sitBool)
                    {
                        sub.ShowSubAndClose(Defto.getText("I did have homework that night but I was too hungry to do it right after waking up"), 5f);
                        source.PlayOneShot(hm, .2f);
                        hmDone = true;
                        return;
                    }
                    else if (hmDone && desk.sitBool)
                    {
                        sub.ShowSubAndClose(Defto.getText("I really did have to do homework but as I said I had to eat something first..."), 5f);
                        source.PlayOneShot(hah, .2f);
                    }
                }
            }
        }

        //after eating sure to start homework (if the TV is on, don't let player do their homework cuz of TV's noise, they can't focus)
        else if (PlayerPrefs.GetInt("FoodDone") == 1 && Input.GetButtonDown("Fire1") && Physics.Raycast(ray, out hit))
        {
            if(hit.collider.gameObject == gameObject)
            {
                // bookClicked makes this start only once; HomeworkDone turns to 1 inside fadeWait
                // before its first yield, in the same frame.
                if (!tv.on && !bookClicked && PlayerPrefs.GetInt("HomeworkDone") == 0)
                {
                    StartCoroutine(fadeWait());
                    bookClicked = true;
                }
                else if (!bookClicked)
                {
                    // Reached when the book hasn't been clicked yet but the first condition
                    // failed, for example because the TV is on.
                    sub.ShowSubAndClose(Defto.getText("I couldn't focus because of TV's noise downstair"));
                }
                else if(PlayerPrefs.GetInt("HomeworkDone") == 1)
                {
                    // Reached only after bookClicked is set, which already covers clicks made
                    // during the fade sequence.
                    sub.ShowSubAndClose(Defto.getText("Homework was done, I was off to bed"));
                }
            }
        }
    }

    //book click detection
    //fade to black that represents the night time came
    IEnumerator fadeWait()
    {
        // Set before any yield, so other checks such as the bed see homework as done right away.
        PlayerPrefs.SetInt("HomeworkDone", 1);

        // The fade to black takes 1.5 s inside a 4 s wait. The time text starts at 4 s and the
        // subtitle at 9 s. The models, light and skybox swap at 12 s, while the screen is still
        // black, before the 1.5 s fade back.
        blackPanel.CrossFadeAlpha(1.0f, 1.5f, true);
        yield return new WaitForSeconds(4f);
        timeText.gameObject.GetComponent<dialogueType>().StartTyping(Defto.getText("12:38 AM"));
        yield return new WaitForSeconds(5f);
        sub.ShowSubAndClose(Defto.getText("I got done with the homework for the day in about a few hours"), 5f);
        yield return new WaitForSeconds(3f);

        preHomeworkBook.SetActive(false);
        postHomeworkBook.SetActive(true);
        dirLight.color = dirLightColorAfterHomework;

        RenderSettings.skybox = afterHomeworkSkybox;

        blackPanel.CrossFadeAlpha(0.0f, 1.5f, true);
    }
}
