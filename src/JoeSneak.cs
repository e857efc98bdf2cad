using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Joe sneaking in ends the episode: his outro subtitles run, then the credits scene loads.
/// </summary>
public class JoeSneak : MonoBehaviour
{
    public outroSubChain firstText;

    // Start runs when the object is first shown, not while FinalHorrorManagerEP2 keeps it hidden.
    void Start()
    {
        firstText.ShowText();
    }

    public void GameEnd()
    {
        SceneManager.LoadScene("credits scene");
    }
}
