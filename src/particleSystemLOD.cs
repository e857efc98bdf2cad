using UnityEngine;

//makes particles visable if camera closer than cullDist units
public class particleSystemLOD : MonoBehaviour {
    [SerializeField]GameObject MainCam;
    float Distan;
    ParticleSystem pSystem;
    public float cullDist = 20;
    /// <summary>
    /// Remembers whether the system was last played or stopped, so Play and Stop each run once per
    /// crossing; it starts true because the system is taken as playing.
    /// </summary>
    bool on;

	void Start () {
        GetMainCam();
        pSystem = GetComponent<ParticleSystem>();
        on = true;
    }

	void Update () {
        Distan = Vector3.Distance(MainCam.transform.position, transform.position);

        if(Distan < cullDist && on == false){
            pSystem.Play();
            on = true;
        }

        // At exactly cullDist neither branch runs, so the current state holds.
        if(Distan > cullDist && on == true){
            pSystem.Stop();
            on = false;
        }
    }

    public void GetMainCam() {
        MainCam = GameObject.FindGameObjectWithTag("MainCamera");
    }
}
