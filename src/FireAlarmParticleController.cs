/*
 * Starts and stops one scene ParticleSystem. The getter finds the component once and caches it; if
 * there is none, it logs a message and returns null.
 */
using UnityEngine;

/// <summary>
/// The flashing light of the fire alarm.
/// </summary>
public class FireAlarmParticleController : MonoBehaviour
{
	public	ParticleSystem	particleSystem;


	#region Singleton
	private static FireAlarmParticleController s_Instance = null;

	public static FireAlarmParticleController instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (FireAlarmParticleController)) as FireAlarmParticleController;
				if (s_Instance == null)
					Debug.Log("Could not locate an FireAlarmParticleController object. \n You have to have exactly one FireAlarmParticleController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public void StartEmit()
	{
		// Passing true also plays the system's child particle systems, and Stop(true) stops them
		// too.
		particleSystem.Play(true);
	}

	public void StopEmit()
	{
		particleSystem.Stop(true);
	}
}
