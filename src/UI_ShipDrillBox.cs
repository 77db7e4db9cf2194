/*
 * Gives the drill banner a scene-wide instance, found on first read and cached.
 */
using UnityEngine;

/// <summary>
/// The banner shown while the random drill's alarm sounds.
/// </summary>
public class UI_ShipDrillBox : HUDBox
{
	#region Singleton
	private static UI_ShipDrillBox s_Instance = null;

	public static UI_ShipDrillBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_ShipDrillBox)) as UI_ShipDrillBox;
				// A missing box is only logged: null is returned and the next read searches again.
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_ShipDrillBox object. \n You have to have exactly one UI_ShipDrillBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
}
