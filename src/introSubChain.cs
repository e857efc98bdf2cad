/*
 * Shows a chain of subtitle texts one at a time. ShowText enables this text, optionally hides
 * every text tagged IntroSubText, and starts a timer; either the timer or a key release then calls
 * ShowText on nextText's chain link. When there is no nextText, the chain ends by asking
 * gameManager to start the scene. Each link disables itself after advancing and sets nexted, so it
 * moves on only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class introSubChain : MonoBehaviour
{
	public float autoNextTime = 60;
	public bool canSkip = true;
    TextMeshProUGUI textComp;
    bool textOpened;
    bool holdingDown;

    public bool startSceneAfterThis;
    public bool clearTextsBefore;

    public GameObject[] storySubTexts;
    [SerializeField]
    GameObject nextText;
    bool nexted;

    // Start is called before the first frame update
    void Start()
    {
        textComp = gameObject.GetComponent<TextMeshProUGUI>();
        // Replaces any inspector value with every object tagged IntroSubText, which
        // clearTextsBefore then hides.
        storySubTexts = GameObject.FindGameObjectsWithTag("IntroSubText");

        textComp.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A skip needs a press and then a release: any key sets holdingDown, and the first frame
        // with no key held advances.
        if(textOpened)
        {
            if(Input.anyKey)
            {
                holdingDown = true;
            }
            if(canSkip && !Input.anyKey && holdingDown)
            {
                NextText();
                holdingDown = false;
            }

        }
    }

    public void ShowText()
    {
        if(clearTextsBefore)
        {
            foreach(GameObject g in storySubTexts)
            {
                g.GetComponent<TextMeshProUGUI>().enabled = false;
            }
        }
        textComp.enabled = true;
        textOpened = true;

        
        StartCoroutine(autoNext());
        //Start coroutine of auto next
    }

	/// <summary>
	/// Disabling the component does not stop this coroutine, so nexted keeps it from advancing a
	/// second time after a skip.
	/// </summary>
	IEnumerator autoNext()
	{
		yield return new WaitForSeconds(autoNextTime);
		if(!nexted)
		{
			NextText();
		}
	}

    void NextText()
    {
        if(nextText)
        {
            nextText.GetComponent<introSubChain>().ShowText();
        }
        else
        {
            print("Text ended");
            GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>().StartScene();

        }
        gameObject.GetComponent<introSubChain>().enabled = false;
        nexted = true;

        
    }

}
