/*
 * Plays the horn on a Fire1 press and stops it on release, but only after the scene-started event
 * and only while the mouse ray hits this object's collider, so presses and releases elsewhere are
 * ignored.
 */
using UnityEngine;

public class carHorn : MonoBehaviour
{
    public AudioSource hornAS;
    Ray ray;
    /// <summary>
    /// Set by the scene-started event; until then clicks do nothing.
    /// </summary>
    bool ss;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnEnable()
    {
        gameManager.sceneStarted += SceneHasStarted;
    }

    private void OnDisable()
    {
        gameManager.sceneStarted -= SceneHasStarted;
    }

    void SceneHasStarted()
    {
        ss = true;
    }

    // Update is called once per frame
    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject == this.gameObject && ss)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                hornAS.Play();
            }

            if (Input.GetButtonUp("Fire1"))
            {
                hornAS.Stop();
            }
        }
        
        
    }
}
