/*
 * Drives the girlfriend at the end: a 3-second kiss and a walk toward transHome. GoHome aims her
 * horizontally at the home point once. From then on FixedUpdate keeps easing the Speed parameter
 * toward 1 with 1-second damping and never re-aims or stops her.
 */
using UnityEngine;

public class GirlfriendControllerEnding : MonoBehaviour {
	
	Animator anim;
	public Transform transHome;
	Vector3 destPoint;

	bool bGoingHome = false;

	static GirlfriendControllerEnding s_Instance = null;
	public static GirlfriendControllerEnding instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(GirlfriendControllerEnding)) as GirlfriendControllerEnding;
				if (s_Instance == null ) {
					Debug.Log ("Could not locate an GirlfriendControllerEnding object. \n You have to have exactly one GirlfriendControllerEnding in the scene.");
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
		// The home position is taken once in Awake.
		destPoint = transHome.position;
	}

	void FixedUpdate() {
		if (!bGoingHome) {
			return;
		}

		anim.SetFloat("Speed", 1f, 1f, Time.deltaTime);
	}

	public void FirstTimeKiss() {
		anim.SetBool ("bKiss", true);

		Invoke ("EndKiss", 3f);
	}

	public void EndKiss() {
		anim.SetBool ("bKiss", false);
	}

	public void GoHome() {
		Vector3 desiredDirection = destPoint - transform.position;
		desiredDirection.Normalize ();

		Vector3 newDir = new Vector3 (desiredDirection.x ,0, desiredDirection.z);
		Quaternion newRotation = Quaternion.LookRotation(newDir, Vector3.up);

		transform.rotation = newRotation;

		bGoingHome = true;
	}
}
