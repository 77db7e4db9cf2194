/*
 * Caches the scene's single UIManager: instance searches for it on first use and keeps it, and
 * OnApplicationQuit clears the cache.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	public RectTransform UINullTransform;
	private static UIManager s_Instance = null;

	public static UIManager instance
	{
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof (UIManager)) as UIManager;
				if (s_Instance == null && GlobalVariables.bShowDebug)
					Debug.Log("Could not locate an UIManager object. \n You have to have exactly one UIManager in the scene.");
			}
			
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
}
