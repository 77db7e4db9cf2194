/*
 * A MenuUIItem loading bar with its own cached static instance. OnApplicationQuit clears that
 * cache so a stale reference is not kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar_Top : MenuUIItem {

	#region MyCodes LoadingBar_Top (Singleton)

	private static LoadingBar_Top s_Instance = null;

	// Here's our access point to this class's instance
	public static LoadingBar_Top instance {
		get {
			if ( s_Instance == null ) {
				// If nothing is found, the search is logged and runs again on the next access.
				s_Instance = FindObjectOfType( typeof( LoadingBar_Top ) ) as LoadingBar_Top;
				
				if ( s_Instance == null ) {
					Debug.Log( "Could not locate an LoadingBar_Top object. \n You have to have exactly one LoadingBar_Top in the scene." );
				}
			}
			
			return s_Instance;
		}
	}

	private void OnApplicationQuit() {
		s_Instance = null;
	}
	

	#endregion
	
}
