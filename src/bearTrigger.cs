/*
 * Keeps a bear hidden until the player first enters this trigger. It then activates the bear,
 * starts its walk animation and sound, and moves it toward target each frame. When the bear is
 * within 0.1 units of target, both the bear and this trigger object are destroyed. After 2.5
 * seconds, a Steam achievement is unlocked if an object tagged "SteamManager" exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bearTrigger : MonoBehaviour
{
    Animator bearAnimator;
    public GameObject bear;
    bool once;
    public Transform target;
    public float walkSpeed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        bearAnimator = bear.GetComponent<Animator>();
        bear.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (once)
        {
            // The step is deltaTime * walkSpeed; with walkSpeed 1 at 60 fps that is about 0.0167
            // units per frame, and MoveTowards never overshoots target.
            bear.transform.position = Vector3.MoveTowards(bear.transform.position, target.position, Time.deltaTime * walkSpeed);
            if (Vector3.Distance(bear.transform.position, target.position) < 0.1f)
            {
                Destroy(bear);
                // Destroying this object also stops AchWait, so if the bear arrives within 2.5
                // seconds the unlock line is never reached.
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerEnter (Collider other)
    {
        if (other.tag == "Player" && !once)
        {
            bear.SetActive(true);
            bearAnimator.SetBool("walk",true);
            once = true;
            bear.GetComponent<AudioSource>().Play();
            StartCoroutine(AchWait());
        }
    }

    IEnumerator AchWait()
    {
        yield return new WaitForSeconds(2.5f);
        //Achievements
        GameObject steamManager = GameObject.FindGameObjectWithTag("SteamManager");
        if (steamManager)
        {
            steamManager.GetComponent<steamAch>().UnlockAchievement("EXPLORER");
        }
    }
}
