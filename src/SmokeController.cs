/*
 * Drives a looping smoke particle effect that is stopped at Awake; StartEmit fast-forwards it so
 * the smoke looks already built up when it starts playing.
 */
using UnityEngine;

public class SmokeController : MonoBehaviour {

	public ParticleSystem particleSystem;

	private static SmokeController s_Instance = null;
	public static SmokeController instance {
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = GameObject.FindObjectOfType (typeof(SmokeController)) as SmokeController;
				
				if (s_Instance == null) {
					Debug.Log("Could not locate an SmokeController object. \n You have to have exactly one SmokeController in the scene.");
				}
			}
			return s_Instance;
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit () {
		s_Instance = null;
	}

	void Awake()
	{
		// Stopping children too keeps the whole effect idle until StartEmit.
		particleSystem.Stop(true);
	}

	public void StartEmit()
	{
		particleSystem.loop = true;
		// Pre-simulates 10 seconds, children included, so the effect starts as if it had been
		// running that long rather than from nothing.
		particleSystem.Simulate(10f, true);
		particleSystem.Play(true);
	}

	public void StopEmit()
	{
		particleSystem.loop = false;
		particleSystem.Stop(true);
	}

}
