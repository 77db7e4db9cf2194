/*
 * Shows or hides the gangway net to match the saved GangwayNetFixed flag. Unlike the similar
 * controllers here, it applies the stored state in Awake, before any Start runs. FixGangwayNet and
 * RemoveGangwayNet each write the flag and then toggle the net object.
 */
using UnityEngine;

public class GangwayNetController : MonoBehaviour {

	public GameObject objGangwayNet;

	// Singleton Management
	private static GangwayNetController s_Instance = null;
	public static GangwayNetController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(GangwayNetController)) as GangwayNetController;
				if (s_Instance == null)
					Debug.Log("Could not locate an GangwayNetController object. \n You have to have exactly one GangwayNetController in the scene.");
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
		if (PlayerProfile.GangwayNetFixed)
		{
			FixGangwayNet();
		}
		else
		{
			RemoveGangwayNet();
		}
	}

	public void FixGangwayNet()
	{
		PlayerProfile.GangwayNetFixed = true;
		objGangwayNet.SetActive(true);
	}

	public void RemoveGangwayNet()
	{
		PlayerProfile.GangwayNetFixed = false;
		objGangwayNet.SetActive(false);
	}
}
