using UnityEngine;
using Steamworks;
using System;

public class steamManager : MonoBehaviour {
    private static steamManager instance;
    // Start is called before the first frame update
    void Awake() {
        // Keeps one instance across scene loads; duplicates destroy themselves before initializing
        // Steam.
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
            return;
        }

        // A failed init is only logged, so the game still runs without Steam.
        try {
            Steamworks.SteamClient.Init(0, true);
        }
        catch (Exception) {
            Debug.Log("Couldn't initialize Steam Client");
        }

        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationQuit() {
        Steamworks.SteamClient.Shutdown();
    }

    // Update is called once per frame
    void Update() {
        Steamworks.SteamClient.RunCallbacks();
    }
}
