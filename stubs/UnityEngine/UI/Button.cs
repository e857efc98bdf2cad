// Stand-in for UnityEngine.UI's Button (the menu names it; a button's click is the test calling the method it is wired to).
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour { }
}
