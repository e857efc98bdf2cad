using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// One subtitle line in a chain: a key press and release, or autoNextTime seconds, disables this
/// one and shows nextText; with no nextText the game ends.
/// </summary>
public class outroSubChain : MonoBehaviour {
    //when the player presses a keyboard button the next text becomes visible
    private TextMeshProUGUI textComp;
    private bool textOpened, holdingDown;
    public bool startSceneAfterThis;
    public bool clearTextsBefore;
    public float autoNextTime = 60f;
    public GameObject[] storySubTexts;
    [SerializeField] private GameObject nextText;
    public bool canSkip = true;
    private bool nexted;

    public JoeSneak joeSneak;

    private void OnEnable() {
        textComp = gameObject.GetComponent<TextMeshProUGUI>(); //takes the texts components
        // Every object tagged "IntroSubText" must have a TextMeshProUGUI, or clearTextsBefore
        // throws in ShowText.
        storySubTexts = GameObject.FindGameObjectsWithTag("IntroSubText"); //takes all sub texts in scene
        textComp.enabled = false;
    }
    void Update () {
        if(textOpened){
            if(Input.anyKey){ //for making key connection for not skiping the text see below
                holdingDown = true;
            }
            //after showing the text if the player presses a key and unpress it it will step to the ntext
            if(canSkip && !Input.anyKey && holdingDown == true){
                NextText();
                holdingDown = false;
            }
        }
    }
    public void ShowText(){
        if(clearTextsBefore){ //closes all the texts before starts showing
            foreach(GameObject text in storySubTexts){
                 text.GetComponent<TextMeshProUGUI>().enabled = false;
            }
        }

        textComp.enabled = true;
        textOpened = true;

        StartCoroutine(autoNext());
    }
    IEnumerator autoNext(){
        yield return new WaitForSeconds(autoNextTime);
        // nexted stops the timer from advancing again once the player has already skipped this
        // line.
        if(nexted == false){
            NextText();
        }
    }
    //after the text appear it disables its script and start showing the next one
    void NextText(){
        if(nextText){
            nextText.GetComponent<outroSubChain>().ShowText();
        }
        else{
            print("Text ended");
            // Without a nextText, joeSneak must be assigned, because the chain ends the game here.
            joeSneak.GameEnd();
        }
        gameObject.GetComponent<outroSubChain>().enabled = false;
        nexted = true;
    }
}
