using UnityEngine;

/// <summary>
/// Game camera. It follows the player at the distance it starts with, closer when zoomed in, or
/// holds a fixed view point (desk, control box, any point) until GoBackToNormal.
/// </summary>
public class CameraController : MonoBehaviour
{
	public	Transform		deskViewPoint;
	public	Transform		controlBoxPoint;

	/// <summary>
	/// Share of the normal distance to the player kept when zoomed in.
	/// </summary>
	public	float			zoomFactor = 0.5f;
	public	float			speed = 4f;

	private	Transform		player;
	private	Transform		viewPoint;
	private	Vector3			offset;
	private	Quaternion		normalRotation;
	private	bool			bZoomed;


	#region Singleton
	private static CameraController s_Instance = null;

	public static CameraController instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (CameraController)) as CameraController;
				if (s_Instance == null)
					Debug.Log("Could not locate an CameraController object. \n You have to have exactly one CameraController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Start()
	{
		player = PlayerController.instance.transform;
		offset = transform.position - player.position;
		normalRotation = transform.rotation;
	}

	void LateUpdate()
	{
		Vector3 pos;
		Quaternion rot;

		if (viewPoint != null)
		{
			pos = viewPoint.position;
			rot = viewPoint.rotation;
		}
		else
		{
			pos = player.position + (bZoomed ? offset * zoomFactor : offset);
			rot = normalRotation;
		}

		transform.position = Vector3.Lerp(transform.position, pos, speed * Time.deltaTime);
		transform.rotation = Quaternion.Lerp(transform.rotation, rot, speed * Time.deltaTime);
	}

	public void GoBackToNormal()
	{
		viewPoint = null;
		bZoomed = false;
	}

	public void GoToDeskView()
	{
		GoToPosition(deskViewPoint);
	}

	public void GoToControlBox()
	{
		GoToPosition(controlBoxPoint);
	}

	public void GoToPosition(Transform point)
	{
		viewPoint = point;
	}

	public void ZoomInCamera()
	{
		bZoomed = true;
	}

	public void ZoomOutCamera()
	{
		bZoomed = false;
	}

	/// <summary>
	/// Taps on the world are off while a menu covers it.
	/// </summary>
	public void DisableInput()
	{
		InputManager3D.instance.enabled = false;
	}

	public void EnableInput()
	{
		InputManager3D.instance.enabled = true;
	}
}
