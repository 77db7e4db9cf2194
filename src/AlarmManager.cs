/*
 * Starts and stops two scene alarm sounds. Each play call sets its source to loop and applies the
 * SFX volume saved in PlayerProfile at that moment. The sound then rings until the matching stop
 * call.
 */
using UnityEngine;

/// <summary>
/// The looping alarm bells of the smoke drill and the random drill, at the saved SFX volume.
/// </summary>
public class AlarmManager : MonoBehaviour
{
	public	AudioSource		audioSmokeAlarm;
	public	AudioSource		audioRandomDrillAlarm;


	#region Singleton
	private static AlarmManager s_Instance = null;

	public static AlarmManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (AlarmManager)) as AlarmManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an AlarmManager object. \n You have to have exactly one AlarmManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public void PlaySmokeAlarm()
	{
		PlayAlarm(audioSmokeAlarm);
	}

	public void StopSmokeAlarm()
	{
		audioSmokeAlarm.Stop();
	}

	public void PlayRandromDrillAlarm()
	{
		PlayAlarm(audioRandomDrillAlarm);
	}

	public void StopRandromDrillAlarm()
	{
		audioRandomDrillAlarm.Stop();
	}

	void PlayAlarm(AudioSource audioAlarm)
	{
		audioAlarm.loop = true;
		// The volume is read once per play, so a volume change while the bell rings only takes
		// effect the next time it is played.
		audioAlarm.volume = PlayerProfile.VolumeSFX;
		audioAlarm.Play();
	}
}
