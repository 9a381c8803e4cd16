/*
 * Stops a vehicle when an object tagged "TruckDamper" enters this trigger, and places or unloads
 * cargo while that contact lasts. On entry, the wait screen is shown, ObjectCollisionChecker
 * checks are paused, and Brake is set; Update turns Brake into braking inputs on CarControlRef
 * every frame. During the stay, TimeToStay counts down from StayTime. Once it reaches 2, the load
 * chosen by ObjectLoadIndex is placed on the "DamperBed" object, with an offset and rotation
 * picked by the load's name. When UnloadHere is set, the load at ObjectToUnloadIndex is dropped
 * beside the bed instead. Leaving the trigger, or finishing a holder placement, releases the brake
 * and resets the timer and flags.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CollisionDetector : MonoBehaviour
{

    /// <summary>
    /// Seconds on the countdown before placement. Placement starts at 2 remaining, so the default
    /// of 5 gives about 3 seconds of contact before anything moves.
    /// </summary>
    public float StayTime = 5f;
    public GameObject WaitScreen;
    public CarControl CarControlRef;
    public GameObject[] ObjectToplace;
    /// <summary>
    /// When true, the stay handler skips loading and runs the one-time unload branch instead.
    /// </summary>
    public bool UnloadHere;
    /// <summary>
    /// Index into ObjectToplace for the load to place; its name picks the placement branch.
    /// </summary>
    public int ObjectLoadIndex;
    public int ObjectToUnloadIndex;
    /// <summary>
    /// Receives the "UnloadPosition" tag once a holder placement stage runs.
    /// </summary>
    public GameObject UnloadQuad;

    /// <summary>
    /// Live countdown, refilled from StayTime in Start and in OnTriggerExit.
    /// </summary>
    float TimeToStay;
    /// <summary>
    /// Keeps the unload branch to a single run per contact; cleared on exit.
    /// </summary>
    bool Unloaded = false;

    /// <summary>
    /// Static, so it is shared by every instance; this class only reads it, as the gate for
    /// unloading.
    /// </summary>
    public static bool Colliding;
    /// <summary>
    /// Static flag: set when an unload happens and cleared by OnTriggerExit.
    /// </summary>
    public static bool MissionAcomplished;

    /// <summary>
    /// Their colliders are switched off when a holder placement finishes.
    /// </summary>
    public GameObject plane1, plane2;

    bool Brake = false;
    /// <summary>
    /// Stage objects for the holder loads: Holder3 uses indices 0 to 2, Holder2 uses 0 and 1, and
    /// Holder1 uses 0.
    /// </summary>
    public GameObject[] ChildsGameObjectArray;

    /// <summary>
    /// Holder stage counter: 0 means start, 1 and 2 mean the next swap is due, and -1 means a timed
    /// wait is running.
    /// </summary>
    [HideInInspector]
    public int i;
    void Start()
    {
        TimeToStay = StayTime;
        WaitScreen.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // The inputs are written again every frame while Brake is set, so the vehicle is held for
        // the whole contact and not just stopped once.
        if (Brake)
        {
            CarControlRef.motorInput = 0; CarControlRef.handbrakeInput = 1;
            CarControlRef.brakeInput = 1;
        }

    }




    void OnTriggerEnter(Collider col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
        {
            WaitScreen.SetActive(true);
            // Paused here and switched back on in OnTriggerExit.
            ObjectCollisionChecker.CheckCollisionNow = false;
            Brake = true;
            Debug.Log("Contact with truck");
        }
    }
    /// <summary>
    /// Because this returns IEnumerator, Unity starts it as a coroutine on every stay step. A
    /// branch that yields keeps running in the background while later steps start new coroutines,
    /// which is why the stage counter guards the holder branches.
    /// </summary>
    IEnumerator OnTriggerStay(Collider col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
        {
            // In a physics callback Time.deltaTime is the fixed step, so TimeToStay falls by real
            // contact time. For example, at 0.02 s per step, 5 reaches 2 after 150 steps.
            TimeToStay -= Time.deltaTime;
            // Once the countdown passes the threshold it is never refilled during the contact.
            // Every later stay step therefore runs the placement again, setting the same positions
            // each time.
            if (TimeToStay <= 2)
            {
                if (!this.UnloadHere)
                {
                    GameObject positionToPlaceLoad = GameObject.FindGameObjectWithTag("DamperBed");
                    Vector3 UnloadTempPosLoad;

                    // Loads with child objects take the named branches below; loads without
                    // children take the else branch, which also reparents most of them.
                    if (ObjectToplace[ObjectLoadIndex].transform.childCount > 0)
                    {
                        // A zero offset, which Holder2 and Holder1 keep, so their stages sit
                        // exactly on the bed position.
                        UnloadTempPosLoad = new Vector3();
                        if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Holder3"))
                        {
                            Debug.Log(ChildsGameObjectArray.Length);
                            Debug.Log("cal3");
                            UnloadTempPosLoad = new Vector3(0, 0, 1);
                            {
                                // i carries the staged placement across stay calls: stage 0 shows
                                // the first child at once, and each later stage waits 5 seconds
                                // before swapping to the next child, with i at -1 while it waits.
                                if (i == 0)
                                {
                                    ChildsGameObjectArray[0].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                                    ChildsGameObjectArray[0].SetActive(true);
                                    // This object loses its tag and UnloadQuad takes
                                    // "UnloadPosition", so a search by that tag finds the quad.
                                    this.gameObject.tag = "Untagged";
                                    UnloadQuad.tag = "UnloadPosition";
                                    i = 1;
                                }
                                else if (i == 1)
                                {
                                    // Other stay calls see i == -1 during this wait, so only
                                    // this coroutine reaches the swap.
                                    i = -1;
                                    yield return new WaitForSeconds(5);
                                    ChildsGameObjectArray[0].SetActive(false);
                                    ChildsGameObjectArray[1].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                                    ChildsGameObjectArray[1].SetActive(true);
                                    this.gameObject.tag = "Untagged";
                                    UnloadQuad.tag = "UnloadPosition";
                                    i = 2;

                                }
                                else if (i == 2)
                                {
                                    i = -1;
                                    yield return new WaitForSeconds(5);
                                    ChildsGameObjectArray[1].SetActive(false);
                                    ChildsGameObjectArray[2].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                                    ChildsGameObjectArray[2].SetActive(true);
                                    // The last stage gets a Rigidbody if it has none, with
                                    // velocity zeroed so it starts at rest on the bed.
                                    if (ChildsGameObjectArray[2].rigidbody == null)
                                        ChildsGameObjectArray[2].AddComponent(typeof(Rigidbody));
                                    ChildsGameObjectArray[2].rigidbody.velocity = new Vector3(0, 0, 0);
                                    // Finishing sequence: release the brake, disable this trigger
                                    // and both planes so the contact cannot start again, hide the
                                    // screen, then run the exit reset directly.
                                    Brake = false;
                                    this.collider.enabled = false;
                                    plane1.collider.enabled = false;
                                    plane2.collider.enabled = false;
                                    WaitScreen.SetActive(false);
                                    OnTriggerExit(col);
                                    this.gameObject.tag = "Untagged";
                                    UnloadQuad.tag = "UnloadPosition";
                                    // Back to stage 0 so a later contact starts the sequence from
                                    // the first child.
                                    i = 0;
                                }

                            }
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Holder2"))
                        {
                            {
                                // Same staging as Holder3, but with two children and no offset.
                                // The tag hand-over happens only at the end.
                                if (i == 0)
                                {
                                    ChildsGameObjectArray[0].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                                    ChildsGameObjectArray[0].SetActive(true);
                                    i = 1;
                                }
                                else if (i == 1)
                                {
                                    i = -1;
                                    yield return new WaitForSeconds(5);
                                    ChildsGameObjectArray[0].SetActive(false);
                                    ChildsGameObjectArray[1].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                                    ChildsGameObjectArray[1].SetActive(true);
                                    if (ChildsGameObjectArray[1].rigidbody == null)
                                        ChildsGameObjectArray[1].AddComponent(typeof(Rigidbody));
                                    // The second child starts at rest, as the last Holder3 stage
                                    // does.
                                    ChildsGameObjectArray[1].rigidbody.velocity = new Vector3(0, 0, 0);
                                    Brake = false;
                                    this.collider.enabled = false;
                                    // Run here rather than waiting for Unity, so the timer, flags
                                    // and collision checking reset in the same step.
                                    OnTriggerExit(col);
                                    WaitScreen.SetActive(false);
                                    this.gameObject.tag = "Untagged";
                                    UnloadQuad.tag = "UnloadPosition";
                                    plane1.collider.enabled = false;
                                    plane2.collider.enabled = false;
                                    i = 0;
                                }

                            }
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Holder1"))
                        {
                            // One stage only: the child is moved onto the bed without being
                            // activated here, and the contact finishes at once.
                            ChildsGameObjectArray[0].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            if (ChildsGameObjectArray[0].rigidbody == null)
                                ChildsGameObjectArray[0].AddComponent(typeof(Rigidbody));
                            ChildsGameObjectArray[0].rigidbody.velocity = new Vector3(0, 0, 0);
                            Brake = false;
                            this.collider.enabled = false;
                            OnTriggerExit(col);
                            WaitScreen.SetActive(false);
                            this.gameObject.tag = "Untagged";
                            UnloadQuad.tag = "UnloadPosition";
                            plane1.collider.enabled = false;
                            plane2.collider.enabled = false;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("woodBlock"))
                        {
                            // The offset is added in world axes and does not turn with the bed. A
                            // bed at (10, 0, 10) puts the block at (12, 0, 2.75), and the block
                            // then copies the bed's rotation.
                            UnloadTempPosLoad = new Vector3(2, 0, -7.25f);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Barrels"))
                        {
                            UnloadTempPosLoad = new Vector3(0, 0, 1);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("MixProducts"))
                        {
                            UnloadTempPosLoad = new Vector3(0, 0, 1);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Stones"))
                        {
                            // Stones move to the offset position but keep their own rotation.
                            UnloadTempPosLoad = new Vector3(-20, 4, -20);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Boxes"))
                        {
                            UnloadTempPosLoad = new Vector3(5.05f, -10, 19);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            Quaternion boxRotation = ObjectToplace[ObjectLoadIndex].transform.rotation;
                            // The yaw becomes 322 degrees; the box keeps its own pitch and roll.
                            boxRotation.eulerAngles = new Vector3(boxRotation.eulerAngles.x, 322, boxRotation.eulerAngles.z);
                            ObjectToplace[ObjectLoadIndex].transform.rotation = boxRotation;
                            // The collider is switched on. A newly added Rigidbody is fully frozen
                            // so the boxes stay put; a Rigidbody that already exists keeps its
                            // constraints.
                            ObjectToplace[ObjectLoadIndex].collider.enabled = true;
                            if (ObjectToplace[ObjectLoadIndex].rigidbody == null)
                            {
                                ObjectToplace[ObjectLoadIndex].AddComponent(typeof(Rigidbody));
                                ObjectToplace[ObjectLoadIndex].rigidbody.constraints = RigidbodyConstraints.FreezeAll;
                            }
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("BoxesWave7"))
                        {
                            UnloadTempPosLoad = new Vector3(0, 10, 3);
                            // Only the position changes; the load's rotation is left as it was.
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("ElectricBoxes"))
                        {
                            UnloadTempPosLoad = new Vector3(0, 10, 0);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("Crates"))
                        {
                            UnloadTempPosLoad = new Vector3(8, -7, -16.6f);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("modelBox"))
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position;
                    }
                    else
                    {
                        Debug.Log("cal else");
                        // Loads without children: each of these is raised 2 units above the bed.
                        if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("modelBox3Box"))
                        {
                            // This load is not reparented, unlike the two branches below.
                            UnloadTempPosLoad = new Vector3(0, 2, 0);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                        else if (ObjectToplace[ObjectLoadIndex].transform.name.Equals("SaasdndDuneRealFBX"))
                        {
                            Debug.Log("cal else sand");
                            UnloadTempPosLoad = new Vector3(0, 2, 0);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            // Setting Transform.parent keeps the world position, so the sand stays
                            // where it was just placed and then moves with the bed's
                            // great-grandparent.
                            ObjectToplace[ObjectLoadIndex].transform.parent = positionToPlaceLoad.transform.parent.parent.parent;
                            Debug.Log(positionToPlaceLoad.transform.rotation);
                            // Takes the bed's yaw and keeps the object's own pitch and roll, so
                            // repeated stay calls leave the rotation as it is.
                            float tempY = positionToPlaceLoad.transform.rotation.eulerAngles.y;
                            Quaternion sandRotation = ObjectToplace[ObjectLoadIndex].transform.rotation;
                            sandRotation.eulerAngles = new Vector3(sandRotation.eulerAngles.x, tempY, sandRotation.eulerAngles.z);
                            ObjectToplace[ObjectLoadIndex].transform.rotation = sandRotation;
                        }
                        else
                        {
                            Debug.Log("cal else else");
                            // Any other child-less load is raised 2 units, parented to the bed's
                            // great-grandparent and turned to match the bed.
                            UnloadTempPosLoad = new Vector3(0, 2, 0);
                            ObjectToplace[ObjectLoadIndex].transform.position = positionToPlaceLoad.transform.position + UnloadTempPosLoad;
                            ObjectToplace[ObjectLoadIndex].transform.parent = positionToPlaceLoad.transform.parent.parent.parent;
                            ObjectToplace[ObjectLoadIndex].transform.rotation = positionToPlaceLoad.transform.rotation;
                        }
                    }
                }// For Loading End
                else
                {
                    // For Optional Unloading

                    if (this.UnloadHere && !Unloaded)
                    {

                        // While Colliding is false nothing happens, and the check repeats on each
                        // stay step until it turns true or the contact ends.
                        if (Colliding)
                        {
                            MissionAcomplished = true;
                            Debug.Log("Un-Loading");
                            GameObject positionToPlaceLoadOnGround = GameObject.FindGameObjectWithTag("DamperBed");

                            // For example, a bed at (0, 1, 0) puts the unloaded cargo at (10, 6,
                            // 0), with the bed's rotation copied.
                            Vector3 UnloadTempPos = new Vector3(10, 5, 0);
                            ObjectToplace[ObjectToUnloadIndex].transform.position = positionToPlaceLoadOnGround.transform.position + UnloadTempPos;
                            ObjectToplace[ObjectToUnloadIndex].transform.rotation = positionToPlaceLoadOnGround.transform.rotation;
                            Unloaded = true;
                        }
                    }
                    // For Optional Unloading End

                }

            }



        }
    }


    /// <summary>
    /// Called by Unity when the contact leaves, and called directly when a holder placement
    /// finishes. Either way, everything set up on entry is undone.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
        {
            Brake = false;
            WaitScreen.SetActive(false);
            // Throttle stays at zero and the handbrake is released, so driving resumes from rest.
            CarControlRef.motorInput = 0;
            CarControlRef.handbrakeInput = 0;
            MissionAcomplished = false;
            // Refilling the timer lets the next contact wait the full StayTime again.
            TimeToStay = StayTime;
            Unloaded = false;
            ObjectCollisionChecker.CheckCollisionNow = true;
        }
    }

    /// <summary>
    /// These collision callbacks only log; they fire only for non-trigger contact between
    /// colliders.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
            Debug.Log("Contact with truck");
    }
    void OnCollisionStay(Collision col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
            Debug.Log("Contacting with truck");
    }
    void OnCollisionExit(Collision col)
    {
        if (col.collider.tag.Equals("TruckDamper"))
            Debug.Log("Contact with truck End");
    }

}
