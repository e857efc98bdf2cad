using UnityEngine;

public class beforeLoadingNewScene : MonoBehaviour
{
    public Transform bottle1;
    public Transform bottle2;
    public Transform food;
    public bool darkScene;

    // Start is called before the first frame update
    void Start()
    {
        // The dark scene restores the bottle and food poses that the previous scene saved with ES3
        // under these keys.
        if (darkScene)
        {
            //getting the saved transform
            //assign the object's transforms to the saved transform
            bottle1.transform.position = ES3.Load<Transform>("bottle1Pos").position;
            bottle1.transform.rotation = ES3.Load<Transform>("bottle1Pos").rotation;

            bottle2.transform.position = ES3.Load<Transform>("bottle2Pos").position;
            bottle2.transform.rotation = ES3.Load<Transform>("bottle2Pos").rotation;

            food.transform.position = ES3.Load<Transform>("foodPos").position;
            food.transform.rotation = ES3.Load<Transform>("foodPos").rotation;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //save the game object before leaving the scene
    public void DoBeforeLoadingNewScene()
    {
        // The keys must match the ones loaded in Start; each save overwrites the earlier value.
        ES3.Save<Transform>("bottle1Pos", bottle1.transform);
        ES3.Save<Transform>("bottle2Pos", bottle2.transform);
        ES3.Save<Transform>("foodPos", food.transform);
    }
}
