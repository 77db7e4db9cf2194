/*
 * Login screen that checks the email and password fields are filled, then authenticates through
 * PR_User and acts on the HTTP status. Started binds the three buttons to their handlers by name.
 * onLogin shows the busy indicator before the request, and callBackAuthenticate hides it. The
 * callback then moves to the challenge menu on 200, or shows a message for 401, 204, 403 or any
 * other code. Facebook login shows the busy indicator and calls AldaRex.LoginWithFacebook.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Net;

using AldaRex;

namespace AldaRex {
public class PR_LoginMenu : Menu {

	public InputField inputEmail;
	public InputField inputPassword;
	
	public UI_Button btnLogin;
	public UI_Button btnRegister;
	public UI_Button btnLoginWithFacebook;

	public PR_LoginMenu ()
	{
		
	}

	protected override void Started ()
	{
		base.Started ();

		btnLogin.AddEventListener (gameObject, "onLogin", "onSelectionChanged");
		
		btnRegister.AddEventListener (gameObject, "onRegister", "onSelectionChanged");

		btnLoginWithFacebook.AddEventListener (gameObject, "onLoginWithFacebook", "onSelectionChanged");

	}

	/// <summary>
	/// Back closes this menu only while it is active.
	/// </summary>
	protected override void onBack()
	{
		if (bActive) {
			DestroyMenu();
		}
	}

	public override void SetupMenu ()
	{
		base.SetupMenu ();

		AldaRexMenuManager.instance.SetTitle("LOGIN", false);

		MoreItemBar.instance.Initialise (MoreItemType.Login, gameObject);
	}
	
	protected override void OnScriptEnable()
	{				
		base.OnScriptEnable ();
	}
	
	protected override void OnScriptDisable()
	{
		base.OnScriptDisable ();
	}
	#region Delegate

	void onLogin()
	{
		// An empty field stops the login with a warning. The password check is reached only when
		// the email field has text.
		if (string.IsNullOrEmpty (inputEmail.text)) {
			
			UI_MessageBox.instance.Show (gameObject, "Warning!", "You must provide either username or email address.", MessageBoxType.OK, 0, false);
			return;
		}

		if (string.IsNullOrEmpty (inputPassword.text)) {

			UI_MessageBox.instance.Show (gameObject, "Warning!", "You must provide your password", MessageBoxType.OK, 0, false);
			return;
		}

		BusyIndicatorBox.instance.Show ();

		PR_User user = new PR_User ();
		// The same field text is passed as both the first and second arguments, so one field can
		// carry either a username or an email.
		user.Authenticate (inputEmail.text, inputEmail.text, inputPassword.text, callBackAuthenticate);

	}

	void onLoginWithFacebook()
	{
		BusyIndicatorBox.instance.Show ();

		AldaRex.LoginWithFacebook ();
	}

	void onRegister()
	{						
		CreateNextMenu (PR_MenuType.RegisterMenu);
	}

	/// <summary>
	/// Example: 403 shows "Username or password wrong". Any code not listed, including a failed
	/// connection's code, falls to the connection error message.
	/// </summary>
	int callBackAuthenticate(int statusCode)
	{
		BusyIndicatorBox.instance.Hide ();
		
		switch ((HttpStatusCode)statusCode) {

		case HttpStatusCode.OK :

				ToastBox.instance.Show("Successful!", false);

				CreateNextMenu(PR_MenuType.ChallengeMenu);

			break;

		case HttpStatusCode.Unauthorized :
			UI_MessageBox.instance.Show(null, "Error!", "You're not authorised", MessageBoxType.OK, 0, false);

			break;

		case HttpStatusCode.NoContent :
			UI_MessageBox.instance.Show(null, "Error!", "User doesn't exist", MessageBoxType.OK, 0, false);
			break;

		case HttpStatusCode.Forbidden :
			UI_MessageBox.instance.Show(null, "Error!", "Username or password wrong", MessageBoxType.OK, 0, false);
			break;

		default :
			UI_MessageBox.instance.Show(null, "Error!", "Connection Error. Please try again later!", MessageBoxType.OK, 0, false);
			break;
		}

		return 0;
	}
	#endregion
}
}
