/*
 * Rebroadcasts each 3D click on this object as OnDesklightClicked, carrying the touch position.
 */
using UnityEngine;

public class DeskLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	private void ClickedOnObject3D(TouchInfo3D touchInfo)
	{
		Messenger<Vector3>.Invoke("OnDesklightClicked", touchInfo.touchPos);
	}
}
