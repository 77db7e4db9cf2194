/*
 * Challenge screen that lists eSport competitions as btnEnterCompetition buttons, and lets the
 * user search private game sessions or open the box for creating one. SetupMenu shows the game
 * credits in the title and fills the list from the JSON cached in PR_Profile.ESports. It fetches
 * from the server through onRefresh only when that cache is null or empty. callbackESports caches
 * a successful result before building the list, so later setups skip the request. Searches go
 * through FindPrivateSessions to callbackSessions. Each request shows the busy indicator, and its
 * callback hides it once the reply is parsed, whatever the outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using AldaRex;

namespace AldaRex {
public class PR_ChallengeMenu : Menu {
	
	public InputField inputSearch;
	public UI_Button btnSearch;
	
	public UI_Button btnCreateNew;
	
	ArrayList itemList;


	public PR_ChallengeMenu ()
	{
		
	}


	protected override void Started ()
	{
		base.Started ();
		
		// The handler names are passed as strings, so renaming onSearch, onCreateNew or
		// onSelectionChanged breaks the link without a compile error.
		btnSearch.AddEventListener (gameObject, "onSearch", "onSelectionChanged");

		btnCreateNew.AddEventListener (gameObject, "onCreateNew", "onSelectionChanged");
		
	}


	void onCreateNew()
	{
		PR_CreateGameBox.instance.Show ();
	}
	
	public override void SetupMenu ()
	{
		base.SetupMenu ();

		// Get the Player information and show the gamecredit in the title.
		AldaRexMenuManager.instance.SetTitle("Game Credits : " + PR_Player.Player.credits, false);
		
		MoreItemBar.instance.Initialise (MoreItemType.General, gameObject);

		// A non-empty cache is used as it is, without contacting the server.
		if (string.IsNullOrEmpty (PR_Profile.ESports)) {
			
			onRefresh ();

		} else {
			ArrayList arrList = PR_Extensions.toArrayList (PR_Profile.ESports);
			SetupList(arrList);
		}
	}
	
	int callbackESports(WWW www) 
	{
		int outResultStatusCode = -1;
		ArrayList outResultArray = PR_Resource.LoadDataArray (www.text, out outResultStatusCode);

		BusyIndicatorBox.instance.Hide ();

		// A null array and a non-200 status both end in the same error box. The cache is written
		// only on 200.
		if (outResultArray != null) {
			
			switch ((System.Net.HttpStatusCode)outResultStatusCode) {
				
			case System.Net.HttpStatusCode.OK:
				
				PR_Profile.ESports = outResultArray.toJson();
				
				SetupList(outResultArray);
				
				break;
				
			default:
				
				UI_MessageBox.instance.Show (null, "Error", "Unknown error while retrieving the data. Please check your connection and try again later!", MessageBoxType.OK, 0, false);
				
				break;
			}
		} else {
			UI_MessageBox.instance.Show (null, "Error", "Unknown error while retrieving the data. Please check your connection and try again later!", MessageBoxType.OK, 0, false);
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Rebuilds the competition buttons. It despawns and forgets the previous ones, then spawns one
	/// button per hashtable in dataList, in order. Every element must be a Hashtable or the foreach
	/// cast throws. An empty dataList leaves the menu with no buttons.
	/// </summary>
	void SetupList(ArrayList dataList)
	{
		if (itemList == null) {
			itemList = new ArrayList ();	
		} else {
			foreach(btnEnterCompetition item in itemList) {
				item.DeSpawn();
			}
			
			itemList.Clear();
		}
		
		foreach(Hashtable tempItem in dataList) {
			PR_ESport mItem = new PR_ESport(tempItem);
			
			// Each button is spawned at the origin, then reset to local position zero and unit
			// scale, so it starts at its parent's origin at normal size.
			btnEnterCompetition mBtn = PR_SpawnManager.instance.SpawnbtnEnterCompetition(Vector3.zero);
			mBtn.transform.localPosition = new Vector3(0, 0, 0);
			mBtn.transform.localScale = new Vector3(1, 1, 1);
			
			mBtn.Initialise(mItem);
			
			itemList.Add(mBtn);
		}
	}
	
	#region Delegate
	/// <summary>
	/// Changes the title only while this menu is active, so another menu's title is not
	/// overwritten.
	/// </summary>
	void OnPlayerRefresh(bool val)
	{
		if (bActive) {
			AldaRexMenuManager.instance.SetTitle ("Game Credits : " + PR_Player.Player.credits, false);
		}
	}
	#endregion
	
	void onSearch()
	{
		BusyIndicatorBox.instance.Show ();
		
		// A fresh PR_GameSession is used only to issue the search, and the results arrive in
		// callbackSessions.
		PR_GameSession session = new PR_GameSession ();
		session.FindPrivateSessions (inputSearch.text, callbackSessions);
	}
	
	int callbackSessions(WWW www)
	{
		int outStatusCode = -1;
		
		ArrayList outResultArray = PR_Resource.LoadDataArray (www.text, out outStatusCode);

		BusyIndicatorBox.instance.Hide ();

		if (outResultArray != null) {
			switch ((System.Net.HttpStatusCode)outStatusCode) {
				
			case System.Net.HttpStatusCode.OK:
				// A 200 reply with zero sessions is not an error. It shows a "Successful!" notice
				// that nothing matched, and any matches open PR_SearchResultBox.
				if(outResultArray.Count > 0) {
					PR_SearchResultBox.instance.Show (outResultArray);
				} else {					
					UI_MessageBox.instance.Show (null, "Successful!", "No sessions exist with the given name. Please try again later!", MessageBoxType.OK, 0, false);
				}
				
				break;
				
			default:
				UI_MessageBox.instance.Show (null, "Error", "Unknown error while retrieving the data. Please check your connection and try again later!", MessageBoxType.OK, 0, false);
				break;
			}
		} else {
			UI_MessageBox.instance.Show (null, "Error", "Unknown error while retrieving the data. Please check your connection and try again later!", MessageBoxType.OK, 0, false);
		}

		return 0;
	}
	
	void onProfile()
	{
		DestroyMenu ();
		
		AldaRexMenuManager.instance.CreateBox (PR_MenuType.ProfileMenu);
	}
	
	/// <summary>
	/// Fetches even when a cache exists. The busy indicator stays up until callbackESports hides
	/// it.
	/// </summary>
	void onRefresh()
	{
		BusyIndicatorBox.instance.Show ();
		
		PR_ESport eSport = new PR_ESport ();
		eSport.LoadData (callbackESports);
	}
	
	void onAbout()
	{
		DestroyMenu ();
		
		AldaRexMenuManager.instance.CreateBox (PR_MenuType.AboutMenu);
	}
}
}
