/// <summary>
/// Talk through the locked motel door. The creeper's talk pauses the door sounds and, when it ends,
/// moves the final sequence on one stage (hello, knock, slams) and the next click to the next line;
/// Joe's line (dialogueID 100) touches neither.
/// </summary>
public class CreeperOnDoorDialogues : Conversation
{
    bool creeperTalking;

    public void SafeBeginConversation()
    {
        if (Begin("creeper"))
        {
            creeperTalking = true;
            gm.GetComponent<FinalHorrorManagerEP2>().ConvoStarted();
        }
    }

    public void JoeBeginConversation()
    {
        Begin("joe");
    }

    protected override void Ended()
    {
        if (creeperTalking)
        {
            creeperTalking = false;
            FinalHorrorManagerEP2 horror = gm.GetComponent<FinalHorrorManagerEP2>();
            horror._currentKnock++;
            dialogueID++;
            horror.ConvoEnded();
        }
    }
}
