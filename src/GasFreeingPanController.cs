/*
 * Shows or hides the fan object to match the saved GasFreeingPanUsed flag. Start routes the stored
 * value through UseGasFreeingPan or RemoveGasFreeingFan. Each of these writes the flag before
 * setting the fan active or inactive, so later calls are saved to the profile.
 */
using UnityEngine;

public class GasFreeingPanController : MonoBehaviour {

	public GameObject objFan;

	// Singleton Management
	private static GasFreeingPanController s_Instance = null;
	public static GasFreeingPanController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(GasFreeingPanController)) as GasFreeingPanController;
				if (s_Instance == null)
					Debug.Log("Could not locate an GasFreeingPanController object. \n You have to have exactly one GasFreeingPanController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================

	void Start () {
		if (PlayerProfile.GasFreeingPanUsed)
		{
			UseGasFreeingPan();
		}
		else
		{
			RemoveGasFreeingFan();
		}
	}

	public void UseGasFreeingPan()
	{
		PlayerProfile.GasFreeingPanUsed = true;
		objFan.SetActive(true);
	}

	public void RemoveGasFreeingFan()
	{
		PlayerProfile.GasFreeingPanUsed = false;
		objFan.SetActive(false);
	}
}
