// Stand-in for Facepunch.Steamworks (sign-in and achievements): no network, unlocks are recorded in SteamClient.Unlocked.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        public static bool IsValid { get; private set; }
        public static readonly HashSet<string> Unlocked = new HashSet<string>();
        // Record: how many times callbacks were run.
        public static int Callbacks { get; private set; }

        public static void Init(uint appid, bool asyncCallbacks = true) => IsValid = true;
        public static void RunCallbacks() => Callbacks++;
        public static void Shutdown() => IsValid = false;

        public static void ResetState() { IsValid = false; Unlocked.Clear(); Callbacks = 0; }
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
            SteamClient.Unlocked.Add(Identifier);
            return true;
        }
    }
}
