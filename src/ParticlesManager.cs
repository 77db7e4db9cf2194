/*
 * Scene singleton holding the water-gushing particle system. Stopping is delayed: a coroutine
 * waits the given number of seconds, then stops the system together with its children;
 * StartEmit_WaterGushing has an empty body.
 */
using UnityEngine;
using System.Collections;

public class ParticlesManager : MonoBehaviour 
{
	public ParticleSystem particleWaterGushing;
	
	/// <summary>
	/// Singleton
	/// </summary>
	private static ParticlesManager s_Instance = null;
	public static ParticlesManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ParticlesManager)) as ParticlesManager;
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an ParticlesManager object. \n You have to have exactly one ParticlesManager in the scene.");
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
	
	}

	public void StartEmit_WaterGushing()
	{
	}

	public void StopEmit_WaterGushing(float delay)
	{
		// Each call starts its own coroutine, so several pending stops can overlap.
		StartCoroutine (StopParticle_WaterGushing (delay));
	}

	IEnumerator StopParticle_WaterGushing(float delay)
	{
		yield return new WaitForSeconds (delay);
		particleWaterGushing.Stop (true);
	}
}
