/*
 * It adds only a singleton accessor and its own Enter handler to HUDBox, so showing and Back are
 * inherited unchanged.
 */
using UnityEngine;

/// <summary>
/// Asks to log in with Facebook before the leaderboards; Enter logs in.
/// </summary>
public class UI_LoginWithFacebookBox : HUDBox
{
	#region Singleton
	private static UI_LoginWithFacebookBox s_Instance = null;

	public static UI_LoginWithFacebookBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_LoginWithFacebookBox)) as UI_LoginWithFacebookBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_LoginWithFacebookBox object. \n You have to have exactly one UI_LoginWithFacebookBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	protected override void onEnter()
	{
		base.onEnter();

		// The box is closed before the login call is made.
		Hide();
		AldaRex.AldaRex.LoginWithFacebook();
	}
}
