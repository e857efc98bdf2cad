/*
 * Runs the car-breakdown sequence. CarNoStart plays a timed chain of localized subtitles and whale
 * sounds and then sets civilCarActivate, and Update waits for the player to leave the car before
 * running a one-time fade-to-black cutscene that calls the civilian car. callTrucker instead fades
 * out, activates the pickup truck and moves it along a PathCreator path each frame until it passes
 * the path's end, where the truck is destroyed. stopPickupTruck and AcceleratePickupTruck change
 * the truck's speed from outside this class. Both cutscenes swap the skybox and fog and fade the
 * "Ambience" mixer group out and back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Audio;
using TMPro;
using PathCreation;

public class carBreakdownEventManager : MonoBehaviour
{
    public Image blackPanel;
    public TextMeshProUGUI timeText;
    showThisSub sub;
    civilianCarManager civilCarManger;
    gameManager gm;
    [Header("TEST ONLY")]
    public bool speedUp;

    bool civilCarActivate, once;
    bool PickupTruckTriggered;
    public carEP2 car;
    public GameObject pickupTruck;
    bool isAccTruck;
    public AudioSource whaleSound, ambienceAS, eerieAS;
    public AudioClip whaleSound1, whaleSound2, ambienceAfterBreakdown,eerieSound;
    public PathCreator pathCreator;
    public PathCreation.EndOfPathInstruction end;
    public float speed;
    /// <summary>
    /// Copy of the inspector speed, taken in Start. PickupTruckerWait restores speed from it
    /// because stopPickupTruck can bring speed down to 0.
    /// </summary>
    float iSpeed;
    /// <summary>
    /// Distance the truck has covered along the path. Update samples the path at this distance each
    /// frame to place the truck.
    /// </summary>
    float dstTravelled;
    public AudioMixer mixer;
    public bool spawnTruckAtStart;
    [Header("RENDER SETTING AFTER BREAKDOWN")]
    public Material skyboxAfterBreakdown;
    public Color fogColorAfterBreakdown;

    void Start()
    {
        iSpeed = speed;
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        civilCarManger = GetComponent<civilianCarManager>();
        gm = GetComponent<gameManager>();

        pickupTruck.SetActive(false);
        // Outside test mode, the speedUp shortcut is forced off so the subtitle chain uses its
        // full waits.
        if(!gm.test){
            speedUp = false;
        }
        // In test mode, spawnTruckAtStart decides whether the truck starts visible. The truck
        // still does not move until PickupTruckTriggered is set.
        if(gm.test){
            if(spawnTruckAtStart){
            pickupTruck.SetActive(true);
            }
            else{
                pickupTruck.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Starts the civilian-car cutscene a single time, after CarNotStarting has finished and
        // the player has left the car. The once flag stops later frames from starting it again.
        if(civilCarActivate && !car.inCar && !once){
            StartCoroutine(CivilCarWait());
            once = true;
        }

        if(gm.test){
            if(Input.GetKeyDown(KeyCode.T)){
                callTrucker();
                car.lightsOffWhenOut = true;
            }
        }



        // The truck moves only while it is triggered, the truck and path are active, and the
        // player is not dead. For example, at speed 5 and 60 fps it advances about 0.083 units per
        // frame.
        if(PickupTruckTriggered && pickupTruck.activeInHierarchy && pathCreator.isActiveAndEnabled && !gm.isDead){
            dstTravelled += speed * Time.deltaTime;
            pickupTruck.transform.position = pathCreator.path.GetPointAtDistance(dstTravelled,end);
            pickupTruck.transform.rotation = pathCreator.path.GetRotationAtDistance(dstTravelled,end);
            // Clearing PickupTruckTriggered here makes the condition above short-circuit, so the
            // destroyed truck is not touched again.
            if(dstTravelled >= pathCreator.path.length){
                Destroy(pickupTruck);
                PickupTruckTriggered = false;
            }
        }

        if(isAccTruck){
            // Adds 0.015 per frame until speed reaches at least 5.2. Starting from 0 this takes
            // about 347 frames, so the ramp depends on frame rate.
            if(speed < 5.2f){
            speed += 0.015f;
         }
       }
       
    
    }

    public void callTrucker(){
        StartCoroutine(PickupTruckerWait());
    }

    public void CarNoStart(float t){
        StartCoroutine(CarNotStarting(t));
    }

    /// <summary>
    /// Each pause shrinks to 0.1 s when speedUp is set. Otherwise the chain runs 15+7+7+5+6.5+7+5+9
    /// = 61.5 s after the initial delay t.
    /// </summary>
    IEnumerator CarNotStarting(float t){
        yield return new WaitForSeconds(t);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CarWouldntStart"),4);
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(10f);
        yield return new WaitForSeconds(5f);
        }
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "JustLikeThatStranded"));
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(7f);
        }
        whaleSound.PlayOneShot(whaleSound1);
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "NotStartingToBelieve"));
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(7f);
        }
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "FeltUnease"));
       
       if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
       yield return new WaitForSeconds(5f);
        }
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "StraightOuttaHorrorMovie"));
        whaleSound.PlayOneShot(whaleSound2);
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
            yield return new WaitForSeconds(6.5f);
        }
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "ParanoidOfHitchhiking"));
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(7f);
        }
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "HadNoChoice"));
        
        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(5f);
        }
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "SomeoneToPass"));

        if(speedUp){
            yield return new WaitForSeconds(0.1f);
        }
        else{
        yield return new WaitForSeconds(9f);
        }
        // Hands off to Update, which starts CivilCarWait once the player is out of the car.
        civilCarActivate = true;

    

    }

    public void stopPickupTruck(){
        // Lowers speed by 0.06 per call and clamps it at 0. For example, starting from 5 it takes
        // 84 calls to stop.
        if(speed > 0){
            speed -= 0.06f;
            if(speed < 0){
                speed = 0;
            }
        }
    }

    public void AcceleratePickupTruck(){
        // Also sets PickupTruckTriggered, so the truck moves along the path again while Update
        // ramps its speed up.
        isAccTruck = true;
        PickupTruckTriggered = true;
    }

    public void DarkSkybox(){
        RenderSettings.skybox = skyboxAfterBreakdown;
        RenderSettings.fogColor = fogColorAfterBreakdown;
    }

    IEnumerator CivilCarWait(){

        // Fades the Ambience group to -80 over 3 s while the black panel fades in over 1.5 s. The
        // 1.6 s wait lets the screen turn fully black before the scene changes.
        StartCoroutine(FadeAudioSource.StartFadeMixer(mixer,"Ambience",3f,-80));
        blackPanel.CrossFadeAlpha(1,1.5f,true);
        yield return new WaitForSeconds(1.6f);
        civilCarManger.CallCivilianCar();
        ambienceAS.clip = ambienceAfterBreakdown;
        ambienceAS.Play();
        yield return new WaitForSeconds(1f);
        RenderSettings.skybox = skyboxAfterBreakdown;
        RenderSettings.fogColor = fogColorAfterBreakdown;
        timeText.gameObject.GetComponent<dialogueType>().StartTyping(CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "18MinsLater"));
        //time changed
        yield return new WaitForSeconds(5);
        yield return new WaitForSeconds(3f);
        blackPanel.CrossFadeAlpha(0,1.5f,true);
        StartCoroutine(FadeAudioSource.StartFadeMixer(mixer,"Ambience",1.5f,0));
        yield return new WaitForSeconds(5f);
        sub.ShowSubAndClose( CYDARIALocalizedText.GetLocalizedText("ep2_subs", "AsCarNeared"),4);
    }


    /// <summary>
    /// Unlike CivilCarWait, this restores speed, starts the truck on its path and switches the car
    /// to breakdown lights while the screen is black.
    /// </summary>
    IEnumerator PickupTruckerWait(){
        StartCoroutine(FadeAudioSource.StartFadeMixer(mixer,"Ambience",3f,-80));
        blackPanel.CrossFadeAlpha(1,1.5f,true);
        yield return new WaitForSeconds(1.6f);
        speed = iSpeed;
        PickupTruckTriggered = true;
        pickupTruck.SetActive(true);
        yield return new WaitForSeconds(1f);
        RenderSettings.skybox = skyboxAfterBreakdown;
        RenderSettings.fogColor = fogColorAfterBreakdown;
        car.HeadLightsOff();
        car.TurnOnBreakdownLights();
        timeText.gameObject.GetComponent<dialogueType>().StartTyping(CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "20MinsLater"));
        //time changed
        yield return new WaitForSeconds(5);
        yield return new WaitForSeconds(3f);
        // After 8 s of black with the typed time text, this fades the picture and the Ambience
        // group back in.
        blackPanel.CrossFadeAlpha(0,1.5f,true);
        StartCoroutine(FadeAudioSource.StartFadeMixer(mixer,"Ambience",1.5f,0));
    }
}
