using UnityEngine;

/// <summary>
/// The effect that marks the engine control box until the fire pump is switched on.
/// </summary>
public class ControlBoxParticleController : MonoBehaviour
{
	public	ParticleSystem	particleSystem;


	#region Singleton
	private static ControlBoxParticleController s_Instance = null;

	public static ControlBoxParticleController instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (ControlBoxParticleController)) as ControlBoxParticleController;
				if (s_Instance == null)
					Debug.Log("Could not locate an ControlBoxParticleController object. \n You have to have exactly one ControlBoxParticleController in the scene.");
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
		particleSystem.Play(true);
	}

	public void StopEmit()
	{
		particleSystem.Stop(true);
	}
}
