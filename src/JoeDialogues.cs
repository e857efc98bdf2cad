/// <summary>
/// Joe's talk; PostCoffeeMachineArea sets dialogueID before BeginConversation.
/// </summary>
public class JoeDialogues : Conversation
{
    public void BeginConversation()
    {
        Begin("joe");
    }
}
