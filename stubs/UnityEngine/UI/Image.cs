// Stand-in for UnityEngine.UI's Image (a Graphic; no sprite is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
    }
}
