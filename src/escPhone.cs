/*
 * Pause phone toggled with Escape. Escape only works once the game manager's ss flag is set and no
 * conversation is active. Opening frees the cursor, shows the phone canvas, notifies the
 * notification script, resets the listed scrollbars shortly after and redraws the network
 * indicator from networkStatus. Closing locks and hides the cursor again. While the phone is open,
 * a Steam achievement hook runs every frame if a SteamManager-tagged object was found. gameManager
 * and notifCallerEP2 must sit on this same object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class escPhone : MonoBehaviour
{
    public bool isPaused;
    public GameObject phoneCanvas;

    public Scrollbar[] scrollB;

    steamAch steamAchievements;

    notifCallerEP2 notifCallerScript;

    gameManager gm;

    [Header("Network Bars")]
    public Image bar1;
    public Image bar2;
    public Image bar3;
    public Image bar4;
    public enum NetworkStatus
    {
        Bar1,
        Bar2,
        Bar3,
        Bar4,
        NoService,
    }

    public NetworkStatus networkStatus;

    public GameObject networkBarsObj;
    public GameObject noServiceObj;

    Color lowAlpha; //0.1f
    Color highAlpha; //1f

    void Start()
    {
        gm = GetComponent<gameManager>();
        GameObject steamManager = GameObject.FindGameObjectWithTag("SteamManager");
        if (steamManager)
        {
            steamAchievements = steamManager.GetComponent<steamAch>();
        }
        phoneCanvas.SetActive(false);

        notifCallerScript = GetComponent<notifCallerEP2>();

        lowAlpha = Color.white;
        lowAlpha.a = 0.1f;

        highAlpha = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        // ss becomes true in gameManager.StartScene, so Escape does nothing before the scene
        // starts or while isConversing is set.
        if (!gm.isConversing && gm.ss)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!isPaused)
                {
                    OpenPhone();

                }
                else if (isPaused)
                {
                    ClosePhone();
                }
            }

            if (isPaused && steamAchievements)
            {
                // Called on every frame the phone stays open, not once per opening.
                steamAchievements.ReadingNow();
            }



        }
    }

    public void OpenPhone()
    {
        
            Cursor.lockState = CursorLockMode.Confined;
            Cursor.visible = true;

            phoneCanvas.SetActive(true);
            notifCallerScript.PhoneOpened();

        StartCoroutine(ResetScrollbars());
        SetNetworkStatus();

        isPaused = true;
    }

    public void ClosePhone()
    {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            phoneCanvas.SetActive(false);

        isPaused = false;


    }


    /// <summary>
    /// Lights bars from the left: Bar3, for example, makes bars 1 to 3 opaque and bar 4 faint.
    /// NoService swaps the bar group for the no-service object and leaves the bar colors as they
    /// were.
    /// </summary>
    public void SetNetworkStatus()
    {
        if(networkStatus == NetworkStatus.Bar1)
        {
            noServiceObj.SetActive(false);
            networkBarsObj.SetActive(true);

            bar1.color = highAlpha;
            bar2.color = lowAlpha;
            bar3.color = lowAlpha;
            bar4.color = lowAlpha;
        }
        else if(networkStatus == NetworkStatus.Bar2)
        {
            noServiceObj.SetActive(false);
            networkBarsObj.SetActive(true);

            bar1.color = highAlpha;
            bar2.color = highAlpha;
            bar3.color = lowAlpha;
            bar4.color = lowAlpha;
        }
        else if (networkStatus == NetworkStatus.Bar3)
        {
            noServiceObj.SetActive(false);
            networkBarsObj.SetActive(true);

            bar1.color = highAlpha;
            bar2.color = highAlpha;
            bar3.color = highAlpha;
            bar4.color = lowAlpha;
        }
        else if (networkStatus == NetworkStatus.Bar4)
        {
            noServiceObj.SetActive(false);
            networkBarsObj.SetActive(true);

            bar1.color = highAlpha;
            bar2.color = highAlpha;
            bar3.color = highAlpha;
            bar4.color = highAlpha;
        }
        else if (networkStatus == NetworkStatus.NoService)
        {
            noServiceObj.SetActive(true);
            networkBarsObj.SetActive(false);
        }
    }

    public void ResetScroll()
    {
        StartCoroutine(ResetScrollbars());
    }
    /// <summary>
    /// Zeroes every listed scrollbar 0.1 seconds after being started; ResetScroll starts the same
    /// reset for other callers.
    /// </summary>
    IEnumerator ResetScrollbars()
    {
        yield return new WaitForSeconds(.1f);
        foreach (Scrollbar sb in scrollB)
        {
            sb.value = 0;
        }
    }
}
