/// <summary>
/// The store's cashier; itemPick sets a mischief line (50, 60) and keeps the earlier one in
/// iDialogueID, which the cashier goes back to once the mischief line ends.
/// </summary>
public class cashier : Conversation
{
    public int iDialogueID;

    public void BeginConversation()
    {
        Begin("cashier");
    }

    protected override void Ended()
    {
        if (dialogueID == 50 || dialogueID == 60)
        {
            dialogueID = iDialogueID;
        }
    }
}
