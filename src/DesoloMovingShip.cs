/*
 * Pushes the Rigidbody along its own negative Y axis with a constant force every physics step.
 */
using UnityEngine;

public class DesoloMovingShip : MonoBehaviour {

	Rigidbody rBody;
	
	void Start () {
		rBody = GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () {
		rBody.AddRelativeForce(new Vector3(0f,-2f,0f));
	}
	
}
