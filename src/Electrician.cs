/*
 * Walks an electrician to the object tagged ElectricalPanelFixPoint and plays a fixing animation
 * there. After 5 seconds a success dialog appears; its callback fades the screen, restores the
 * camera and player control, sets PlayerProfile.ElevatorFixed, refreshes the panel cover and
 * destroys the electrician. FixedUpdate never moves the position itself; it only sets the speed
 * parameter and the heading.
 */
using UnityEngine;
using System.Collections;

public class Electrician : MonoBehaviour {

	GameObject objPanelFixPoint;
	Vector3 destPoint;

	Animator anim;
	DoneHashIDs hash;
	bool bShowedFixingAnimation = false;

	bool bFixed = false;

	void Awake() {
		anim = GetComponent<Animator>();
		hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneHashIDs>();

		anim.SetLayerWeight(1, 1f);
		objPanelFixPoint = GameObject.FindGameObjectWithTag ("ElectricalPanelFixPoint");
		// The target is read once here, so moving the fix point later does not redirect the
		// electrician.
		destPoint = objPanelFixPoint.transform.position;
	}

	void FixedUpdate() {

		float distance = Vector3.Distance (destPoint, transform.position);

		if (distance >= 2f && !bShowedFixingAnimation) {

			Vector3 desiredDirection = destPoint - transform.position;
			desiredDirection.Normalize ();

			anim.SetFloat(hash.speedFloat, 1f, 2f, Time.deltaTime);

			Vector3 newDir = new Vector3 (desiredDirection.x ,0, desiredDirection.z);
			Quaternion newRotation = Quaternion.LookRotation(newDir, Vector3.up);
			// Lerp with factor 2 × deltaTime closes a fixed share of the remaining angle each
			// step. With a 0.02 s step, that is 4%, giving a gradual turn.
			Quaternion rot = Quaternion.Lerp(GetComponent<Rigidbody>().rotation, newRotation, 2 * Time.deltaTime);

			GetComponent<Rigidbody>().MoveRotation(rot);

		} else {
			anim.applyRootMotion = false;
			anim.SetFloat(hash.speedFloat, 0f);
			GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);

			if (!bShowedFixingAnimation) {
				if(GlobalVariables.bShowDebug) {
					Debug.Log ("Fixing the elevator.");
				}
				bShowedFixingAnimation = true;
				anim.SetBool ("bFixing", true);

				// Clearing bFixing after 0.2 s makes it a short pulse.
				Invoke ("ResetFixing", 0.2f);
				Invoke ("ShowSuccessAnimation", 5f);
			}
		}
	}

	void ResetFixing() {
		anim.SetBool ("bFixing", false);
	}

	void ShowSuccessAnimation() {
		anim.SetBool ("bFixing", false);
		anim.SetBool ("bFixed", true);

		string systemErrorDialog = Localisation.instance.GetText ("ID_Electrician_Dialog04");
		string[] dialogTexts = { systemErrorDialog };
		DialogBox_Cabin.instance.ShowWithTexts (dialogTexts, 0.5f, ExpressionType.Electrical_Engineer_Talk02, false, callBackSuccessDialog, true);
	}

	/// <summary>
	/// The int return is there so the method matches the callback type ShowWithTexts takes.
	/// </summary>
	int callBackSuccessDialog(bool val) {
		StartCoroutine (ElevatorFixedSequence ());
		return 0;
	}

	IEnumerator ElevatorFixedSequence() {

		// The 0.5 s wait lets the screen go dark before the camera switches back.
		FadeManager.instance.FadeOut ();
		yield return new WaitForSeconds (0.5f);

		CameraController.instance.GoBackToNormal ();
		yield return new WaitForSeconds (0.2f);

		FadeManager.instance.FadeIn ();
		yield return new WaitForSeconds (0.2f);

		PlayerController.instance.SetCharacterControllable (true);
		PlayerProfile.ElevatorFixed = true;
		ElectricPanelCover.instance.CheckPanelStatus ();

		Destroy (gameObject);
	}
}
