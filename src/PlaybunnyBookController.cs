/*
 * Scene singleton that shows or hides its own GameObject from a saved PlayerProfile flag: hidden
 * when the flag is set, shown otherwise. Start applies this once; Check can be called again
 * whenever the flag changes.
 */
using UnityEngine;

public class PlaybunnyBookController : MonoBehaviour 
{
	/// <summary>
	/// Singleton
	/// </summary>
	private static PlaybunnyBookController s_Instance = null;
	public static PlaybunnyBookController instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(PlaybunnyBookController)) as PlaybunnyBookController;
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an PlaybunnyBookController object. \n You have to have exactly one PlaybunnyBookController in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() 
	{
		s_Instance = null;		
	}

	void Start () 
	{
		Check ();
	}

	public void Check()
	{
		if(PlayerProfile.PornReportedToCaptain)
		{
			gameObject.SetActive (false);
		}
		else
		{
			gameObject.SetActive (true);
		}
	}
}
