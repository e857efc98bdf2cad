/*
 * Static event hub: Awake stores the latest instance in current, and each DialogueN method raises
 * its matching event only when it has subscribers.
 */
using System;
using UnityEngine;

public class dialogueManager : MonoBehaviour
{
    public static dialogueManager current;

    void Awake()
    {
        current = this;
    }

    public event Action onDialogue1;
    public void Dialogue1()
    {
        if (onDialogue1 != null)
            onDialogue1();
    }

    public event Action onDialogue2;
    public void Dialogue2()
    {
        if (onDialogue2 != null)
            onDialogue2();
    }

    public event Action onDialogue3;
    public void Dialogue3()
    {
        if (onDialogue3 != null)
            onDialogue3();
    }
}
