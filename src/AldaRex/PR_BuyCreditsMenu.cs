/*
 * Menu screen that shows the user's main credits and the player's game credits, and applies in-app
 * credit purchases to the player account. SetupMenu sets the title and the bottom bar, writes both
 * balances, and despawns any buttons left in itemList from an earlier setup. While the object is
 * enabled it listens for two events. A player refresh rewrites both labels. A credit purchase
 * sends the bought amount to UpdatePlayerInfo, and callbackUpdatePlayer then stores the returned
 * player JSON and fires the refresh event, which comes back to OnPlayerRefresh.
 */
using UnityEngine;
using System.Collections;
using AldaRex;
namespace AldaRex {
public class PR_BuyCreditsMenu : Menu
{
	/// <summary>
	/// Holds btnIAP buttons; it is created on the first setup and emptied, with a despawn of each
	/// entry, on later ones.
	/// </summary>
	ArrayList itemList;
	public FontSelector txtCreditsMain;
	public FontSelector txtCreditsGame;

	public PR_BuyCreditsMenu ()
	{
	}
	public override void SetupMenu()
	{
		base.SetupMenu ();
		
		
		AldaRexMenuManager.instance.SetTitle("BUY CREDITS", false);
		
		MoreItemBar.instance.Initialise (MoreItemType.About, gameObject);

		txtCreditsMain.SetText (string.Format ("Main : {0}", PR_User.User.credits), false, ELanguage.None);
		txtCreditsGame.SetText (string.Format ("Game Credits : {0}", PR_Player.Player.credits), false, ELanguage.None);


		// On the first setup the list is created. On later setups each held button is despawned
		// before the list is cleared, so reopening the menu leaves no old buttons in the scene.
		if (itemList == null) {
			itemList = new ArrayList ();	
		} else {
			foreach(btnIAP item in itemList) {
				item.DeSpawn();
			}
			
			itemList.Clear();
		}
	}

	#region Delegate
	/// <summary>
	/// Subscribed here and removed in OnDisable, so the static events never call this menu while it
	/// is disabled.
	/// </summary>
	void OnEnable()
	{
		PR_Events.onPlayerRefresh += OnPlayerRefresh;		
		PR_Events.onCreditsPurchase += onCreditsPurchase;
	}

	void OnDisable()
	{
		PR_Events.onPlayerRefresh -= OnPlayerRefresh;
		PR_Events.onCreditsPurchase -= onCreditsPurchase;
	}
	
	void OnPlayerRefresh(bool val)
	{
		txtCreditsMain.SetText (string.Format ("Main Credits : {0}", PR_User.User.credits), false, ELanguage.None);
		txtCreditsGame.SetText (string.Format ("Game Credits : {0}", PR_Player.Player.credits), false, ELanguage.None);
	}

	void onCreditsPurchase(PR_IAP iap)
	{
		// A null purchase means the store step failed, so no server update is sent.
		if (iap == null) {
			UI_MessageBox.instance.Show (null, "Error!", "Error while purchasing the credits. Please try again later or contact facebook page", MessageBoxType.OK, 0, false);
			
		} else {
			PR_Player.Player.UpdatePlayerInfo(iap.credits, callbackUpdatePlayer);
		}
	}

	int callbackUpdatePlayer(WWW www)
	{
		// Success needs all three: no transport error, a parsed body, and status 200. Every other
		// case shows the same error box.
		if (www.error == null) {
			
			int statusCode = -1;
			Hashtable hashtableObject = PR_Resource.LoadData (www.text,out statusCode);
			if (statusCode == 200 && hashtableObject != null) {
				
				// Stores the server's player record as JSON in PR_Profile, then fires the refresh
				// event so listeners such as OnPlayerRefresh rewrite their labels.
				PR_Profile.Player = hashtableObject.toJson ();
				
				PR_Events.FirePlayerRefresnEvent (true);

				UI_MessageBox.instance.Show (null, "Successful!", "We've successfully credited the amount into the account!", MessageBoxType.OK, 0, false);
			} else {
				UI_MessageBox.instance.Show (null, "Error!", "Error while purchasing the credits. Please try again later or contact facebook page", MessageBoxType.OK, 0, false);
			}
		} else {
			UI_MessageBox.instance.Show (null, "Error!", "Error while purchasing the credits. Please try again later or contact facebook page", MessageBoxType.OK, 0, false);
		}

		return 0;
	}


	/// <summary>
	/// Closes this menu before opening the profile menu box.
	/// </summary>
	void onProfile()
	{
		DestroyMenu ();

		AldaRexMenuManager.instance.CreateBox (PR_MenuType.ProfileMenu);
	}

	void onChallenge()
	{
		DestroyMenu ();
		
		AldaRexMenuManager.instance.CreateBox (PR_MenuType.ChallengeMenu);
	}
	#endregion
}
}
