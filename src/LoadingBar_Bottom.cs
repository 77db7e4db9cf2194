/*
 * A MenuUIItem loading bar reached through a static instance that is found once and cached; the
 * scene is expected to hold exactly one.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar_Bottom : MenuUIItem {

	#region MyCodes LoadingBar_Bottom (Singleton)
	
	private static LoadingBar_Bottom s_Instance = null;
	
	// Here's our access point to this class's instance
	public static LoadingBar_Bottom instance {
		get {
			if ( s_Instance == null ) {
				// The first access searches the scene and caches what it finds. A failed search is
				// logged and is tried again on the next access.
				s_Instance = FindObjectOfType( typeof( LoadingBar_Bottom ) ) as LoadingBar_Bottom;
				
				if ( s_Instance == null ) {
					Debug.Log( "Could not locate an LoadingBar_Bottom object. \n You have to have exactly one LoadingBar_Bottom in the scene." );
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
