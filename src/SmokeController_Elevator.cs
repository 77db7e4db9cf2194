/*
 * Starts and stops the elevator's smoke particles through a lazily found singleton; unlike
 * SmokeController, it does no pre-simulation and no stop at Awake.
 */
using UnityEngine;

public class SmokeController_Elevator : MonoBehaviour {

	public ParticleSystem particleSystem;

	private static SmokeController_Elevator s_Instance = null;
	public static SmokeController_Elevator instance {
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = GameObject.FindObjectOfType (typeof(SmokeController_Elevator)) as SmokeController_Elevator;
				
				if (s_Instance == null) {
					Debug.Log("Could not locate an SmokeController_Elevator object. \n You have to have exactly one SmokeController_Elevator in the scene.");
				}
			}
			return s_Instance;
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit () {
		s_Instance = null;
	}

	public void StartEmit()
	{
		particleSystem.Play(true);
		// After Play, the emission rate is set to 100 particles per second each time StartEmit
		// runs.
		particleSystem.emissionRate = 100f;
	}

	public void StopEmit()
	{
		// Uses the argument-less Stop overload.
		particleSystem.Stop();
	}

}
