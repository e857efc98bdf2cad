/*
 * Checks the typewriter text component and the dialogue event hub. Typer builds a fresh scene,
 * starts it and runs one frame. The tests then step frames and read how many characters are
 * visible, how often the blip played and whether revealing is still going on.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

public class TypingTests
{
    static dialogueType Typer()
    {
        Scene.New();
        var t = Scene.Typer();
        Scene.Play();
        Host.Frame();
        return t;
    }

    [Fact]
    public void StartTypingShowsOneMoreCharacterEachStepWithABlip()
    {
        var t = Typer();
        var tmp = t.GetComponent<TextMeshProUGUI>();
        Assert.False(tmp.enabled);
        t.StartTyping("Hello", .1f);
        Assert.True(tmp.enabled && t.isRevealing);
        Assert.Single(t.dialogueSFX.played);
        Assert.InRange(t.dialogueSFX.pitch, .5f, 1f);
        // Records each new visible-character count as frames pass. For "Hello" this gives one
        // extra character per step, 0 through 5.
        var seen = new List<int> { tmp.maxVisibleCharacters };
        for (int i = 0; i < 500 && t.isRevealing; i++)
        {
            Host.Frame();
            if (seen[seen.Count - 1] != tmp.maxVisibleCharacters) seen.Add(tmp.maxVisibleCharacters);
        }
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, seen);
        Assert.False(t.isRevealing);
        Assert.Equal("Hello", tmp.text);
    }

    [Fact]
    public void BreakTypingShowsTheRestAndAnyTextChangeBlips()
    {
        var t = Typer();
        var other = Scene.Add<TextMeshProUGUI>("other");
        t.StartTyping("Hello world", .1f);
        Host.Run(.25f);
        // Changing a different text component during typing still adds a second blip by 0.4 s.
        other.text = "changed";
        Host.Run(.15f);
        Assert.Equal(2, t.dialogueSFX.played.Count);
        Assert.True(t.isRevealing);
        // Setting breakTyping reveals all 11 characters of "Hello world", ends revealing and
        // clears the flag again.
        t.breakTyping = true;
        Host.Run(.15f);
        Assert.False(t.isRevealing || t.breakTyping);
        Assert.Equal(11, t.GetComponent<TextMeshProUGUI>().maxVisibleCharacters);
    }

    [Fact]
    public void TheLastManagerAwakeRaisesTheDialogueEventsToItsListeners()
    {
        Scene.New();
        var a = Scene.Add<dialogueManager>("first");
        var b = Scene.Add<dialogueManager>("second");
        Scene.Play();
        // The second manager to wake becomes current.
        Assert.Same(b, dialogueManager.current);
        var heard = "";
        b.onDialogue1 += () => heard += 1;
        b.onDialogue2 += () => heard += 2;
        b.onDialogue3 += () => heard += 3;
        b.Dialogue3();
        b.Dialogue1();
        b.Dialogue2();
        // Only b has listeners, so a's call adds nothing, and the string records b's calls in
        // order: 3, 1, 2.
        a.Dialogue1();
        Assert.Equal("312", heard);
    }
}
