// Stand-in for UnityEngine's Application (Quit and OpenURL are recorded on the Host, nothing is opened).
namespace UnityEngine
{
    public static class Application
    {
        public static void Quit() { Host.Quit = true; PlayerLoop.Call("OnApplicationQuit"); }
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }
}
