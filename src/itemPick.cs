/*
 * Picks up and throws tagged items by raycast. With empty hands, a left click on a StoreItem,
 * BootItem or BuyItem within 1.8 units parents it to itemHere and records its type; while holding,
 * G releases it with a forward push, and the type decides how its physics is restored. With
 * canCarryMultiple, a second BootItem can be held and G throws both. Picking also drives side
 * effects: store items count toward cashier dialogues and a shoplifting line, and in the motel
 * scene a boot item swaps the Tommy objects. inHand and inHandCount decide which branch runs each
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class itemPick : MonoBehaviour
{
    /// <summary>
    /// Latches so each cashier mischief dialogue starts once.
    /// </summary>
    bool itemMischief1;
    bool itemMischief2;

    Ray ray;
    float distance;

    public Transform itemHere;
    public Transform playerCam;
    public cashier cashierScript;
    public isPlayerHere storeDoor;
    public GameObject currentItem;
    TextMeshProUGUI controlsText;
    [HideInInspector]
    public bool inHand;
    /// <summary>
    /// Counts distinct store items picked; the rename below keeps re-picks from counting again.
    /// </summary>
    public int itemsPickCount;


    showThisSub sub;
    private bool stealingSaid;

    public bool motelScene;

    //motel scene
    public GameObject tommy;
    public GameObject bedMatress;
    public GameObject tommy2;
    public BedAtMotel bed;
    public TommyJumpscareManager tommyJumpscareManager;

    public enum currentItemType
    {
        StoreItem, BootItem, BuyItem, petFood
    }
    public currentItemType _currentItemType;

    /// <summary>
    /// Latch so the motel swap runs once.
    /// </summary>
    bool once;

    gameManager gm;

    public bool canCarryMultiple;
    /// <summary>
    /// Zero with empty hands, 1 for one item, at most 2 in multi-carry mode.
    /// </summary>
    public int inHandCount;
    /// <summary>
    /// Holds the earlier held items; at throw time the current item is added, everything is thrown,
    /// and the list is cleared.
    /// </summary>
    public List<GameObject> allCurrentItems;
    void Start()
    {
        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<gameManager>();
        controlsText = GameObject.FindGameObjectWithTag("ControlsText").GetComponent<TextMeshProUGUI>();
        sub = FindObjectOfType(typeof(showThisSub)) as showThisSub;
        itemsPickCount = 0;
        if(motelScene)
        {
            tommy2.SetActive(false);
        }
        inHandCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        

        if (inHand == false)
        {
            

            // Reach is measured from the hit object's pivot to this object, not to the hit point,
            // so an item whose pivot is 2 m away stays out of reach even if its surface is closer.
            // The ray stops at the first collider of any tag.
            if (Input.GetButtonDown("Fire1") && Physics.Raycast(ray, out hit) && (Vector3.Distance(hit.collider.gameObject.transform.position, transform.position) < 1.8f)) //Fire1 = LMB
            {
                if (hit.collider.gameObject.tag == "StoreItem")
                {
                    currentItem = hit.collider.gameObject;
                    GetItemInHand(currentItem);

                    // A store item keeps its Rigidbody but goes kinematic so it doesn't fall while
                    // parented; boot and buy items lose the Rigidbody and the collider instead.
                    if (currentItem.GetComponent<Rigidbody>())
                    {
                        currentItem.GetComponent<Rigidbody>().isKinematic = true;


                    }
                    
                    controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GtoThrow");


                    // Example: picking the same can three times counts it once.
                    if (currentItem.transform.name != "Item Picked")
                    {
                        currentItem.transform.name = "Item Picked";

                        itemsPickCount += 1;
                    }

                    // Picking outside the store door zone shows the stealing line and unlocks the
                    // achievement, both once.
                    if (!storeDoor.playerHere)
                    {
                        if (stealingSaid == false)
                        {
                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "StealingItem"), 5f);
                            GameObject steamManager = GameObject.FindGameObjectWithTag("SteamManager");
                            if(steamManager)
                            {
                                steamManager.GetComponent<steamAch>().UnlockAchievement("SHOPLIFT");
                            }
                            
                            stealingSaid = true;
                        }
                    }

                    _currentItemType = currentItemType.StoreItem;

                    inHand = true;
                    inHandCount = 1;
                }
                else if (hit.collider.gameObject.tag == "BootItem")
                {
                    currentItem = hit.collider.gameObject;
                    GetItemInHand(currentItem);
                    if (currentItem.GetComponent<Rigidbody>())
                    {
                        Destroy(currentItem.GetComponent<Rigidbody>());
                    }
                    currentItem.GetComponent<BoxCollider>().enabled = false;
                    
                    controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GtoThrow");

                    _currentItemType = currentItemType.BootItem;

                    // The swap happens once, but tommyGone is set on every boot pick while
                    // TommyTalk is 1.
                    if(motelScene && PlayerPrefs.GetInt("TommyTalk") == 1)
                    {
                        if(once == false)
                        {
                            tommy.SetActive(false);
                            tommy2.SetActive(true);
                            bedMatress.SetActive(true);
                            bed.bedMade = true;
                            sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "NeededEnergySoda"), 5f);
                            once = true;
                        }
                        tommyJumpscareManager.tommyGone = true;

                    }

                    inHandCount = 1;

                    inHand = true;
                }
                else if (hit.collider.gameObject.tag == "BuyItem")
                {
                    currentItem = hit.collider.gameObject;
                    GetItemInHand(currentItem);
                    if (currentItem.GetComponent<Rigidbody>())
                    {
                        Destroy(currentItem.GetComponent<Rigidbody>());
                    }
                    currentItem.GetComponent<BoxCollider>().enabled = false;
                   
                    controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GtoThrow");
                    _currentItemType = currentItemType.BuyItem;
                    inHand = true;
                    inHandCount = 1;
                }

            }
            
        }
        else if (inHand == true)
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                //throw stuff

                if(canCarryMultiple)
                {
                    // The hand item is added so that all held items leave together. Each is
                    // unparented, its collider is enabled and its physics restored, and it gets
                    // one 200-force push; with a 0.02 s fixed step and mass 1, that is about 4
                    // units/s.
                    allCurrentItems.Add(currentItem);
                    foreach (GameObject item in allCurrentItems)
                    {
                        item.transform.parent = null;
                        item.GetComponent<BoxCollider>().enabled = true;
                        if (item.GetComponent<Rigidbody>() == null)
                        {
                            item.AddComponent<Rigidbody>();
                            item.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                        }
                        else
                        {
                            item.GetComponent<Rigidbody>().isKinematic = false;
                        }
                        item.GetComponent<Rigidbody>().AddForce(playerCam.forward * 200, ForceMode.Force);
                    }
                    allCurrentItems.Clear();
                    controlsText.text = "";
                }
                else if (_currentItemType == currentItemType.StoreItem)
                {
                    // Store items keep their collider enabled, so only physics is restored here,
                    // and an added Rigidbody keeps the default collision mode.
                    currentItem.transform.parent = null;
                    if (currentItem.GetComponent<Rigidbody>() == null)
                    {
                        currentItem.AddComponent<Rigidbody>();
                    }
                    else
                    {
                        currentItem.GetComponent<Rigidbody>().isKinematic = false;
                    }
                    controlsText.text = "";
                    currentItem.GetComponent<Rigidbody>().AddForce(playerCam.forward * 200, ForceMode.Force);

                    //if item has been picked enough times, the cashier starts a conversation.
                    if (itemsPickCount > 10 && itemMischief1 == false && gm.isConversing == false)
                    {
                        cashierScript.iDialogueID = cashierScript.dialogueID;
                        cashierScript.dialogueID = 50;
                        cashierScript.BeginConversation();
                        controlsText.text = "";
                        
                        GameObject steamManager = GameObject.FindGameObjectWithTag("SteamManager");
                        if (steamManager)
                        {
                            steamManager.GetComponent<steamAch>().UnlockAchievement("REBEL");
                        }
                        itemMischief1 = true;
                    }
                    else if (itemsPickCount > 60 && itemMischief2 == false && gm.isConversing == false)
                    {
                        cashierScript.iDialogueID = cashierScript.dialogueID;
                        cashierScript.dialogueID = 60;
                        cashierScript.BeginConversation();
                        controlsText.text = "";
                        itemMischief2 = true;
                    }
                }
                else if (_currentItemType == currentItemType.BootItem)
                {
                    currentItem.transform.parent = null;
                    currentItem.GetComponent<BoxCollider>().enabled = true;

                    if (currentItem.GetComponent<Rigidbody>() == null)
                    {
                        currentItem.AddComponent<Rigidbody>();
                        currentItem.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                    }
                    else
                    {
                        currentItem.GetComponent<Rigidbody>().isKinematic = false;
                    }



                    controlsText.text = "";
                    currentItem.GetComponent<Rigidbody>().AddForce(playerCam.forward * 200, ForceMode.Force);
                }
                else if (_currentItemType == currentItemType.BuyItem)
                {
                    currentItem.transform.parent = null;

                    currentItem.GetComponent<BoxCollider>().enabled = true;

                    if (currentItem.GetComponent<Rigidbody>() == null)
                    {
                        currentItem.AddComponent<Rigidbody>();
                        currentItem.GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
                    }
                    else
                    {
                        currentItem.GetComponent<Rigidbody>().isKinematic = false;
                    }



                    controlsText.text = "";
                    currentItem.GetComponent<Rigidbody>().AddForce(playerCam.forward * 200, ForceMode.Force);
                }
                // Every G press that gets this far empties the hands, whatever branch ran.
                inHandCount = 0;
                inHand = false;
            }
            // picking more stuff
            if (canCarryMultiple && Input.GetButtonDown("Fire1") && Physics.Raycast(ray, out hit) && (Vector3.Distance(hit.collider.gameObject.transform.position, transform.position) < 1.8f))
            {
                // Only a BootItem can be added, and any other tag does nothing. With inHandCount 1
                // the new item sits at local x = -1 × 0.5 = -0.5; at 2 the player is told they
                // have only two hands.
                if(inHandCount < 2)
                {
                    if (hit.collider.gameObject.tag == "BootItem")
                    {
                        // The previous hand item moves into the list before currentItem is
                        // replaced.
                        allCurrentItems.Add(currentItem);
                        currentItem = hit.collider.gameObject;
                        currentItem.transform.parent = itemHere;
                        currentItem.transform.localPosition = new Vector3(-inHandCount * 0.5f, 0f, 0f);
                        currentItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        if (currentItem.GetComponent<Rigidbody>())
                        {
                            Destroy(currentItem.GetComponent<Rigidbody>());
                        }
                        currentItem.GetComponent<BoxCollider>().enabled = false;

                        controlsText.text = CYDARIALocalizedText.GetLocalizedText("ep2_Controls", "GtoThrow");

                        _currentItemType = currentItemType.BootItem;


                        inHandCount += 1;
                    }
                }
                else
                {
                    sub.ShowSubAndClose(CYDARIALocalizedText.GetLocalizedText("ep2_subs", "OnlyHadTwoHands"), 5f);
                }
            }
            
        }

    }
    /// <summary>
    /// Snaps the item to itemHere's origin with zero local rotation.
    /// </summary>
    void GetItemInHand(GameObject item)
    {
        item.transform.parent = itemHere;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
