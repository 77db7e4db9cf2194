/*
 * It adds only a singleton accessor to HUDBox, so showing, Enter and Back all work as in HUDBox.
 */
using UnityEngine;

/// <summary>
/// The muster station's information board.
/// </summary>
public class UI_MusterPanelInfoBox : HUDBox
{
	#region Singleton
	private static UI_MusterPanelInfoBox s_Instance = null;

	public static UI_MusterPanelInfoBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				// The instance is searched for once and cached; if none is found, the accessor
				// logs, returns null and searches again on the next call.
				s_Instance = FindObjectOfType(typeof (UI_MusterPanelInfoBox)) as UI_MusterPanelInfoBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_MusterPanelInfoBox object. \n You have to have exactly one UI_MusterPanelInfoBox in the scene.");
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
