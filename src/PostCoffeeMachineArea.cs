using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PostCoffeeMachineArea : MonoBehaviour
{
    public JoeDialogues joeDialogues;
    private bool once;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //when the player enters this collider near the vending machine, begin a "hush-hush" dialogue after wait
    private void OnTriggerEnter(Collider other)
    {
        // Only the first player entry counts; the dialogue starts 10 seconds later, even if the
        // player has left.
        if(other.tag == "Player" && once == false)
        {
            StartCoroutine(Wait());
            once = true;
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(10);
        // The ID must be set before BeginConversation so the right dialogue starts.
        joeDialogues.dialogueID = 10;
        joeDialogues.BeginConversation();
    }
}
