/*
 * Registration screen that validates the form, sends a new account through PR_User.Register and
 * moves to the challenge menu on success. onRegister rejects a non-numeric age or mismatched
 * password fields before any request, takes the gender from the male toggle, then shows the busy
 * indicator. callbackRegister hides the indicator and sends 200 to the challenge menu, 403 to an
 * "already exists" warning, and anything else to an error. While enabled, the menu also listens
 * for onUserRegistered, which likewise hides the indicator and opens the challenge menu.
 */
using UnityEngine;
using UnityEngine.UI;

using AldaRex;

namespace AldaRex {
public class PR_RegisterMenu : Menu {
	
	public InputField inputName;
	public InputField inputUsername;
	public InputField inputEmail;
	public InputField inputAge;
	
	public InputField inputPassword;
	public InputField inputPasswordConfirm;
	
	public UI_ToggleButton toggleMale;
	public UI_ToggleButton toggleFemale;
	
	public UI_Button btnRegister;
	
	public PR_RegisterMenu ()
	{
		
	}


	
	protected override void Started ()
	{
		base.Started ();

		btnRegister.AddEventListener (gameObject, "onRegister", "onSelectionChanged");
	}

	/// <summary>
	/// Back returns to the login menu only while this menu is active.
	/// </summary>
	protected override void onBack()
	{
		if (bActive) {
			CreatePreviousMenu(PR_MenuType.LoginMenu);
		}
	}

	public override void SetupMenu ()
	{
		base.SetupMenu ();

		AldaRexMenuManager.instance.SetTitle("REGISTER", false);

		MoreItemBar.instance.Initialise (MoreItemType.Login, gameObject);
	}
	
	/// <summary>
	/// The subscription follows the script's enable and disable hooks, so the static event never
	/// calls a disabled menu.
	/// </summary>
	protected override void OnScriptEnable()
	{				
		base.OnScriptEnable ();
		
		PR_Events.onUserRegistered += onUserRegistered;
		
	}
	
	protected override void OnScriptDisable()
	{	
		base.OnScriptDisable ();
		
		PR_Events.onUserRegistered -= onUserRegistered;
	}
	#region Delegate

	void onUserRegistered(bool val)
	{
		BusyIndicatorBox.instance.Hide ();
		
		CreateNextMenu (PR_MenuType.ChallengeMenu);
	}

	void onRegister()
	{	
		int age;
		// Age is the only field parsed here. For example, "25" passes, while "" or "25y" stops
		// with the age warning. Name, username, email and password may still be empty.
		if (!int.TryParse (inputAge.text, out age)) {

			UI_MessageBox.instance.Show (gameObject, "Warning!", "You must provide your age", MessageBoxType.OK, 0, false);
			return;
		}

		if (inputPassword.text != inputPasswordConfirm.text) {

			UI_MessageBox.instance.Show (gameObject, "Warning!", "The passwords do not match", MessageBoxType.OK, 0, false);
			return;
		}

		// Female unless the male toggle is on; the female toggle is not read.
		string gender = "Female";
		if (toggleMale.IsOn ()) {
			gender = "Male";
		}
		
		
		PR_User user = new PR_User ();
		// The string.Empty arguments fill fields that this form does not collect.
		user.Register (inputName.text, inputUsername.text, inputEmail.text, age, string.Empty, gender, string.Empty, string.Empty, inputPassword.text, callbackRegister);
		
		BusyIndicatorBox.instance.Show ();
	}
	



	int callbackRegister(int statusCode)
	{
		BusyIndicatorBox.instance.Hide ();
		
		switch ((System.Net.HttpStatusCode)statusCode) {
		case System.Net.HttpStatusCode.OK :
			
			CreateNextMenu(PR_MenuType.ChallengeMenu);
			break;
			
		case System.Net.HttpStatusCode.Forbidden :
			
			UI_MessageBox.instance.Show(null, "Warning!", "User already exist!", MessageBoxType.OK, 0, false);
			break;

		default :
			
			UI_MessageBox.instance.Show(null, "Error!", "Something wrong while registration", MessageBoxType.OK, 0, false);
			break;
		}
		
		return 0;
	}
	#endregion
}
}
