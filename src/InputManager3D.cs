using UnityEngine;

/// <summary>
/// Turns screen touches into messages for the 3D world. A press on an object sends it
/// "ClickedOnObject3D"; on release it gets "ExitOnObject3D" if the touch is still on it, else
/// "CancelledOnScreen3D". Every release also tells all listeners "CancelledOnScreen3D" (and
/// "CancelledOnScreen"): walking, arrows, info tips and wire drags end with the touch, and tutorial
/// pages advance on it.
/// </summary>
public class InputManager3D : MonoBehaviour
{
	public	Camera		cam;
	public	Camera		cam2D;

	private	GameObject		objTouched;
	private	TouchInfo3D		touchInfo = new TouchInfo3D();


	#region Singleton
	private static InputManager3D s_Instance = null;

	public static InputManager3D instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (InputManager3D)) as InputManager3D;
				if (s_Instance == null)
					Debug.Log("Could not locate an InputManager3D object. \n You have to have exactly one InputManager3D in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Update()
	{
		// A release is handled before a new press that comes in the same frame.
		if (Input.GetMouseButtonUp(0))
		{
			if (objTouched)
			{
				if (RaycastObject() == objTouched)
					objTouched.SendMessage("ExitOnObject3D", SendMessageOptions.DontRequireReceiver);
				else
					objTouched.SendMessage("CancelledOnScreen3D", touchInfo, SendMessageOptions.DontRequireReceiver);
			}
			objTouched = null;

			Messenger<TouchInfo3D>.Invoke("CancelledOnScreen3D", touchInfo);
			Messenger<TouchInfo>.Invoke("CancelledOnScreen", new TouchInfo());
		}

		if (Input.GetMouseButtonDown(0))
		{
			touchInfo = new TouchInfo3D();
			objTouched = RaycastObject();

			if (objTouched)
			{
				if (GlobalVariables.bShowDebug)
					Debug.Log("Touched : " + objTouched.name);

				objTouched.SendMessage("ClickedOnObject3D", touchInfo, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// The object under the pointer, or null; the point hit is kept in touchInfo.
	/// </summary>
	GameObject RaycastObject()
	{
		RaycastHit hit;
		if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
		{
			touchInfo.touchPos = hit.point;
			return hit.collider.gameObject;
		}
		return null;
	}
}
