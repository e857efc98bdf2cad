// Stand-in for UnityEngine's immediate-mode GUI (the last label is recorded, nothing is drawn).
namespace UnityEngine
{
    public static class GUI
    {
        public static int depth { get; set; }
        // Record: the text of the last Label call.
        public static string lastLabel { get; private set; }

        public static void Label(Rect position, string text) => lastLabel = text;

        internal static void Reset() { depth = 0; lastLabel = null; }
    }
}
