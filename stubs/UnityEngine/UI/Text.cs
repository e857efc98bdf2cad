// Stand-in for UnityEngine.UI's Text (the string is kept, not laid out).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }
}
