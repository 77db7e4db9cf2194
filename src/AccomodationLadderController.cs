/*
 * Keeps two ladder objects in step with the saved GangwayStairsFixed flag. Start reapplies the
 * stored state. Each public method writes the flag and then activates one ladder object and
 * deactivates the other.
 */
using UnityEngine;

public class AccomodationLadderController : MonoBehaviour {

	public GameObject objLadder;
	public GameObject objLadderAttached;

	// Singleton Management
	private static AccomodationLadderController s_Instance = null;
	/// <summary>
	/// Finds and caches the scene's instance on first use. If there is none, it logs a message and
	/// returns null, and the search runs again on the next access.
	/// </summary>
	public static AccomodationLadderController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(AccomodationLadderController)) as AccomodationLadderController;
				if (s_Instance == null)
					Debug.Log("Could not locate an AccomodationLadderController object. \n You have to have exactly one AccomodationLadderController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================

	void Start () {
		if (PlayerProfile.GangwayStairsFixed)
		{
			FixAccomodationLadder();
		}
		else
		{
			RemoveAccomodationLadder();
		}
	}

	public void FixAccomodationLadder()
	{
		PlayerProfile.GangwayStairsFixed = true;
		objLadder.SetActive(true);
		objLadderAttached.SetActive(false);
	}

	public void RemoveAccomodationLadder()
	{
		PlayerProfile.GangwayStairsFixed = false;
		objLadder.SetActive(false);
		objLadderAttached.SetActive(true);
	}
}
