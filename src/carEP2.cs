/*
 * Drives a player car by moving its rigidbody directly each physics step instead of using wheel
 * forces. FixedUpdate reads input, turns the body, ramps a signed force value and moves the car
 * forward by that amount. Update handles per-frame work: it latches the W press for GetInput,
 * switches the get-out prompt and the engine/idle audio when the force nears zero, starts GetOut
 * on Space, and checks clicks on the car for boarding. GetIn and GetOut hide the swap between the
 * on-foot and in-car player objects behind a black panel fade, and flip the car's tag between
 * "Car" and "Clickable". The gameManager.sceneStarted event seats the player for the first drive,
 * and while engineStartPlay is set, GetInput's engine start logic counts failed start tries that
 * GetOut later reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System;

public class carEP2 : MonoBehaviour
{
    //Data
    private float horizontalInput;
    private float verticalInput;
    /// <summary>
    /// Signed drive value: positive moves forward and negative reverses. HandleMotor treats it as
    /// units per second, and HandleSteer scales turning by it, so a car at zero force cannot turn.
    /// </summary>
    [SerializeField] private float currentMotorForce;
    /// <summary>
    /// Ceiling for forward force; AccelerateMotor chases motorForce times the vertical axis.
    /// </summary>
    public float motorForce;
    /// <summary>
    /// Rate of force change per second; reversing uses twice this rate.
    /// </summary>
    public float accelerateValue;
    /// <summary>
    /// Magnitude of the reverse limit; force keeps dropping until it falls below minus this value.
    /// </summary>
    public float reverseMotorForce = 2f;
    /// <summary>
    /// Written by CalcSpeed and read by the speed pointer and the stuck check in Update.
    /// </summary>
    public float speed;
    public Transform steeringHandle;
    private bool inBreaking;
    /// <summary>
    /// True while the force sits in the stopped band; it also marks that the prompt and audio
    /// switch already ran, so Update acts only on transitions.
    /// </summary>
    private bool canGetOut = false;
    /// <summary>
    /// Set three seconds after the scene starts; gates acceleration and the stuck check.
    /// </summary>
    private bool initiateCarControls;
    private Image blackPanel;
    public GameObject mainPlayer;
    public GameObject carPlayer;    
    private float blackFadeTime = 1f;
    TextMeshProUGUI controlsText;
    Rigidbody carRB;
    gameManager gm;
    public Transform getOutHere;
    public Transform speedPointer;
    float distance;
    Ray ray;
    [HideInInspector] public bool inCar;
    private bool canDrive = false;
    /// <summary>
    /// Set on every exit; while it is true, GetInput runs the engine start logic.
    /// </summary>
    private bool engineStartPlay;
    // A W press seen in Update, kept for the next physics step's GetInput.
    private bool startPressed;
    private bool breakdownLightsCalled = false;

    //Car stuch
    public Transform bonnet;
    public Transform carBreakdownRestT;

    //Car Smoke
    public ParticleSystem batterySmoke;

    //Head lights
    private float headLightsMaxIntensity;
    [Header("HEAD LIGHTS")]
    public float headLightsGetOutIntensity = 1f;
    private showThisSub sub;
    /// <summary>
    /// Failed start count: the first fail starts the smoke, the second notifies the breakdown
    /// manager, and two or more move the car on the next exit.
    /// </summary>
    int startTriesAtBreakdown = 0;
    public Material carBody;
    public GameObject breakdownLights;

    //Player purse
    public GameObject playerPurse;


    //Low Fuel
    public bool lowFuel;

    //Breakdowns
    public carBreakdownEventManager breakdownManager;
    public bootItemsDetector bootChecker;

    //FX
    public bool lightsOffWhenOut;

    //Hit Cooldown
    private bool hitCooldown = false;
    public float handelingFactor = 3f;

    //Car Points
    [Header("CAR POINTS (TEST ONLY)")]
    public bool startPoint;
    public bool lowFuelPoint;
    public bool gasStationPoint;
    public bool handCarPoint;
    public bool bridgeCarPoint;
    public bool breakdownCarPoint;

    public Transform StartPointT;
    public Transform lowFuelPointT;
    public Transform gasStationPointT;
    public Transform handCarPointT;
    public Transform bridgeCarPointT;
    public Transform breakdownCarPointT;

    //Audiosources
    [Header("AUDIO CLIPS")]
    public AudioSource acclerateAudiosource;
    public AudioSource idleAudiosource;
    public AudioSource handbreakAudiosource;
    public AudioSource carHitAS;
    public AudioSource engineStartAS;
    public AudioSource eerieAS;

    //Audio Clips
    public AudioClip carAcclerateSound;
    public AudioClip carIdleSound;
    public AudioClip carDoorSound;
    public AudioClip handbreakSound;
    public AudioClip engineStartSound;
    public AudioClip engineFailStart;
    public AudioClip eerieSound;

    /// <summary>
    /// Set on exit when the headlights were on, so the next GetIn restores full intensity.
    /// </summary>
    private bool turnOnLightWhenEnter;
    public Light light1;
    public Light light2;
    private escPhone escPhoneManager;
    private itemPick itemPickScript;
    public TMP_Text toDriveControlsText;
    /// <summary>
    /// Gates reading the axes in GetInput; cleared on exit and set again one second after a
    /// successful engine start.
    /// </summary>
    private bool startDelayDone;

    void Start()
    {
        carRB = GetComponent<Rigidbody>();
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        blackPanel = GameObject.FindGameObjectWithTag("BlackPanel").GetComponent<Image>();
        controlsText = GameObject.FindGameObjectWithTag("ControlsText").GetComponent<TextMeshProUGUI>();

        StartCoroutine(CalcSpeed());
        startDelayDone = true;

        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;

        // The inspector intensity becomes the full-brightness value that later code restores after
        // dimming to headLightsGetOutIntensity.
        headLightsMaxIntensity = light1.intensity;
        this.batterySmoke.Stop();
        HeadLightsOn();
        escPhoneManager = GameObject.FindGameObjectWithTag("GM").GetComponent<escPhone>();
        itemPickScript = mainPlayer.GetComponent<itemPick>();

        toDriveControlsText.enabled = false;
    }

    private void OnEnable()
    {
        // The event is reached through the type, so the subscribe here and the unsubscribe in
        // OnDisable keep a disabled car from handling it.
        gameManager.sceneStarted += SceneStarted;
    }

    private void OnDisable()
    {
        gameManager.sceneStarted -= SceneStarted;
    }

    /// <summary>
    /// Seats the player directly in the car for the opening drive.
    /// </summary>
    void SceneStarted()
    {
        inCar = true;
        canDrive = true;
        this.gameObject.tag = "Car";
        canGetOut = true;

        toDriveControlsText.enabled = true;
        StartCoroutine(ClearControlsText());

        // Each point flag that is set moves the car, so with several flags set the last in this
        // order wins, and breakdownCarPoint overrides the rest.
        if (GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>().test)
        {
            if (startPoint)
            {
                this.transform.position = StartPointT.position;
            }

            if (lowFuelPoint)
            {
                this.transform.position = lowFuelPointT.position;
            }

            if (gasStationPoint)
            {
                this.transform.position = gasStationPointT.position;
                this.transform.rotation = gasStationPointT.rotation;
                motorForce = 9f;
            }

            if (handCarPoint)
            {
                this.transform.position = handCarPointT.position;
                this.transform.rotation = handCarPointT.rotation;
                motorForce = 9f;
            }

            if (bridgeCarPoint)
            {
                this.transform.position = bridgeCarPointT.position;
                this.transform.rotation = bridgeCarPointT.rotation;
                motorForce = 9f;
            }

            if (breakdownCarPoint)
            {
                this.transform.position = breakdownCarPointT.position;
                this.transform.rotation = breakdownCarPointT.rotation;
                motorForce = 6.7f;
            }

            acclerateAudiosource.volume = 0f;
        }
        else
        {
            // Outside test mode the car starts already moving at force 6; in test mode the force
            // is left as it was.
            currentMotorForce = 6f;
        }

        StartCoroutine(initiateCarControlsWait());
    }

    IEnumerator initiateCarControlsWait()
    {
        yield return new WaitForSeconds(3);
        initiateCarControls = true;
    }

    /// <summary>
    /// While paused, input and steering are skipped, but acceleration and movement still run, and
    /// AccelerateMotor then takes its no-input branch, so the car coasts as the force decays.
    /// </summary>
    private void FixedUpdate()
    {
        if (canDrive)
        {
            if (!escPhoneManager.isPaused)
            {
                GetInput();
                HandleSteer();
            }

            if (initiateCarControls)
            {
                AccelerateMotor();
            }

            HandleMotor();
        }
    }

    private void Update()
    {
        // Stuck check: strong force but little movement counts as a hit. speed is ten times units
        // per second, so below 10 means under 1 unit/s. At force 6 the car should move 6 units/s
        // (speed 60), so being blocked drops speed and cuts the force to zero.
        if (currentMotorForce > 3f && speed < 10 && initiateCarControls)
        {
            currentMotorForce = 0f;
            carHitAS.Play();
            hitCooldown = true;
            StartCoroutine(HitCoolDown());
        }

        if (!escPhoneManager.isPaused)
        {
            // GetKeyDown is true for one frame only, and FixedUpdate may not run that frame, so
            // the press is held until GetInput consumes it.
            if (canDrive && Input.GetKeyDown(KeyCode.W)) startPressed = true;

            // Force between -0.3 and 1 counts as stopped, which shows the get-out prompt and swaps
            // to idle audio once.
            if (currentMotorForce > -0.3f && currentMotorForce < 1f)
            {
                if (!canGetOut)
                {
                    controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "carGetOut");
                    StartCoroutine(FadeAudioSource.StartFade(acclerateAudiosource, 1f, 0f));
                    StartCoroutine(FadeAudioSource.StartFade(idleAudiosource, 1f, 1f));
                    canGetOut = true;
                }
            }
            else
            {
                if(canGetOut)
                {
                    controlsText.text = "";
                    // Accelerate audio fades in only when leaving the band forward; leaving it in
                    // reverse just clears the prompt.
                    if (currentMotorForce > 0.3)
                    {
                        StartCoroutine(FadeAudioSource.StartFade(acclerateAudiosource, 3f, 1f));
                        StartCoroutine(FadeAudioSource.StartFade(idleAudiosource, 1f, 0f));
                    }
                    canGetOut = false;
                }
                
            }

            if (canGetOut && inCar && Input.GetKeyDown(KeyCode.Space))
            {
                StartCoroutine(GetOut());
            }

            distance = Vector3.Distance(this.transform.position, mainPlayer.transform.position);

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Boarding needs a Fire1 press, the on-foot player within 4 units, and the mouse ray
            // hitting this car's own collider.
            if (Input.GetButtonDown("Fire1") && distance < 4f && Physics.Raycast(ray, out RaycastHit hit) && hit.collider.gameObject == this.gameObject)
            {
                if (!inCar)
                {
                    // Holding a boot, buy or pet food item blocks boarding with a subtitle, and
                    // other held item types do nothing; empty hands go on to the boot check.
                    if (itemPickScript.inHand) 
                    {
                        if (itemPickScript._currentItemType == itemPick.currentItemType.BootItem || itemPickScript._currentItemType == itemPick.currentItemType.BuyItem)
                        {
                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CouldPutThatInBoot"));
                            return;
                        }

                        if(itemPickScript._currentItemType == itemPick.currentItemType.petFood) 
                        {
                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "ExploitedGlitch"), 8f);
                            return;
                        }
                    }
                    else
                    {
                        if (bootChecker.confirmBootItems() == true)
                        {
                            CarClicked();
                        }
                        else
                        {
                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "BootItemCheckFail"));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Boards at once when "LogsSettled" is 1; otherwise the other PlayerPrefs flags may show a
    /// subtitle instead of boarding.
    /// </summary>
    void CarClicked()
    {
        if (PlayerPrefs.GetInt("LogsSettled") == 1)
        {
            StartCoroutine(GetIn());
        }
        else
        {
            if(PlayerPrefs.GetInt("LogMoved") == 1)
            {
                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "HadToClearLogs"), 5f);
            }
            else if(PlayerPrefs.GetInt("NorwoodAlert") == 1 && lowFuel == false && PlayerPrefs.GetInt("ItemBought") == 0)
            {
                sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "HadToBuyFoodForMilo"), 6f);
            }
            else
            {
                StartCoroutine(GetIn());
            }
        }
    }

    /// <summary>
    /// inCar is set before the wait, but driving only resumes after the wait. With blackFadeTime 1
    /// that is 1.5 s, so the swap happens behind a fully black panel.
    /// </summary>
    IEnumerator GetIn()
    {
        blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
        inCar = true;
        yield return new WaitForSeconds(blackFadeTime + 0.5f);

        canDrive = true;

        if (turnOnLightWhenEnter)
        {
            if (turnOnLightWhenEnter)
            {
                light1.intensity = headLightsMaxIntensity;
                light2.intensity = headLightsMaxIntensity;
                HeadLightsOn();
            }
            else
            {
                light1.intensity = headLightsMaxIntensity;
                light2.intensity = headLightsMaxIntensity;
            }
            turnOnLightWhenEnter = false;
        }

        bootChecker.RemoveHoodItemsRB();

        handbreakAudiosource.clip = carDoorSound;
        if (handbreakAudiosource)
        {
            handbreakAudiosource.Play();
        }

        mainPlayer.SetActive(false);
        carPlayer.SetActive(true);
        this.gameObject.tag = "Car";
        canGetOut = true;

        playerPurse.SetActive(true);

        controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "carGetOut");
        gm.gameObject.GetComponent<soundManager>().InitialVol();
        blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);
        // Clears stale axis values, since GetInput only refreshes them when startDelayDone is
        // true.
        verticalInput = 0f;
        horizontalInput = 0f;
    }

    /// <summary>
    /// canDrive false stops FixedUpdate movement at once, and startDelayDone false keeps the axes
    /// unread until an engine start completes.
    /// </summary>
    IEnumerator GetOut()
    {
        //Variable and game object setup
        inCar = false;
        startDelayDone = false;
        canDrive = false;
        blackPanel.CrossFadeAlpha(1f, blackFadeTime, true);
        handbreakAudiosource.clip = handbreakSound;
        if (handbreakAudiosource)
        {
            handbreakAudiosource.Play();
        }

        yield return new WaitForSeconds(blackFadeTime + 0.5f);

        //Move car back if:
        playerPurse.SetActive(false);

        if(startTriesAtBreakdown >= 2)
        {
            //...the player fails to start the car twice
            bonnet.transform.localEulerAngles = new Vector3(-45f, 0f, 0f);
            this.transform.position = carBreakdownRestT.position;
            this.transform.rotation = carBreakdownRestT.rotation;
        }

        //Ensure car lights are off
        if (this.light1.enabled)
        {
            // The lights stay on but dimmed unless lightsOffWhenOut is set; turnOnLightWhenEnter
            // is only set when they were enabled.
            if(lightsOffWhenOut == true)
            {
                HeadLightsOff();
            }
            else
            {
                light1.intensity = headLightsGetOutIntensity;
                light2.intensity = headLightsGetOutIntensity;
            }
            
            turnOnLightWhenEnter = true;
        }

        if (breakdownLightsCalled)
        {
            HeadLightsOff();
            // This runs after HeadLightsOff, so it overrides the black emission that HeadLightsOff
            // just set.
            carBody.SetColor("_EmissionColor", Color.white);
        }

        //Move player to get out position
        mainPlayer.transform.position = getOutHere.position;
        mainPlayer.transform.eulerAngles = new Vector3(0, getOutHere.eulerAngles.y, 0f);
        carPlayer.SetActive(false);
        mainPlayer.SetActive(true);

        // Arms the engine start logic in GetInput for the next return to the car.
        engineStartPlay = true;

        this.gameObject.tag = "Clickable";

        controlsText.text = "";
        gm.gameObject.GetComponent<soundManager>().MaxVol();
        blackPanel.CrossFadeAlpha(0f, blackFadeTime, true);

        if (PlayerPrefs.GetInt("LogsNoticed") == 1 && PlayerPrefs.GetInt("LogMoved") == 0)
        {
            StartCoroutine(BarrierNoticeSubs());
        }
    }

    public void HeadLightsOff()
    {
        this.light1.enabled = false;
        this.light2.enabled = false;
        carBody.SetColor("_EmissionColor", Color.black);
    }

    public void HeadLightsOn()
    {
        this.light1.enabled = true;
        this.light2.enabled = true;
        carBody.SetColor("_EmissionColor", Color.white);
    }

    IEnumerator BarrierNoticeSubs()
    {
        sub.ShowSub(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "BarrierNotice3"));
        yield return new WaitForSeconds(4);
        sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "BarrierNotice4"), 4f);
    }

    void HandleSteer()
    {
        // Steer angle scales with signed force, so reversing flips the turn direction. With input
        // 1, force 6 and factor 3 the car turns 18 degrees per second, which is 0.36 degrees per
        // 0.02 s step.
        float steerAngle = horizontalInput * currentMotorForce * handelingFactor;
        float handBank = horizontalInput * Mathf.Abs(currentMotorForce) * 3f;
        Quaternion newRot = Quaternion.Euler(transform.up * steerAngle * Time.fixedDeltaTime);
        carRB.MoveRotation(carRB.rotation * newRot);

        // The wheel banks by input times the absolute force times 9 degrees, eased toward its
        // target.
        Quaternion localWheelRot = Quaternion.Euler(steeringHandle.localEulerAngles.x, steeringHandle.localEulerAngles.y, handBank * -3f);
        steeringHandle.localRotation = Quaternion.Lerp(steeringHandle.localRotation, localWheelRot, 6 * Time.fixedDeltaTime);
    }

    void AccelerateMotor()
    {
        // Forward force steps toward motorForce times input and hovers within one step of it. With
        // motorForce 10 and input 0.5 the target is 5.
        if (verticalInput > 0 && !escPhoneManager.isPaused)
        {
            if (currentMotorForce < motorForce * verticalInput)
            {
                currentMotorForce += accelerateValue * Time.fixedDeltaTime;
            }
            else
            {
                currentMotorForce -= accelerateValue * Time.fixedDeltaTime;
            }
        }
        else if (verticalInput < 0 && !escPhoneManager.isPaused)
        {
            // Reverse drops the force at double rate until it passes -reverseMotorForce, so with
            // the default of 2 it may end up to one step below -2.
            if (currentMotorForce > reverseMotorForce * -1f)
            {
                currentMotorForce -= accelerateValue * 2 * Time.fixedDeltaTime;
            }
        }
        else
        {
            // With no input, or while paused, the force eases toward zero and hovers within one
            // step of it.
            if (currentMotorForce > 0)
            {
                currentMotorForce -= accelerateValue * Time.fixedDeltaTime;
            }
            else if (currentMotorForce < 0)
            {
                currentMotorForce += accelerateValue * Time.fixedDeltaTime;
            }
        }
    }

    void HandleMotor()
    {
        // The step distance is force times the physics step: force 6 at 0.02 s moves 0.12 units.
        var vel = transform.forward * currentMotorForce * Time.fixedDeltaTime;

        HandleSpeedPointer();

        carRB.MovePosition(transform.position + vel);
    }

    private void HandleSpeedPointer()
    {
        // The needle's z angle is -96.5 minus speed degrees, and it eases toward that at 2 times
        // the step time.
        Quaternion localPointerRot = Quaternion.Euler(speedPointer.localEulerAngles.x, speedPointer.localEulerAngles.y, -96.5f - speed);
        speedPointer.localRotation = Quaternion.Lerp(speedPointer.localRotation, localPointerRot, 2 * Time.fixedDeltaTime);
    }

    /// <summary>
    /// Runs for the component's whole life. Position is sampled before and after each physics step:
    /// 0.12 units in 0.02 s gives 6 units/s, and speed becomes 60.
    /// </summary>
    IEnumerator CalcSpeed()
    {
        bool isPlaying = true;
        while (isPlaying)
        {
            var prevPos = transform.position;
            yield return new WaitForFixedUpdate();
            var distance = Vector3.Distance(transform.position, prevPos);
            speed = (distance / Time.fixedDeltaTime) * 10;
        }
    }

    IEnumerator ClearControlsText()
    {
        // Hides the opening drive hint five seconds after the scene starts.
        yield return new WaitForSeconds(5f);
        toDriveControlsText.enabled = false;
        toDriveControlsText.gameObject.SetActive(false);
    }

    void GetInput()
    {
        if (startDelayDone)
        {
            horizontalInput = Input.GetAxis("Horizontal");
            verticalInput = Input.GetAxis("Vertical");
            inBreaking = Input.GetKey(KeyCode.Space);
        }

        // Read separately from the gated axes, so the engine start check works while
        // startDelayDone is false.
        float v = Input.GetAxis("Vertical");

        if (engineStartPlay)
        {

            // On this branch startDelayDone is never set, so the axes stay unread while each W
            // press only replays the failed start sound and raises the try count.
            if (PlayerPrefs.GetInt("LogsSettled") == 1)
            {
                if (startPressed)
                {                   
                    engineStartAS.clip = engineFailStart;
                    carBody.SetColor("_EmissionColor", Color.black);
                    engineStartAS.Play();

                    if (startTriesAtBreakdown == 0)
                    {
                        StartCoroutine(PlaySmoke());
                    }
                    else if (startTriesAtBreakdown == 1)
                    {
                        breakdownManager.CarNoStart(engineFailStart.length);
                    }

                    startTriesAtBreakdown += 1;
                }

                // Checked every physics step: the lights stay dim while the fail clip plays and
                // return to full when it ends.
                if (engineStartAS.isPlaying == false)
                {
                    light1.intensity = headLightsMaxIntensity;
                    light2.intensity = headLightsMaxIntensity;
                    carBody.SetColor("_EmissionColor", Color.white);
                }
                else
                {
                    light1.intensity = headLightsGetOutIntensity;
                    light2.intensity = headLightsGetOutIntensity;
                }

            }
            else
            {
                // Any forward input starts the engine. EngineStartDelay restores the lights and
                // input a second later, and clearing engineStartPlay makes this run once per exit.
                if (v > 0)
                {
                    engineStartAS.clip = engineStartSound;
                    engineStartAS.Play();
                    light1.intensity = headLightsGetOutIntensity;
                    light2.intensity = headLightsGetOutIntensity;
                    carBody.SetColor("_EmissionColor", Color.black);
                    StartCoroutine(EngineStartDelay());
                    engineStartPlay = false;
                }
            }           
        }
        // Cleared every physics step, so each W press counts at most once.
        startPressed = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // A "Fence" hit plays the sound and shows one of two subtitles. Random.Range(0, 2) returns
        // 0 or 1, giving even odds, and the three-second cooldown blocks repeats.
        if (collision.collider.tag == "Fence")
        {
            if (hitCooldown == false)
            {
                carHitAS.Play();
                hitCooldown = true;
                StartCoroutine(HitCoolDown());

                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "CarHitsVan"));
                }
                else
                {
                    sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "TerribleDriver"));
                }
            }           
        }
    }

    IEnumerator EngineStartDelay()
    {
        yield return new WaitForSeconds(1f);
        carBody.SetColor("_EmissionColor", Color.white);
        light1.intensity = headLightsMaxIntensity;
        light2.intensity = headLightsMaxIntensity;
        startDelayDone = true;
    }

    IEnumerator PlaySmoke()
    {
        yield return new WaitForSeconds(3);
        eerieAS.PlayOneShot(eerieSound, 0.5f);
        batterySmoke.Play();
    }

    IEnumerator HitCoolDown()
    {
        yield return new WaitForSeconds(3);
        hitCooldown = false;
    }

    public void TurnOnBreakdownLights()
    {
        // The white emission here is what GetOut reapplies after switching off the headlights.
        breakdownLights.SetActive(true);
        carBody.SetColor("_EmissionColor", Color.white);
        breakdownLightsCalled = true;
    }
}
