/*
 * Drives the single player character in a Unity scene. Each physics step picks one mode in
 * priority order: the lifeboat drill, the ballast tank drill, the broken-elevator sequence (which
 * does no movement), AI steering toward destPoint, or player input. Input becomes only a facing
 * direction and a damped animator speed. Scripted transitions such as ladders, elevators, engine
 * room climbs and teleports share the flags bCanControlCharacter and bAIControl, and they switch
 * the collider, gravity, kinematic state, root motion and parent off and back on, often through
 * coroutines or Invoke timers. Death paths count the death, reset profile points and restart the
 * level after a fade, and outfit objects mirror the player profile.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

    // the controller is a singleton, so that it can be shared with other objects
    private static PlayerController s_Instance = null;
    /// <summary>
    /// On the first access, or after the cache is cleared, this searches the scene with
    /// FindObjectOfType. If no controller exists it logs a message and returns null, so callers get
    /// null rather than an exception. If several exist, it uses whichever one FindObjectOfType
    /// returns.
    /// </summary>
    public static PlayerController instance
    {
        get
        {
            if (s_Instance == null)
            {
                // attempt to locate the object in the scene
                s_Instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an PlayerController object. \n You have to have exactly " +
                               "one PlayerController in the scene.");
                }
            }
            return s_Instance;
        }
    }


    /// <summary>
    /// Once the static is cleared, a later access searches the scene again instead of returning the
    /// destroyed object.
    /// </summary>
    void OnApplicationQuit()
    {
        // release reference on exit
        s_Instance = null;
    }

    /// <summary>
    /// Multiplied by Time.deltaTime to give the Lerp fraction in Rotating and AIControlUpdate. At
    /// 15 with a 0.02 s step, each step covers 0.3 of the remaining angle.
    /// </summary>
    public float turnSmoothing = 15f;   // A smoothing that stops the character from turning immediately
	/// <summary>
	/// Passed as the damp time to every damped anim.SetFloat on the speed parameter in input and AI
	/// movement.
	/// </summary>
	public float speedDampTime = 0.1f;  // Damping for the speed parameter

    public AudioClip shoutingClip;
    /// <summary>
    /// AIControlUpdate pins transform.position.z to this value on every sideways steering step.
    /// SetPositionZ replaces it.
    /// </summary>
    public float posZ = 0.54f;                      // Positive Z player value when walking forward.
    /// <summary>
    /// Holds only one earlier value. Two SetPositionZ calls in a row leave the value from before
    /// the second call here.
    /// </summary>
    public float origPosZ;

    /// <summary>
    /// Hidden only when the boiler suit and the safety shoes are both on (see CheckPlayerItems).
    /// </summary>
    public GameObject objBodyBase;
    public GameObject objFreezerWear;
    public GameObject objSafetyHelmet;
    public GameObject objSafetyGlasses;
    public GameObject objEarMuffs;
    public GameObject objBoilerSuit;
    public GameObject objLifejacket;
    public GameObject objGloves;
    public GameObject objSafetyShoes;
    public GameObject objSafetyHarness;
    public GameObject objTorchLight;
    public GameObject objWalkieTalkie;
    public Material matPlayer;
    public AudioSource audioSource;                 // The additional audio source to play movement sounds on.

    /// <summary>
    /// While frozen inside the elevator the player becomes a child of this transform, so it rides
    /// along with it.
    /// </summary>
    public Transform Elevator;      // Elevator of the Player

    /// <summary>
    /// Endpoints for the engine room climbs. Each climb teleports to a start point, waits
    /// timeToPlatform seconds, then teleports to the matching end point.
    /// </summary>
    public Transform CharacterPoint_GoUp;
    public Transform CharacterPoint_GoUp_StartPoint;
    public Transform CharacterPoint_GoDown_StartPoint;
    public Transform CharacterPoint_GoDown_Left;
    public Transform CharacterPoint_GoDown_Right;
    public Transform CE_GoDown_StartPoint;
    
    /// <summary>
    /// While on a ladder the player is parented here with a zero local offset and rotation.
    /// </summary>
    public Transform LadderPoint;

    TriggerType curTriggerType = TriggerType.None; // Trigger type at the current point of time.

    Animator anim;                          // Reference to the animator component.
    DoneHashIDs hash;                       // Reference to the HashIDs.
    TriggerArea curTriggerArea;    // Current Trigger Area.
    /// <summary>
    /// Set by MoveLeft and MoveRight, cleared by StopMoving or a cancelled touch. While set,
    /// PlayerControlUpdate pushes the axis input toward the chosen side.
    /// </summary>
    bool bMoving = false;
    /// <summary>
    /// Also picks the steering side during AI movement started by MoveTo.
    /// </summary>
    bool bMovingLeft = false;
    /// <summary>
    /// When set together with bAIControl, AIControlUpdate turns toward destPoint on the XZ plane
    /// and drives the speed parameter, instead of steering sideways.
    /// </summary>
    bool bRotateAndMove = false;
    /// <summary>
    /// While true, FixedUpdate returns at once, leaving all movement to the AnimateBrokenElevator
    /// coroutine.
    /// </summary>
    bool bMovingToBrokenElevator = false;

    /// <summary>
    /// Makes FixedUpdate choose AIControlUpdate over input. It is cleared on arrival, by
    /// MoveInstantlyTo and by DisableAIControl.
    /// </summary>
    bool bAIControl = false;
    /// <summary>
    /// When false, input is ignored and the speed parameter is damped toward idle on each physics
    /// step.
    /// </summary>
    bool bCanControlCharacter = true;

    /// <summary>
    /// These drill flags outrank everything else in FixedUpdate. While either is set, input and AI
    /// steering do not run.
    /// </summary>
    bool bLifeBoatDrill = false;
    bool bBallastTankDrill = false;

	/// <summary>
	/// Half the collider's bounds height, taken once in Awake. IsGrounded casts this far plus 0.1
	/// downward.
	/// </summary>
	float distToGround;                     // Distance to the ground.
    Collider colliderPlayer;
    Rigidbody rigidBodyPlayer;
    /// <summary>
    /// World pose saved by UseLadder before reparenting and restored by RemoveFromLadder.
    /// </summary>
    Vector3 oldPos;
    Quaternion oldRot;
    /// <summary>
    /// Vector3.zero means no destination. AIControlUpdate does nothing while it equals zero and
    /// sets it back to zero on arrival.
    /// </summary>
    Vector3 destPoint = Vector3.zero;       // Destination Point for AI-Control Update.

    /// <summary>
    /// Seconds each engine room climb coroutine waits before the teleport to its end point.
    /// </summary>
    float timeToPlatform = 3f;          // Time to reach destPoint for Platform.



	void Awake ()
	{
		// Setting up the references.
		anim = GetComponent<Animator>();
		// FindGameObjectWithTag returns null when no object has the tag, and GetComponent on that
		// null throws. An object tagged GameController carrying DoneHashIDs must therefore exist
		// before this Awake runs.
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();

        colliderPlayer = GetComponent<Collider>();
        rigidBodyPlayer = GetComponent<Rigidbody>();

		// Read once here, so later changes to the collider size (as in ResetKinematic) do not
		// update it.
		distToGround = colliderPlayer.bounds.extents.y;

		// Set the weight of the shouting layer to 1.
        anim.SetLayerWeight(1, 1f);

        // Syncs the outfit objects with the profile before the first frame.
        CheckPlayerItems();

        anim.SetBool("groundedBool", true);
	}

    void ResetMovement()
    {
        bMoving = false;
    }
        
    void Update()
    {
        // Audio is checked every rendered frame, while movement runs in FixedUpdate.
        UpdateAudio();
    }

	/// <summary>
	/// Every earlier branch returns, so at most one movement routine runs per physics step.
	/// </summary>
	void FixedUpdate ()
    {
        if (bLifeBoatDrill)
        {
            UpdateLifeboatDrill();
            return;
        }

        if (bBallastTankDrill)
        {
            UpdateBallastTankDrill();
            return;
        }

        if (bMovingToBrokenElevator)
        {
            return;
        }

        if (!bAIControl)
        {
            if (bCanControlCharacter)
            {
                // Player controls the character to move
                PlayerControlUpdate();
            }
            else
            {
                // Passing zeros keeps damping the speed toward idle instead of holding its last
                // value.
                MovementManagement(0f, 0f, false);
            }
        }
        else
        {
            // AI controls the character to move to certain area.
            AIControlUpdate();
        }
	}



    /// <summary>
    /// The flag persists across steps until StopMoving or CancelledOnScreen3D clears it.
    /// </summary>
    public void MoveLeft()
    {
        bMoving = true;
        bMovingLeft = true;
    }

    public void MoveRight()
    {
        bMoving = true;
        bMovingLeft = false;
    }

    public void StopMoving()
    {
        bMoving = false;
        // Applies one damped step toward zero here. Later steps come from MovementManagement
        // seeing zero input.
        anim.SetFloat(hash.speedFloat, 0f, speedDampTime, Time.deltaTime);
    }

    /// <summary>
    /// Starts sideways AI steering toward the point. A CheckLeftOrRight result of 0 selects left
    /// and any other value selects right. It does not touch bRotateAndMove or bCanControlCharacter.
    /// </summary>
    public void MoveTo(Transform nextPoint)
    {
        bAIControl = true;
        destPoint = nextPoint.position;
        if (MathUtility.CheckLeftOrRight(transform, destPoint) == 0)
        {
            bMovingLeft = true;
        }
        else
        {
            bMovingLeft = false;
        }
    }

    /// <summary>
    /// Teleports to the point's pose and hands control back to the player, cancelling AI steering.
    /// destPoint and bRotateAndMove keep their values. Callers that want the player frozen disable
    /// control after this call.
    /// </summary>
    public void MoveInstantlyTo(Transform nextPoint)
    {
        if (GlobalVariables.bShowDebug)
        {
            Debug.Log("Moving instantly to : " + nextPoint.position);
        }
        transform.position = nextPoint.position;
        transform.rotation = nextPoint.rotation;
        bCanControlCharacter = true;
        bAIControl = false;
    }

    /// <summary>
    /// The body moves only through the animator while the rigidbody turns toward the target.
    /// Arrival is caught by the distance check in AIControlUpdate.
    /// </summary>
    public void RotateAndMoveTo(Transform nextPoint)
    {
        bAIControl = true;
        bRotateAndMove = true;
        destPoint = nextPoint.position;

        if (GlobalVariables.bShowDebug) 
        {
            Debug.Log("Rotated and moving to : " + destPoint);
        }
    }

    /// <summary>
    /// Input stays off while parented. RemoveParent undoes both the control change and the
    /// parenting.
    /// </summary>
    public void SetParent(Transform parent)
    {
        if (GlobalVariables.bShowDebug)
        {
            Debug.Log("Setting parent to : " + parent.name);
        }

        bCanControlCharacter = false;
        transform.SetParent(parent);
    }

    public void RemoveParent()
    {
        bCanControlCharacter = true;
        transform.SetParent(null);
    }

    public void SetCharacterControllable(bool bActive)
    {
        bCanControlCharacter = bActive;
    }

    public void SetPositionZ(float newPosZ)
    {
        origPosZ = posZ;
        posZ = newPosZ;
    }

    public void GoBackToOriginalZPosition()
    {
        posZ = origPosZ;
    }

    /// <summary>
    /// Only the Horizontal axis drives movement. v is read but never passed on.
    /// </summary>
    void PlayerControlUpdate()
    {   
        if (!bCanControlCharacter)
        {
            MovementManagement(0f, 0f, false);
            return;
        }

        float h = Input.GetAxis("Horizontal");

        float v = Input.GetAxis("Vertical");

        // Example: with bMovingLeft set and no key held, h goes from 0 to -0.01 and the clamp
        // keeps it there, so MovementManagement receives 0.01. The clamp also cancels any key
        // input pointing the other way.
        if (bMoving) 
        {
            if (bMovingLeft) {
                h -= 0.01f;
                h = Mathf.Clamp(h, -1f, 0f);
            } else {
                h += 0.01f;
                h = Mathf.Clamp(h, 0f, 1f);
            }
        }

        // Negating h means a positive Horizontal axis yields a facing along negative world X in
        // Rotating.
        MovementManagement(-h, 0, false);
    }
    
    void AIControlUpdate()
    {
        // Runs nothing until a destination is set. After arrival it is idle again until the next
        // MoveTo or RotateAndMoveTo.
        if (destPoint != Vector3.zero)
        {
            // Only the sign matters, because MovementManagement sets the same speed 5.5 for any
            // non-zero input.
            float fSpeed = 0.5f;
            if (bRotateAndMove) 
            {
                Vector3 dirToNext = destPoint - transform.position;
                dirToNext.Normalize();

                anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
                Vector3 newDirXZ = new Vector3(dirToNext.x, 0, dirToNext.z);
                Quaternion targetRotation = Quaternion.LookRotation(newDirXZ, Vector3.up);
                Quaternion newRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, targetRotation, turnSmoothing * Time.deltaTime); 
                GetComponent<Rigidbody>().MoveRotation(newRotation);
                
            } else {

                // Left passes +0.5 and right -0.5, matching the negation in PlayerControlUpdate,
                // where left input also arrives as a positive value.
                if (bMovingLeft)
                {
                    MovementManagement(fSpeed, 0f, false);
                } else {
                    MovementManagement(-fSpeed, 0f, false);
                }

                // Limit Z Position
                Vector3 calcPos = transform.position;
                calcPos.z = posZ;
                // A Lerp with t = 1 returns calcPos, so z is set to posZ outright on every step.
                transform.position = Vector3.Lerp(transform.position, calcPos, 1f);
            }

            // This is a squared distance, so the 0.5 threshold means about 0.71 units. The
            // vertical difference counts too.
            float dist = Vector3.SqrMagnitude(destPoint - transform.position);
            if (dist < 0.5f)
            {
                // Clearing the destination makes AIControlUpdate a no-op until the next move
                // command.
                destPoint = Vector3.zero;
                bAIControl = false;
                bRotateAndMove = false;

                if (GlobalVariables.bShowDebug)
                {
                    Debug.Log("AI not controlled anymore.");
                }
            }
        }
    }
    
    
	/// <summary>
	/// Any non-zero input sets the same target speed 5.5 whatever its size, so input only chooses
	/// the facing direction. This method sets no position or velocity; the animator parameter and
	/// the rotation are the only outputs.
	/// </summary>
	public void MovementManagement (float horizontal, float vertical, bool sneaking)
	{
        if (horizontal != 0f || vertical != 0f)
        {
            Rotating(horizontal, vertical);
            anim.SetFloat(hash.speedFloat, 5.5f, speedDampTime, Time.deltaTime);
        }
        else
        {
            // Resetting speed during idle.
            anim.SetFloat(hash.speedFloat, 0f, speedDampTime, Time.deltaTime);
        }
    }


    bool IsGrounded() {
       
        // Casts down from the transform position for half the collider height plus 0.1, and
        // returns true if anything is hit.
        bool bGrounded = Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
       
        return bGrounded;
    }

    /// <summary>
    /// With vertical 0, the target faces straight along positive or negative X.
    /// </summary>
    void Rotating(float horizontal, float vertical)
    {
        if (horizontal == 0 && vertical == 0)
            return;

        Vector3 dir = new Vector3(horizontal, 0, vertical);

        Quaternion targetRotation = Quaternion.LookRotation(dir, Vector3.up);
        // Lerp clamps t to 1, so a large turnSmoothing or a long step snaps straight to the
        // target.
        Quaternion newRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, targetRotation, turnSmoothing * Time.deltaTime); 
        GetComponent<Rigidbody>().MoveRotation(newRotation);
        
    }

    


	void UpdateAudio()
	{
		// Compares the current state hash of animator layer 0 with the locomotion hash from
		// DoneHashIDs.
		if (anim.GetCurrentAnimatorStateInfo(0).nameHash == hash.locomotionState)
		{
			if(!audioSource.isPlaying)
			{
				audioSource.Play();
				// Setting loop after Play still applies to the clip already playing.
				audioSource.loop = true;
			}
		}
		else
		{
			// Called on every frame outside locomotion, even when the source is already stopped.
			audioSource.Stop();
		}
	}

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled controller gets no cancel messages.
        Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", CancelledOnScreen3D);
    }

    void OnDisable()
    {
        Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", CancelledOnScreen3D);
    }

    void CancelledOnScreen3D(TouchInfo3D touchInfo)
    {
        // A cancelled touch ends the held-direction push from MoveLeft or MoveRight.
        bMoving = false;
    }
 
    void OnTriggerEnter(Collider collider)
    {
        // StairAscending is set true and reset by ResetStairs 0.1 s later, so the animator sees a
        // short pulse on each stair entry.
        if (collider.tag == "Stair")
        {
            anim.SetBool("StairAscending", true);
            Invoke("ResetStairs", 0.1f);
        }
    }

    void ResetStairs()
    {
        anim.SetBool("StairAscending", false);
    }

    void OnTriggerExit()
    {
    }

    /// <summary>
    /// Each outfit object's active state mirrors its PlayerProfile flag. Call this again after the
    /// profile changes. Every referenced object must be assigned, or SetActive throws.
    /// </summary>
    public void CheckPlayerItems()
    {
        // Freezer Wear
        if (PlayerProfile.FreezerWearOn)
        {
            objFreezerWear.SetActive(true);
        }
        else
        {
            objFreezerWear.SetActive(false);
        }

        // Safety Hat
        if (PlayerProfile.SafetyHatOn)
        {
            objSafetyHelmet.SetActive(true);
        }
        else
        {
            objSafetyHelmet.SetActive(false);
        }

        // Safety Glasses
        if (PlayerProfile.SafetyGlassesOn)
        {
            objSafetyGlasses.SetActive(true);
        }
        else
        {
            objSafetyGlasses.SetActive(false);
        }

        // Ear Muffs
        if (PlayerProfile.EarMuffsOn)
        {
            objEarMuffs.SetActive(true);
        }
        else
        {
            objEarMuffs.SetActive(false);
        }

        // Boiler Suit
        if (PlayerProfile.BoilerSuitOn)
        {
            objBoilerSuit.SetActive(true);
            // The base body is hidden only when the suit and the shoes are both on. Every other
            // combination shows it.
            if (PlayerProfile.SafetyShoesOn)
            {
                objBodyBase.SetActive(false);
            }
            else {
                objBodyBase.SetActive(true);
            }

        }
        else
        {
            objBoilerSuit.SetActive(false);
            objBodyBase.SetActive(true);
        }

        // Lifejacket
        if (PlayerProfile.LifejacketOn)
        {
            objLifejacket.SetActive(true);
        }
        else
        {
            objLifejacket.SetActive(false);
        }

        // Gloves
        if (PlayerProfile.GlovesOn)
        {
            objGloves.SetActive(true);
        }
        else
        {
            objGloves.SetActive(false);
        }

        // Safety Shoes
        if (PlayerProfile.SafetyShoesOn)
        {
            objSafetyShoes.SetActive(true);
        }
        else
        {
            objSafetyShoes.SetActive(false);
        }

        // Safety Harness
        if (PlayerProfile.SafetyHarnessOn)
        {
            objSafetyHarness.SetActive(true);
        }
        else
        {
            objSafetyHarness.SetActive(false);
        }

        // Torch Light
        if (PlayerProfile.TorchLightOn)
        {
            objTorchLight.SetActive(true);
        }
        else
        {
            objTorchLight.SetActive(false);
        }

        // Walkie Talkie
        if (PlayerProfile.WalkieTalkieOn)
        {

            objWalkieTalkie.SetActive(true);
        }
        else
        {
            objWalkieTalkie.SetActive(false);
        }
    }

    public IEnumerator UseLadder(float delay)
    {
        // Runs as a coroutine the caller starts. Control is switched off here, and
        // RemoveFromLadder does not switch it back on.
        SetCharacterControllable(false);
        yield return new WaitForSeconds(delay);

        // Saved before reparenting so RemoveFromLadder can return the player to the same world
        // pose.
        oldPos = transform.position;
        oldRot = transform.rotation;

        transform.parent = LadderPoint;
        // Root motion and gravity are turned off so neither pulls the player away from the ladder
        // point.
        anim.applyRootMotion = false;
        rigidBodyPlayer.useGravity = false;

        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

        yield return new WaitForSeconds(0.5f);

        // The snap is repeated after 0.5 s, overriding any movement in between.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;

    }

    public IEnumerator RemoveFromLadder(float delay)
    {

        yield return new WaitForSeconds(delay);


        // Unparents first, so the restored pose is applied in world space.
        transform.parent = null;
        anim.applyRootMotion = true;
        transform.position = oldPos;
        transform.rotation = oldRot;
        rigidBodyPlayer.useGravity = true;
    }

    /// <summary>
    /// Disables the collider and gravity, zeroes the velocity and plays the call animation.
    /// ResetCallElevator restores each of these after 1 s.
    /// </summary>
    public void CallElevator()
    {
        colliderPlayer.enabled = false;
        rigidBodyPlayer.useGravity = false;
        SetCharacterControllable(false);
        anim.applyRootMotion = false;
        anim.SetBool("bCallElevator", true);

        rigidBodyPlayer.velocity = new Vector3(0, 0, 0);
        
        Invoke("ResetCallElevator", 1f);
    }

    public void FreezeInsideElevator()
    {
        SetCharacterControllable(false);
        // Kinematic, so physics does not push the body while it rides as a child of Elevator.
        rigidBodyPlayer.isKinematic = true;
        transform.parent = Elevator;
    }

    public void UnFreezeInsideElevator()
    {
        SetCharacterControllable(true);
        rigidBodyPlayer.isKinematic = false;
        // Detaches without restoring any earlier position, so the player stays wherever the
        // elevator left it.
        transform.parent = null;
    }

    /// <summary>
    /// Input is off for 2 s in total: the animator bool is held for 0.5 s, then there is a further
    /// 1.5 s wait.
    /// </summary>
    public void Drink()
    {
        SetCharacterControllable(false);
        anim.SetBool("bDrinking", true);
        StartCoroutine(FinishDrinking());
    }

    IEnumerator FinishDrinking()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("bDrinking", false);

        yield return new WaitForSeconds(1.5f);

        SetCharacterControllable(true);
    }

    /// <summary>
    /// Leaves player control as it is. The collider and gravity return 4 s later in
    /// ResetGangwayNet.
    /// </summary>
    public void FixGangway()
    {
        anim.SetBool("bFixingGangway", true);
        colliderPlayer.enabled = false;
        rigidBodyPlayer.useGravity = false;

        StartCoroutine(ResetGangwayNet());
    }

    IEnumerator ResetGangwayNet()
    {
        yield return new WaitForSeconds(0.5f);
        anim.SetBool("bFixingGangway", false);

        yield return new WaitForSeconds(3.5f);
        colliderPlayer.enabled = true;
        // Velocity is cleared before gravity comes back, then AccomodationLadderController carries
        // on the sequence.
        rigidBodyPlayer.velocity = new Vector3(0, 0, 0);
        rigidBodyPlayer.useGravity = true;

        AccomodationLadderController.instance.FixAccomodationLadder();
    }
    void ResetCallElevator()
    {
        anim.applyRootMotion = true;
        colliderPlayer.enabled = true;
        rigidBodyPlayer.useGravity = true;
        SetCharacterControllable(true);
        anim.SetBool("bCallElevator", false);
    }

    /// <summary>
    /// MoveInstantlyTo re-enables control, so disabling it afterwards leaves the player frozen at
    /// the new point.
    /// </summary>
    public void GoToStorageRoom()
    {
        MoveInstantlyTo(CharacterManager.instance.startPoints[2]);
        SetCharacterControllable(false);
    }

    public void GoToEngineRoom()
    {
        // Index 10 is used for both the start point and the Z lane. The player ends up
        // controllable.
        MoveInstantlyTo(CharacterManager.instance.startPoints[10]);
        SetCharacterControllable(false);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[10]);
        SetCharacterControllable(true);
        
    }

    public void GoToFreezerRoom()
    {
        MoveInstantlyTo(CharacterManager.instance.startPoints[12]);
        SetCharacterControllable(false);
    }

    /// <summary>
    /// Paired with AddCollidersAndGravity around each scripted climb, so the animation is not
    /// blocked or pulled down by physics.
    /// </summary>
    void RemoveCollidersAndGravity()
    {
       
        colliderPlayer.enabled = false;
        rigidBodyPlayer.useGravity = false;
    }

    void AddCollidersAndGravity()
    {
        
        colliderPlayer.enabled = true;
        rigidBodyPlayer.useGravity = true;
    }
    
    public void EngineRoom_MoveToPlatform()
    {
        StartCoroutine(StartEngineRoom_MoveToPlatform());
    }

    IEnumerator StartEngineRoom_MoveToPlatform()
    {
        // Order matters: MoveInstantlyTo turns control on, so it must come before the disabling
        // calls. The final MoveInstantlyTo hands control back at the top.
        MoveInstantlyTo(CharacterPoint_GoUp_StartPoint);
        SetCharacterControllable(false);
        RemoveCollidersAndGravity();
        anim.SetBool("bClimbingUpEngineRoom", true);
        SequenceManager.instance.PlaySequence(SequenceScene011Type.PlayerGoToPlatform);
        yield return new WaitForSeconds(timeToPlatform);
        anim.SetBool("bClimbingUpEngineRoom", false);
        MoveInstantlyTo(CharacterPoint_GoUp);
        AddCollidersAndGravity();
    }

    public void EngineRoom_BackToGroundLeft()
    {
        StartCoroutine(StartEngineRoom_BackToGroundLeft());
    }

    
    IEnumerator StartEngineRoom_BackToGroundLeft()
    {
        // Same steps as the climb up, including the same sequence type, but with the down
        // animation and ending at the left point.
        MoveInstantlyTo(CharacterPoint_GoDown_StartPoint);
        SetCharacterControllable(false);
        RemoveCollidersAndGravity();
        anim.SetBool("bClimbingDownEngineRoom", true);
        SequenceManager.instance.PlaySequence(SequenceScene011Type.PlayerGoToPlatform);
        yield return new WaitForSeconds(timeToPlatform);
        anim.SetBool("bClimbingDownEngineRoom", false);
        MoveInstantlyTo(CharacterPoint_GoDown_Left);
        AddCollidersAndGravity();
    }

    public void EngineRoom_BackToGroundRight()
    {
        StartCoroutine(StartEngineRoom_BackToGroundRight());
    }
    
    IEnumerator StartEngineRoom_BackToGroundRight()
    {
        // Same as the left descent, but it starts at CE_GoDown_StartPoint and ends at the right
        // point.
        MoveInstantlyTo(CE_GoDown_StartPoint);
        SetCharacterControllable(false);
        RemoveCollidersAndGravity();
        anim.SetBool("bClimbingDownEngineRoom", true);
        SequenceManager.instance.PlaySequence(SequenceScene011Type.PlayerGoToPlatform);
        yield return new WaitForSeconds(timeToPlatform);
        anim.SetBool("bClimbingDownEngineRoom", false);
        MoveInstantlyTo(CharacterPoint_GoDown_Right);
        AddCollidersAndGravity();
    }

    public void GoBackToLvl01Stairways()
    {
        // MoveInstantlyTo already restores control, so the following call changes nothing.
        MoveInstantlyTo(CharacterManager.instance.Lvl02_Stairway_Point);
        SetCharacterControllable(true);
    }
    
    public void GoToMusterStation()
    {
        SetCharacterControllable(false);
        // Index 3 selects both the start point and the Z lane.
        MoveInstantlyTo(CharacterManager.instance.startPoints[3]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[3]);
        SetCharacterControllable(true);
    }

    public void GoBackToAlleywayLvl01()
    {
        SetCharacterControllable(false);
        // Uses the Z lane at index 1, the same one Lvl03GoBackToAlleyway uses.
        MoveInstantlyTo(CharacterManager.instance.GoBackPoint_Alleyway_Lvl01);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[1]);
        SetCharacterControllable(true);
    }

    public void GoBackToAlleywayLvl00()
    {
        SetCharacterControllable(false);
        // Both level 00 return paths use Z lane 9, as Lvl011GoBackToAlleyway does.
        MoveInstantlyTo(CharacterManager.instance.GoBackPoint_Alleyway_Lvl00);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[9]);
        SetCharacterControllable(true);
    }

    public void GoBackToAlleywayFromFreezer()
    {
        SetCharacterControllable(false);
        MoveInstantlyTo(CharacterManager.instance.GoBackPoint_Freezer_Lvl00);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[9]);
        SetCharacterControllable(true);
    }


    public void PlayerFallDown()
    {
        // Control, collider and gravity stay off. RestartLevel reloads the level about 2.5 s
        // later.
        PlayerProfile.NumTimeDeath++;

        SetCharacterControllable(false);
        GetComponent<Collider>().enabled = false;
        rigidBodyPlayer.useGravity = false;
        rigidBodyPlayer.velocity = Vector3.zero;
        anim.SetBool("Fall", true);
        // Fall is pulsed for 0.1 s so the animator sees it once.
        Invoke("ResetFall", 0.1f);
        StartCoroutine(RestartLevel());
    }

    void ResetFall()
    {
        anim.SetBool("Fall", false);
    }

    /// <summary>
    /// Turns off the collider and gravity, deducts 500 score with the freezer room message keys and
    /// stops the music. Unlike the other death paths, it does not start RestartLevel.
    /// </summary>
    public void FreezedAndDead()
    {
        colliderPlayer.enabled = false;
        rigidBodyPlayer.useGravity = false;
        PlayerProfile.NumTimeDeath++;

        ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_FreezerRoom", 
            "ID_DA_Wrong_FreezerRoom_Suggestion", string.Empty, false);

        anim.SetBool("bFreeze", true);
        SoundManager.instance.StopMusic();
    }

    public void MakePlayerDead()
    {
        // Leaves the collider, gravity and control as they are. The level restart covers the rest.
        PlayerProfile.NumTimeDeath++;
        PlayerProfile.HealthLow = false;
        anim.SetBool("Dead", true);
        Invoke("ResetDead", 0.1f);
        SoundManager.instance.StopMusic();
        StartCoroutine(RestartLevel());
    }

    /// <summary>
    /// After 2 s it fades out and resets health, compliance and reputation to 5. After another 0.5
    /// s it starts the asynchronous level restart.
    /// </summary>
    IEnumerator RestartLevel()
    {
        yield return new WaitForSeconds(2f);
        FadeManager.instance.FadeOut();

        // Reset Health Points
        PlayerProfile.HealthPoints = 5;
        PlayerProfile.CompliancePoints = 5;
        PlayerProfile.ReputationPoints = 5;

        yield return new WaitForSeconds(0.5f);
        LoadingBox.instance.StartRestartLevelAsync();
    }


 
    public void StartLifeboatDrill()
    {
        SetCharacterControllable(false);

        // Assigning only FreezeRotation clears any position constraint, so the player can leave
        // its Z lane during the drill. EndLifeboatDrill puts FreezePositionZ back.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

        transform.position = CharacterManager.instance.startPoints[4].position;
        transform.rotation = CharacterManager.instance.startPoints[4].rotation;
        // UpdateLifeboatDrill turns toward this stair point on each step. Touching the stair
        // collider starts the climb in OnCollisionEnter.
        destPoint = CharacterManager.instance.CharacterPoint_005_LifeboatStation_Stair.position;
        bLifeBoatDrill = true;
    }

    /// <summary>
    /// Unlike the lifeboat drill, this does not teleport first. It steers from wherever the player
    /// stands.
    /// </summary>
    public void StartBallastTankDrill()
    {
        SetCharacterControllable(false);

        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

        destPoint = CharacterManager.instance.CharacterPoint_014_BallastTank.position;
        bBallastTankDrill = true;
    }

    public void DisableAIControl()
    {
        bAIControl = false;
    }

    public void EndLifeboatDrill()
    {
        SetCharacterControllable(true);
        bLifeBoatDrill = false;
        anim.SetBool("bClimbLifeboatStation", false);
        // Teleporting back to start point 4 re-enables control and cancels AI steering.
        MoveInstantlyTo(CharacterManager.instance.startPoints[4]);
        // Restores the Z lock cleared when the drill started.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
                                                RigidbodyConstraints.FreezeRotation;

        PlayerProfile.LifeboatDrillFinished = true;
        FireAlarmParticleController.instance.StopEmit();
        GlobalVariables.bResetMusterPanel = true;
        
    }

    public void EndBallastTankDrill()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ |
                                                RigidbodyConstraints.FreezeRotation;

        // MoveInstantlyTo runs after the constraints are set, so the teleport happens with the Z
        // lock already in place.
        MoveInstantlyTo(CharacterManager.instance.startPoints[15]);
        SetCharacterControllable(true);
        bBallastTankDrill = false;
        

    }

    int callbackDialogBoxLifeboatDrill(bool val)
    {
        FadeManager.instance.FadeIn();
        return 0;
    }
    void UpdateBallastTankDrill()
    {
        // Within 1 unit, steering stops, but the speed parameter keeps its last value. The drill
        // ends only through EndBallastTankDrill.
        float dist = Vector3.Distance(destPoint, transform.position);
        if (dist >= 1.0f)
        {
            Vector3 dirToNext = destPoint - transform.position;
            dirToNext.Normalize();

            // Target speed 1 with a 2 s damp time gives a slow walk-up. The turn rate is 2 ×
            // deltaTime instead of turnSmoothing.
            anim.SetFloat(hash.speedFloat, 1, 2f, Time.deltaTime);
            Vector3 newDirXZ = new Vector3(dirToNext.x, 0, dirToNext.z);
            Quaternion targetRotation = Quaternion.LookRotation(newDirXZ, Vector3.up);
            Quaternion newRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, targetRotation, 2f * Time.deltaTime);
            GetComponent<Rigidbody>().MoveRotation(newRotation);
        }
    }
    void UpdateLifeboatDrill()
    {
        float dist = Vector3.Distance(destPoint, transform.position);
        // Same steering as the ballast tank drill. The stair collision, not this check, starts the
        // climb.
        if (dist >= 1.0f)
        {
            Vector3 dirToNext = destPoint - transform.position;
            dirToNext.Normalize();
            
            anim.SetFloat(hash.speedFloat, 1, 2f, Time.deltaTime);
            Vector3 newDirXZ = new Vector3(dirToNext.x, 0, dirToNext.z);
            Quaternion targetRotation = Quaternion.LookRotation(newDirXZ, Vector3.up);
            Quaternion newRotation = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, targetRotation, 2f * Time.deltaTime);
            GetComponent<Rigidbody>().MoveRotation(newRotation);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Each tagged point disables its own collider on first contact, so it triggers only once
        // per run.
        if (collision.collider.tag == "Point_Lifeboat_Stair")
        {
            collision.collider.enabled = false;
            if (GlobalVariables.bShowDebug) 
            {
                Debug.Log("Climbing stair Now");
            }
            // The speed is set without damping, so walking stops at once before the climb starts.
            anim.SetFloat(hash.speedFloat, 0);
            anim.SetBool("bClimbLifeboatStation", true);
        }
        else if (collision.collider.tag == "Point_Lifeboat_Stair_End")
        {
            collision.collider.enabled = false;
            anim.SetBool("bClimbLifeboatStation", false);
        }
        else if (collision.collider.tag == "Point_Lifeboat_Stair_End")
        {
            collision.collider.enabled = false;
            anim.SetFloat(hash.speedFloat, 0);
        }
    }

    void ResetDead()
    {
        anim.SetBool("Dead", false);
    }


    public void PickupHighItemWithoutLadder()
    {
        // Enables the capsule and makes the body kinematic for the climb. ResetKinematic undoes
        // the kinematic state after 3 s.
        CapsuleCollider capsCollider = GetComponent<CapsuleCollider>();
        capsCollider.enabled = true;

        Rigidbody physics = GetComponent<Rigidbody>();
        physics.isKinematic = true;

        if (GlobalVariables.bShowDebug)
        {
            Debug.Log("Climbing without ladder");
        }

        anim.SetBool("bClimbWithoutLadder", true);
        Invoke("ResetClimb", 0.1f);
        Invoke("ResetKinematic", 3f);

        // The first warning line is formatted with the player's nickname.
        string text01 = string.Format(Localisation.instance.GetText("ID_Warning_UseLadder_01"), PlayerProfile.Nickname);
        string text02 = Localisation.instance.GetText("ID_Warning_UseLadder_02");

        string[] texts = { text01, text02 };
        // Both expression entries hold the enum's default value.
        ExpressionType[] exTypes = new ExpressionType[2];
        bool[] bVoices = { false, true };

        // Shows the two lines for 6 s. When the dialog invokes callBackDialogBox, the screen fades
        // and the level restarts 0.5 s later.
        DialogBox_Cabin.instance.ShowWithTexts(texts, 6.0f, exTypes, bVoices, callBackDialogBox);
   
    }

    void ResetKinematic()
    {
        Rigidbody physics = GetComponent<Rigidbody>();
        physics.isKinematic = false;

        CapsuleCollider capsCollider = GetComponent<CapsuleCollider>();
        // Also sets the capsule height to 1.0 and turns root motion off. Neither is restored in
        // the shown code.
        capsCollider.height = 1.0f;
        
        anim.applyRootMotion = false;
    }

    void ResetClimb()
    {
        anim.SetBool("bClimbWithoutLadder", false);
    }

     int callBackDialogBox(bool val)
     {
         // Ignores val. Every answer leads to the fade and restart.
         FadeManager.instance.FadeOut();
         Invoke("RetryGame", 0.5f);

         return 0;
     }

    public void GoToLvl03WithStairs()
    {
        // Control is left on, as MoveInstantlyTo sets it.
        MoveInstantlyTo(CharacterManager.instance.startPoints[7]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[7]);
    }

    public void GoToLvl02WithStairs()
    {
        // Uses Z lane 6, while the matching level 03 path uses lane 7.
        MoveInstantlyTo(CharacterManager.instance.CharacterPoint_007_Stair);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[6]);
    }

    public void GoDownBallastTank() 
    {
        SetCharacterControllable(false);
        MoveInstantlyTo(CharacterManager.instance.startPoints[15]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[15]);
        // Disables control and then re-enables it, so the player ends controllable at start point
        // 15.
        SetCharacterControllable(true);
    }

    void RetryGame()
    {
        LoadingBox.instance.StartRestartLevelAsync();
    }
    
    // Accomodation Level 1

    public void GoInsideElevator()
    {
        // Uses sideways AI steering from MoveTo. The player reaches the point over several physics
        // steps instead of teleporting.
        MoveTo(CharacterManager.instance.startPoints[5]);
    }

    public void FromElevatorGoBackToAlleyway00()
    {
        MoveTo(CharacterManager.instance.ElevatorPoint_AlleywayLvl00);
    }

    public void FromElevatorGoBackToAlleyway01()
    {
        MoveTo(CharacterManager.instance.ElevatorPoint_AlleywayLvl01);
    }

    public void FromElevatorGoBackToAlleyway02()
    {
        MoveTo(CharacterManager.instance.ElevatorPoint_AlleywayLvl02);
    }
    // Level 11

    public void GoInsideBrokenElevator()
    {
        // Coroutine timeline: face the fixed yaw, wait 0.5 s, walk for 1 s, then scream and fall,
        // then the hit sound and fade. After another 1 s: a score penalty, then MakePlayerDead.
        // bMovingToBrokenElevator is not cleared, so input stays blocked until the level restarts.
        StartCoroutine(AnimateBrokenElevator());
        

    }

    IEnumerator AnimateBrokenElevator()
    {
        bMovingToBrokenElevator = true;
        // localRotation is relative to any current parent, not world space.
        transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
        SetCharacterControllable(false);
        yield return new WaitForSeconds(0.5f);
        // The speed is set without damping, so the walk starts at once.
        anim.SetFloat(hash.speedFloat, 1f);
        yield return new WaitForSeconds(1f);

        SoundManager.instance.PlaySFX(SFXType.SFX_Screaming, Vector3.zero, 1f);
        anim.SetBool("FallFromElevator", true);
        // Root motion is turned off so the fall animation does not move the body.
        anim.applyRootMotion = false;
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("FallFromElevator", false);

        yield return new WaitForSeconds(0.5f);
        SoundManager.instance.PlaySFX(SFXType.SFX_FallAndHit, Vector3.zero, 1f);
        FadeManager.instance.FadeOut();
        anim.SetFloat(hash.speedFloat, 0f);
        yield return new WaitForSeconds(1f);
        // Resets the electric shock counter before the score penalty and the death.
        PlayerProfile.NumElectricShock = 0;
        ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_Elevator_Falldown", 
            "ID_DA_Wrong_Elevator_Falldown_Suggestion", string.Empty, false);
        MakePlayerDead();
    }

    

    public void Lvl03GoBackToAlleyway()
    {
        SetCharacterControllable(false);
        MoveInstantlyTo(CharacterManager.instance.startPoints[1]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[1]);
        // Returns the camera to its normal mode before control is handed back.
        CameraController.instance.GoBackToNormal();
        SetCharacterControllable(true);
    }

    public void Lvl07GoToSmokeRoom()
    {
        SetCharacterControllable(false);
        // Leaves control off and moves the camera to the fire room view.
        MoveInstantlyTo(CharacterManager.instance.CharacterPoint_007_FireRoom);
        CameraController.instance.GoToPosition(CharacterManager.instance.CamPoint_007_FireRoom);
    }

    public void Lvl011GoBackToAlleyway()
    {
        // Shares Z lane 9 with the level 00 return paths.
        MoveInstantlyTo(CharacterManager.instance.startPoints[9]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[9]);
    }
    // Scene 13
    public void GoToMainDeck()
    {
        // Index 14 selects both the start point and the Z lane.
        MoveInstantlyTo(CharacterManager.instance.startPoints[14]);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[14]);

        if (GlobalVariables.bShowDebug) 
        {
            Debug.Log("Going to main deck : " + 14 + " : " + 
                      CharacterManager.instance.startPoints[14].transform.position);
        }
    }

    public void GoBackToAftDeck()
    {
        SetCharacterControllable(false);
        // Uses Z lane 13 at the ballast tank exit point and ends with control on.
        MoveInstantlyTo(CharacterManager.instance.CharacterPoint_014_BallastTankExit);
        SetPositionZ(CharacterManager.instance.PlayerZPositions[13]);
        SetCharacterControllable(true);
    }

}
