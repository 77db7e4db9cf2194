/*
 * Broadcasts each 3D click on the floor as OnNextPointReceived, carrying its touch position.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	private void ClickedOnObject3D(TouchInfo3D touchInfo)
	{
		Messenger<Vector3>.Invoke("OnNextPointReceived", touchInfo.touchPos);
	}
}
