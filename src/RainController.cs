/*
 * Scene singleton that switches a rain particle system on or off. Awake enables and plays it only
 * when PlayerProfile.SceneIndex is above 13, that is from 14 upward; otherwise it stops and
 * disables it. StartEmit and StopEmit toggle it later at runtime.
 */
using UnityEngine;

public class RainController : MonoBehaviour 
{
	public ParticleSystem particleSystem;
	private bool bActive;

	/// <summary>
	/// Singleton
	/// </summary>
	private static RainController s_Instance = null;
	public static RainController instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(RainController)) as RainController;
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an RainController object. \n You have to have exactly one RainController in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() 
	{
		s_Instance = null;		
	}

	// Use this for initialization
	void Awake () 
	{
		if(PlayerProfile.SceneIndex > 13)
		{
			particleSystem.gameObject.SetActive(true);
			particleSystem.Play (true);
		}
		else
		{
			particleSystem.Stop (true);
			particleSystem.gameObject.SetActive(false);
		}
	}

	public void StartEmit()
	{
		// bActive stops repeated StartEmit calls from replaying; Awake does not set it, so the
		// first StartEmit after an Awake-started rain still calls Play.
		if (!bActive) 
		{
			particleSystem.gameObject.SetActive (true);
			particleSystem.Play (true);
			bActive = true;
		}
	}

	public void StopEmit()
	{
		particleSystem.Stop (true);
		// Unlike StartEmit, stopping is not guarded and runs on every call.
		bActive = false;
		particleSystem.gameObject.SetActive (false);
	}
}
