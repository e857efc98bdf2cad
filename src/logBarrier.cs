/*
 * Lets the player drag a log by clicking it, swinging its parent toward them, until it enters a
 * trigger tagged BarrierEndTrigger and locks in place. PlayerPrefs keys record the first move and
 * how many logs have settled, so several instances share that progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class logBarrier : MonoBehaviour {

    float distance;
    Ray ray;
    public GameObject mainPlayer;
    bool isMovingLog;
    public Transform logParent;
    Rigidbody rb;
    showThisSub sub;
    AudioSource AS;
    public bool logSettled;
    public AudioSource rustlingBushes;
    bool once;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.isKinematic = true;
        AS = GetComponent<AudioSource>();
        AS.mute = true;
        PlayerPrefs.SetInt("LogMoved", 0);
        PlayerPrefs.SetInt("LogSettled",0);
        PlayerPrefs.SetInt("LogsSettled", 0);
        sub = (showThisSub)FindObjectOfType(typeof(showThisSub));
    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, mainPlayer.transform.position);
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Grabbing needs all of these: a Fire1 press this frame, the player within 4 units, the
        // mouse ray hitting this log's own collider, and the log not yet settled.
        if(Input.GetButtonDown("Fire1") && distance < 4f && Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject == gameObject && logSettled == false)
        {
            isMovingLog = true;
            rb.isKinematic = false;
            if(PlayerPrefs.GetInt("LogMoved") == 0)
            {
                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "ItWasHeavy"),5);
                PlayerPrefs.SetInt("LogMoved", 1);

            }
        }

        if(isMovingLog == true && distance <= 3.6f)
        {
            Vector3 dir = mainPlayer.transform.position - logParent.transform.position;
            // Zeroing the y component keeps the rotation about the vertical axis only, so the log
            // swings level instead of tilting toward the player.
            dir[1] = 0;
            Quaternion rot = Quaternion.LookRotation(dir);
           // Slerp by 0.5 * deltaTime moves a small share of the remaining angle each frame, about
           // 0.8% at 60 fps, so turning slows as it nears the target.
           logParent.transform.rotation = Quaternion.Slerp(logParent.transform.rotation, rot, 0.5f * Time.deltaTime);
            // The scraping sound plays only while the log is still at least 2 degrees from facing
            // the player.
            if (Quaternion.Angle(rot, logParent.transform.rotation) >= 2)
            {
                AS.mute = false;
            }
            else
            {
                AS.mute = true;
            }
        }
        else if(distance > 4f)
        {
            AS.mute = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "BarrierEndTrigger" && once == false)
        {
            isMovingLog = false;
            AS.mute = true;
            logSettled = true;
            transform.tag = "Untagged";
            rb.isKinematic = true;
            // The first log to settle sets LogSettled and starts the rustle; a second one sets
            // LogsSettled instead.
            if (PlayerPrefs.GetInt("LogSettled") == 1)
            {
                PlayerPrefs.SetInt("LogsSettled", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LogSettled", 1);
                StartCoroutine(RustlingBushes());
            }
            once = true;
        }
    }

    IEnumerator RustlingBushes()
    {
        yield return new WaitForSeconds(3);
        rustlingBushes.Play();
        yield return new WaitForSeconds(7);
        rustlingBushes.Stop();
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Car")
        {
            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "LogBarrierHit"), 5);
        }
    }
}
