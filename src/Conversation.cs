using System.Collections;
using UnityEngine;

/// <summary>
/// One line of talk: shows dialogueUI and types the line for dialogueID from ep2_dialogues (key
/// "who_dialogueID"); Fire1 once the line is fully shown ends it. The game manager's isConversing
/// keeps a second conversation from beginning while one runs.
/// </summary>
public class Conversation : MonoBehaviour
{
    public GameObject dialogueUI;
    public dialogueType dialogueText;
    public int dialogueID;

    protected gameManager gm;

    protected void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
    }

    protected bool Begin(string who)
    {
        if (gm.isConversing)
        {
            return false;
        }
        gm.isConversing = true;
        dialogueUI.SetActive(true);
        dialogueText.StartTyping(CYDARIALocalizedText.GetLocalizedText("ep2_dialogues", who + "_" + dialogueID));
        StartCoroutine(WaitForEnd());
        return true;
    }

    // A coroutine resumes after every Update of the frame, so the click that ends the talk has
    // already been seen (and ignored) by scripts that check isConversing.
    IEnumerator WaitForEnd()
    {
        while (dialogueText.isRevealing || !Input.GetButtonDown("Fire1"))
        {
            yield return null;
        }
        dialogueUI.SetActive(false);
        gm.isConversing = false;
        Ended();
    }

    protected virtual void Ended()
    {
    }
}
