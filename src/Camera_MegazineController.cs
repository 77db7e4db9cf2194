using UnityEngine;

/// <summary>
/// The close-up camera that shows the open book. It is turned off while a dialogue or a form
/// covers the book and on again afterwards.
/// </summary>
public class Camera_MegazineController : MonoBehaviour
{
	public	Camera	cam;


	#region Singleton
	private static Camera_MegazineController s_Instance = null;

	public static Camera_MegazineController instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (Camera_MegazineController)) as Camera_MegazineController;
				if (s_Instance == null)
					Debug.Log("Could not locate an Camera_MegazineController object. \n You have to have exactly one Camera_MegazineController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public void DisableCamera(float delay)
	{
		Invoke("TurnOffCamera", delay);
	}

	/// <summary>
	/// Also drops a pending turn-off, so the book stays in view.
	/// </summary>
	public void EnableCamera()
	{
		CancelInvoke("TurnOffCamera");
		cam.enabled = true;
	}

	/// <summary>
	/// Brings the camera onto the book once the book menu has slid in.
	/// </summary>
	public void ApplyCameraPosition(float delay)
	{
		Invoke("EnableCamera", delay);
	}

	void TurnOffCamera()
	{
		cam.enabled = false;
	}
}
