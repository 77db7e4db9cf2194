/*
 * Scene singleton that ends or thickens a rain particle effect; stopping the rain also tweens the
 * directional light's intensity from 1 to 2 over one second through onLightUpdate.
 */
using UnityEngine;

public class EndingRainManager : MonoBehaviour 
{
	static EndingRainManager s_Instance = null;
	
	public static EndingRainManager instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(EndingRainManager)) as EndingRainManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an EndingRainManager object. \n You have to have exactly one EndingRainManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	/// <summary>
	/// Clearing the cached instance on quit means the next lookup searches the scene again.
	/// </summary>
	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public ParticleSystem rainParticle;
	public Light directionalLight;

	public void Stop()
	{
		rainParticle.Stop();

		LeanTween.value(gameObject, 1, 2, 1.0f).setOnUpdate(onLightUpdate);
	}

	public void MakeHeavy()
	{
		rainParticle.startSize = 6.0f;
	}

	void onLightUpdate(float val)
	{
		directionalLight.intensity = val;
	}
}
