/*
 * Controls an inspector who is hidden once PlayerProfile.PSCExamPassed is set. IncreaseAngryLevel
 * plays steam puffs and one of four random anger values, reset after a second. MakeSleep takes
 * control from the player and walks him to transPoint01. On arrival he turns toward transPoint02
 * and, 4 seconds later, hands control back and deactivates. Hide fades his shared material to
 * clear.
 */
using UnityEngine;
using System.Collections;

public class Inspector : MonoBehaviour {

	Animator anim;

	[Space(10)]
	public Material matInspector;

	[Space(10)]
	public GameObject triggerPoint;
	public GameObject colliderPoint;
	public Transform transPoint01;
	public Transform transPoint02;

	public Transform particlePoint01;
	public Transform particlePoint02;

	public Collider collider;

	Vector3 destPoint;
	DoneHashIDs hash;

	float curAngryLevel = 0;


	static Inspector s_Instance = null;
	public static Inspector instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(Inspector)) as Inspector;
				if (s_Instance == null ) {
					Debug.Log ("Could not locate an Inspector object. \n You have to have exactly one Inspector in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	void Awake() {
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();
		anim.SetLayerWeight(1, 1f);
		// matInspector is a shared material asset, so the shader set here and in Hide applies to
		// every renderer using it. Awake puts back the opaque shader that Hide swaps out.
		matInspector.shader = Shader.Find ("Anima/Lit/Opaque/DiffuseFake (Texture)");
		destPoint = Vector3.zero;

		if (PlayerProfile.PSCExamPassed) {
			collider.enabled = false;
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so indices 0 to 3 each pick one of
	/// these four values.
	/// </summary>
	float[] angryLevels = { 0.8f, 1.6f, 2.4f, 3.2f };

	public void IncreaseAngryLevel() {

		PoolObject steam01 = SpawnManager.instance.SpawnParticle_SteamOneTime (particlePoint01.position, 3.0f);
		// Parenting and zeroing local position keeps each puff attached to its point as the
		// inspector moves.
		steam01.transform.parent = particlePoint01;
		steam01.transform.localPosition = Vector3.zero;

		PoolObject steam02 = SpawnManager.instance.SpawnParticle_SteamOneTime (particlePoint02.position, 3.0f);
		steam02.transform.parent = particlePoint02;
		steam02.transform.localPosition = Vector3.zero;

		anim.applyRootMotion = false;
		anim.SetFloat ("AngryLevel", angryLevels [Random.Range (0, angryLevels.Length)]);

		Invoke ("ResetAngryLevel", 1f);
	}

	public void ReduceAngryLevel() {
		// Scheduled 0.5 s out, this reset lands before the 1 s one from IncreaseAngryLevel when
		// both are pending.
		Invoke ("ResetAngryLevel", 0.5f);
	}

	void ResetAngryLevel() {
		anim.SetFloat ("AngryLevel", 0);
	}

	void SetAngryLevel(float val) {
		anim.SetFloat(hash.angryLevelFloat, curAngryLevel, val, Time.deltaTime);

		curAngryLevel = val;
	}

	void FixedUpdate() {

		// Vector3.zero marks no target, so a target at the world origin would also leave him idle.
		if (destPoint == Vector3.zero) {
			return;
		}

		float distance = Vector3.Distance (destPoint, transform.position);

		anim.applyRootMotion = true;

		if (distance >= 1f) {
			Vector3 desiredDirection = destPoint - transform.position;
			desiredDirection.Normalize ();

			anim.SetFloat(hash.speedFloat, 1f, 2f, Time.deltaTime);

			Vector3 newDir = new Vector3 (desiredDirection.x ,0, desiredDirection.z);
			Quaternion newRotation = Quaternion.LookRotation(newDir, Vector3.up);
			Quaternion rot = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, newRotation, 2 * Time.deltaTime);

			GetComponent<Rigidbody>().MoveRotation(rot);

		} else {
			destPoint = transPoint02.position;
			StartCoroutine (MakeDisappear ());
		}
	}

	IEnumerator MakeDisappear() {
		yield return new WaitForSeconds (4f);
		PlayerController.instance.SetCharacterControllable (true);

		collider.enabled = false;
		gameObject.SetActive (false);
	}

	void ResetQuestionPass() {
		anim.SetBool ("bQuestionsPassed", false);
	}

	public void MakeSleep() {
		PlayerController.instance.SetCharacterControllable (false);
		destPoint = transPoint01.position;
	}

	void Hide() {
		triggerPoint.SetActive (false);
		colliderPoint.SetActive (false);

		// The transparent shader lets the alpha fall from 1 to 0 over 1 second through
		// onColorUpdate.
		matInspector.shader = Shader.Find ("Transparent/Diffuse");
		LeanTween.value (gameObject, new Color(1,1,1,1), new Color(0,0,0,0), 1f).setOnUpdate (onColorUpdate);
	}

	void onColorUpdate( Color val ) {
		matInspector.color = val;
	}
}
