/*
 * A Door subclass for the electric panel cover. Half a second after Awake it checks the profile:
 * while neither the panel nor the elevator is fixed it shows the particles and opens the cover.
 * Otherwise it hides them and snaps the cover to zero local rotation.
 */
using UnityEngine;

public class ElectricPanelCover : Door {

	public GameObject objParticle;

	// Singleton Management
	private static ElectricPanelCover s_Instance = null;
	public static ElectricPanelCover instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(ElectricPanelCover)) as ElectricPanelCover;
				if (s_Instance == null)
					Debug.Log("Could not locate an ElectricPanelCover object. \n You have to have exactly one ElectricPanelCover in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================
	
	void Awake()
	{
		Invoke("CheckPanelStatus", 0.5f);
	}

	public void CheckPanelStatus()
	{
		if (PlayerProfile.ElectricPanelFixed || PlayerProfile.ElevatorFixed)
		{
			objParticle.SetActive(false);
			transform.localRotation = Quaternion.EulerAngles(0f, 0f, 0f);
		}
		else
		{
			objParticle.SetActive(true);
			Open();
		}
	}
}
