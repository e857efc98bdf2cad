// Clears the media stand-ins' global state (microphone, render settings, GUI record) for Host.Reset.
namespace UnityEngine
{
    static class MediaReset
    {
        internal static void All()
        {
            Microphone.Reset();
            RenderSettings.Reset();
            GUI.Reset();
        }
    }
}
