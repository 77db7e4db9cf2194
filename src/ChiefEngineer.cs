/*
 * Runs the chief engineer's gear-up cutscene. PlayerProfile.CEBoilerSuitOn decides both whether
 * the six gear objects show and where the character stands. WearPPEItems takes control from the
 * player, adds a Rigidbody and sets bMoving. FixedUpdate then steers toward the first waypoint for
 * 1.5 seconds before handing off to GoToEngineControlRoom. That coroutine holds a climbing pose,
 * sets the suit flag through WearBoilerSuit, fades in and returns control to the player. Other
 * scripts reach it through the lazily found static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChiefEngineer : MonoBehaviour {

	Animator anim;
	DoneHashIDs hash;

	public Transform origPoint;
	public Transform PPEItemPoint;
	public Transform goDownPoint;
	public Transform EngineRoomPoint;
	public Transform EngineControlRoomPoint;

	public Transform[] wayPoints;
	public GameObject objBoilerSuit;
	public GameObject objHelmet;
	public GameObject objEarMuffs;
	public GameObject objSafetyGlasses;
	public GameObject objGloves;
	public GameObject objSafetyShoes;


	private Vector3 destPoint;
	int curPointIndex;
	bool bMoving = false;
	float elapsedTime;

	static ChiefEngineer s_Instance = null;
	public static ChiefEngineer instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(ChiefEngineer)) as ChiefEngineer;
				if (s_Instance == null ) {
					Debug.Log ("Could not locate an ChiefEngineer object. \n You have to have exactly one ChiefEngineer in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	public bool bTurnTowardsPlayer {
		get;
		set;
	}

	public void WearBoilerSuit() {
		PlayerProfile.CEBoilerSuitOn = true;
		CheckBoilerSuit ();
	}

	void Awake() {
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();

		// Layer 1 is given full weight so its animation is not blended away.
		anim.SetLayerWeight(1, 1f);

		// Running this in Awake restores the suit state saved in PlayerProfile each time the scene
		// loads.
		CheckBoilerSuit ();
		if (PlayerProfile.CEBoilerSuitOn) {
			anim.SetBool ("Gathering", false);
		}
	}

	private void CheckBoilerSuit() {
		if (PlayerProfile.CEBoilerSuitOn) {
			objBoilerSuit.SetActive (true);
			objHelmet.SetActive (true);
			objEarMuffs.SetActive (true);
			objSafetyGlasses.SetActive (true);
			objGloves.SetActive (true);
			objSafetyShoes.SetActive (true);

			transform.position = EngineControlRoomPoint.position;
			transform.rotation = EngineControlRoomPoint.rotation;
		} else {
			objBoilerSuit.SetActive (false);
			objHelmet.SetActive (false);
			objEarMuffs.SetActive (false);
			objSafetyGlasses.SetActive (false);
			objGloves.SetActive (false);
			objSafetyShoes.SetActive (false);

			transform.position = EngineRoomPoint.position;
			transform.rotation = EngineRoomPoint.rotation;
		}
	}

	/// <summary>
	/// Once bTurnTowardsPlayer is true, later calls return at once until the flag is cleared
	/// through its public setter.
	/// </summary>
	public void TurnTowardsPlayer() {

		if (bTurnTowardsPlayer) {
			return;
		}

		bTurnTowardsPlayer = true;

		if (GetComponent<Rigidbody> () != null) {
			GetComponent<Rigidbody> ().useGravity = true;
		}

		anim.SetBool ("TurnToward", true);

		// Turn back
		Invoke ("ResetTurn", 4);
	}

	public void WearPPEItems() {

		bMoving = true;

		PlayerController.instance.SetCharacterControllable (false);
		StartCoroutine (WearItems());
	}

	/// <summary>
	/// StartCoroutine runs this body up to its first yield immediately, so the Rigidbody exists
	/// before the next FixedUpdate calls GetComponent&lt;Rigidbody&gt;. Freezing X and Z rotation
	/// keeps the character upright while MoveRotation turns it about Y.
	/// </summary>
	IEnumerator WearItems() {

		Rigidbody body = (Rigidbody)gameObject.AddComponent(typeof(Rigidbody));
		body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

		yield return new WaitForSeconds (0.2f);

		destPoint = wayPoints [curPointIndex].position;

		anim.SetBool ("Walk", true);
		anim.SetBool ("Gathering", false);
	}

	/// <summary>
	/// The character stands at PPEItemPoint for 0.1 s, then WearBoilerSuit calls CheckBoilerSuit,
	/// which moves it again to EngineControlRoomPoint.
	/// </summary>
	IEnumerator GoToEngineControlRoom() {

		transform.position = goDownPoint.position;
		transform.rotation = goDownPoint.rotation;

		anim.SetBool ("Walk", false);

		anim.SetBool ("bClimbing", true);

		yield return new WaitForSeconds (3f);

		transform.position = PPEItemPoint.position;
		transform.rotation = PPEItemPoint.rotation;
		bMoving = false;

		anim.SetBool ("bClimbing", false);
		anim.SetBool ("StartIdle", true);
		anim.SetBool ("Walk", false);

		yield return new WaitForSeconds (0.1f);

		anim.SetBool ("StartIdle", false);

		WearBoilerSuit ();

		FadeManager.instance.FadeIn ();

		PlayerController.instance.SetCharacterControllable (true);
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step, so elapsedTime counts physics
	/// time. Turning lasts while elapsedTime is at most 1.5 s, then the climb sequence starts once
	/// because bMoving is cleared first.
	/// </summary>
	void FixedUpdate() {

		if (!bMoving) {
			return;
		}

		elapsedTime += Time.deltaTime;

		float distance = Vector3.Distance (destPoint, transform.position);

		if (elapsedTime <= 1.5f) {
			Vector3 desiredDirection = destPoint - transform.position;
			desiredDirection.Normalize ();

			// The speed parameter is damped toward 1 with a 2-second damp time rather than set
			// outright.
			anim.SetFloat(hash.speedFloat, 1f, 2f, Time.deltaTime);

			// Dropping the Y component keeps the facing horizontal, so a waypoint higher or lower
			// than the character does not tilt it.
			Vector3 newDir = new Vector3 (desiredDirection.x ,0, desiredDirection.z);
			Quaternion newRotation = Quaternion.LookRotation(newDir, Vector3.up);

			GetComponent<Rigidbody>().MoveRotation(newRotation);

		} else {
			bMoving = false;

			StartCoroutine (GoToEngineControlRoom ());
		}
	}

	void ResetTurn() {
		anim.SetBool ("TurnToward", false);
	}

	void ResetStartIdle() {
		anim.SetBool ("StartIdle", false);
	}
}
