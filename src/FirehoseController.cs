/*
 * Shows or hides the firehose object to match the saved FirehoseUsed flag. Start replays the
 * stored value through UseFirehose or RemoveFirehose. Each of these writes the flag before
 * toggling the object, so a call made during play is kept in the profile.
 */
using UnityEngine;

public class FirehoseController : MonoBehaviour {

	public GameObject objFirehose;

	// Singleton Management
	private static FirehoseController s_Instance = null;
	public static FirehoseController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(FirehoseController)) as FirehoseController;
				if (s_Instance == null)
					Debug.Log("Could not locate an FirehoseController object. \n You have to have exactly one FirehoseController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================

	void Start () {
		if (PlayerProfile.FirehoseUsed)
		{
			UseFirehose();
		}
		else
		{
			RemoveFirehose();
		}
	}

	public void UseFirehose()
	{
		PlayerProfile.FirehoseUsed = true;
		objFirehose.SetActive(true);
	}

	public void RemoveFirehose()
	{
		PlayerProfile.FirehoseUsed = false;
		objFirehose.SetActive(false);
	}
}
