/// <summary>
/// The trucker's talk inside the truck, started by DriverConversationTrigger.
/// </summary>
public class truckerDialoguesInside : Conversation
{
    public void StartDialogues()
    {
        Begin("trucker");
    }
}
