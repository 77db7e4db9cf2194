using UnityEngine;

/// <summary>
/// The player in the ending scene: he walks home with his girlfriend, or stands disappointed.
/// </summary>
public class PlayerControllerEnding : MonoBehaviour
{
	public	Transform	transHome;

	private	Animator	anim;
	private	bool		bGoingHome = false;


	#region Singleton
	private static PlayerControllerEnding s_Instance = null;

	public static PlayerControllerEnding instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (PlayerControllerEnding)) as PlayerControllerEnding;
				if (s_Instance == null)
					Debug.Log("Could not locate an PlayerControllerEnding object. \n You have to have exactly one PlayerControllerEnding in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	void FixedUpdate()
	{
		if (!bGoingHome)
			return;

		// As with the girlfriend, the walk itself comes from the animation.
		anim.SetFloat("Speed", 1f, 1f, Time.deltaTime);
	}

	/// <summary>
	/// Faces home on the ground plane and starts walking.
	/// </summary>
	public void GoHomeWithGirlfriend()
	{
		Vector3 desiredDirection = transHome.position - transform.position;
		transform.rotation = Quaternion.LookRotation(new Vector3(desiredDirection.x, 0, desiredDirection.z), Vector3.up);

		bGoingHome = true;
	}

	public void MakeDisappointment()
	{
		anim.SetBool("bDisappointed", true);
	}
}
