// Stand-in for Facepunch.Steamworks (sign-in and achievements): no network, unlocks are recorded in SteamClient.Unlocked.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static readonly HashSet<string> Unlocked = new HashSet<string>();

        public static void Init(uint appid, bool asyncCallbacks = true) => IsValid = true;
        public static void RunCallbacks() { }
        public static void Shutdown() => IsValid = false;

        public static void ResetState() { IsValid = false; Unlocked.Clear(); }
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        public string Identifier { get; }
        public Achievement(string name) { Identifier = name; }

        public bool Trigger(bool apply = true)
        {
            if (!SteamClient.IsValid) return false;
            SteamClient.Unlocked.Add(Identifier);
            return true;
        }
    }
}
