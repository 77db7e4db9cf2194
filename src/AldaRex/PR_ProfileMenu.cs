/*
 * Profile screen that shows the user's email, both credit balances, name and age, and offers a
 * credit exchange. SetupMenu fills the labels and inputs from PR_User.User and PR_Player.Player.
 * onExchangeCredits opens PR_ExchangeCreditsBox unless both balances are zero or less. In that
 * case an OK/Cancel box with code 1 asks to buy credits, and onMessageBoxOKClicked acts on that
 * code by switching to the buy-credits menu.
 */
using UnityEngine;
using UnityEngine.UI;

using AldaRex;

namespace AldaRex {
public class PR_ProfileMenu : Menu {
		
	public FontSelector txtCredits;
	public FontSelector txtEmail;
	
	public InputField inputName;
	public InputField inputAge;
	
	public UI_ToggleButton toggleMale;
	public UI_ToggleButton toggleFemale;
	
	public UI_Button btnExchangeCredits;
	public UI_Button btnUpdateProfile;
	
	
	
	public PR_ProfileMenu ()
	{
		
	}
	protected override void Started ()
	{
		base.Started ();
		

		
		btnExchangeCredits.AddEventListener (gameObject, "onExchangeCredits", "onSelectionChanged");
		btnUpdateProfile.AddEventListener (gameObject, "onUpdateProfile", "onSelectionChanged");
	}
	
	/// <summary>
	/// Back always returns to the challenge menu; it does not check bActive.
	/// </summary>
	protected override void onBack()
	{
		DestroyMenu ();
		
		AldaRexMenuManager.instance.CreateBox(PR_MenuType.ChallengeMenu);
	}
	
	void onExchangeCredits()
	{
		// Example: main 0 and game 5 opens the exchange box. Only when both balances are 0 or less
		// does the buy prompt appear.
		if (PR_User.User.credits <= 0 && PR_Player.Player.credits <= 0) {
			UI_MessageBox.instance.Show(gameObject, "Warning!", "No credits left in both accounts! Do you want to buy some credits now?", MessageBoxType.OK_CANCEL, 1, false);
		} else {
			PR_ExchangeCreditsBox.instance.Show();
		}
	}
	
	void onUpdateProfile()
	{
	}
	
	public override void SetupMenu()
	{
		base.SetupMenu ();
		
		AldaRexMenuManager.instance.SetTitle("YOUR PROFILE", false);

		MoreItemBar.instance.Initialise (MoreItemType.Profile, gameObject);
		
		string strCredits = string.Format ("Main : {0}      Game : {1}", PR_User.User.credits, PR_Player.Player.credits);
		txtEmail.SetText (PR_User.User.email, false, ELanguage.None);
		
		txtCredits.SetText (strCredits, false, ELanguage.None);
		
		inputName.text = PR_User.User.name;
		inputAge.text = PR_User.User.age.ToString ();
	}	
	
	/// <summary>
	/// Code 1 matches the prompt from onExchangeCredits. Any other code is ignored, so OK on other
	/// boxes does nothing here.
	/// </summary>
	void onMessageBoxOKClicked(int returnedCode)
	{
		if (returnedCode != 1) {
			return;
		}
		
		DestroyMenu ();
		
		AldaRexMenuManager.instance.CreateBox (PR_MenuType.BuyCreditsMenu);
	}
}
}
