/*
 * Shows a leaderboard as a list of spawned LeaderboardItem rows, either global or for the player's
 * Facebook friends. Each request goes through PR_Score.LoadLeaderboard with 1 and 20 as its range
 * arguments, and the callback passes the response text to ShowLeaderboardDatas, which parses it
 * and rebuilds the rows under parentItems. GlobalVariables.lastLeaderboardType records the last
 * requested type: SetupMenu resets it to Global when the menu opens, the toggles skip a request
 * when it already matches, and refresh reloads it.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class LeaderboardMenu : Menu {
	public LeaderboardItem leaderboardItem;
	public RectTransform parentItems;
	public UI_Button btnLogout;
	public UI_Button btnRefresh;
	public UI_ToggleButton btnGlobal;
	
	public UI_ToggleButton btnFacebook;
	
	public GameObject txtDataNotAvailable;
	
	private ArrayList itemsList = null;

	private LeaderboardType leaderboardType;
	
	protected override void Started ()
	{
		base.Started ();
		
		btnLogout.AddEventListener(gameObject, "onLogout", "onSelectionChanged");
		btnRefresh.AddEventListener(gameObject, "onRefresh", "onSelectionChanged");
		
		btnGlobal.AddEventListener (gameObject, "onGlobal", "");
		btnFacebook.AddEventListener (gameObject, "onFacebook", "");

		txtDataNotAvailable.SetActive (true);
	}

	protected override void onBack ()
	{
		base.onBack ();
	}
	
	private void onLogout() {
		UI_MessageBox.instance.Show (gameObject, "ID_Warning", "ID_LogoutConfirm", MessageBoxType.OK_CANCEL, (int)MessageBoxButton.OK_Logout , true);
	}
	
	/// <summary>
	/// Reached when the message box opened in onLogout is confirmed; only the OK_Logout code passed
	/// there logs the user out and leaves the menu.
	/// </summary>
	private void onMessageBoxOKClicked(int returnedCode) {
		if(returnedCode == (int)MessageBoxButton.OK_Logout) {
			PR_User.Logout ();
			
			onBack ();
		}
	}
	
	private void onRefresh() {
		LoadLeaderboardData (GlobalVariables.lastLeaderboardType);
	}
		
	private void onGlobal() {
		leaderboardType = LeaderboardType.Global;
		// Skips the request when global data was the last one asked for, so pressing the already
		// selected toggle does nothing.
		if(leaderboardType != GlobalVariables.lastLeaderboardType) {
			PR_Score score = new PR_Score ();
			// Loads data to parse during the callback function
			score.LoadLeaderboard (ScoreType.Global, "", 1, 20, callbackGlobal);
			
			GlobalVariables.lastLeaderboardType = leaderboardType;
		}
	}
	
	private void onFacebook() {
		leaderboardType = LeaderboardType.Friends;
		if(leaderboardType != GlobalVariables.lastLeaderboardType) {
			PR_Score score = new PR_Score ();
			// Loads data to parse during the callback function
			score.LoadLeaderboard (ScoreType.Facebook, PR_Profile.Friends, 1, 20, callbackFriends);
			
			GlobalVariables.lastLeaderboardType = leaderboardType;
		}
	}
	
	private int callbackGlobal(WWW www) {
		ShowLeaderboardDatas (www.text);
		
		return 0;
	}
	
	private int callbackLocal(WWW www) {
		ShowLeaderboardDatas (www.text);
		
		return 0;
	}
	
	private int callbackFriends(WWW www) {
		ShowLeaderboardDatas (www.text);
		
		return 0;
	}
	
	private void ShowLeaderboardDatas(string strContent) {
		BusyIndicatorBox.instance.Hide ();
		
		int statusCode = -1;
		// When parsing gives null, the existing rows and the no-data text are left as they were.
		ArrayList results = PR_Resource.LoadDataArray (strContent, out statusCode);
		
		
		if(results != null)
		{
			if(itemsList == null) {
				itemsList = new ArrayList ();
			}
			else {
				// Old rows are despawned before new ones spawn, so a reload does not stack two
				// lists.
				foreach(LeaderboardItem temp in itemsList) {
					temp.DeSpawn ();
				}
				
				itemsList.Clear ();
			}
			
			int index = 0;
			foreach(Hashtable data in results)
			{				
				PR_Score sc = new PR_Score(data);
				
				LeaderboardItem item = SpawnManager.instance.SpawnLeaderboardItem (Vector3.zero);
				item.Initialise (index, sc);				
				
				// SetParent keeps the world transform by default, so scale and position are reset
				// afterwards to sit the row at the parent's origin at normal size.
				item.transform.SetParent(parentItems.transform);
				item.transform.localScale = new Vector3 (1, 1, 1);
				item.transform.localPosition = new Vector3 (0, 0, 0);
				
				itemsList.Add (item);
				
				index ++;
			}
			
			// An empty result still clears the old rows and shows the no-data text.
			if(results.Count <= 0) {
				txtDataNotAvailable.SetActive (true);
			}
			else {
				txtDataNotAvailable.SetActive (false);
			}
		}
	}
	
	public override void  SetupMenu ()
	{
		base.SetupMenu ();
		
		if(itemsList == null) {
			itemsList = new ArrayList ();
		}
				
		BusyIndicatorBox.instance.Show ();
		
		leaderboardType = LeaderboardType.Global;
		GlobalVariables.lastLeaderboardType = leaderboardType;
		
		PR_Score score = new PR_Score ();
		score.LoadLeaderboard (ScoreType.Global, "", 1, 20, callbackGlobal);
	}
	
	/// <summary>
	/// Any type other than Global loads the friends board.
	/// </summary>
	private void LoadLeaderboardData(LeaderboardType leaderboardType) {
		BusyIndicatorBox.instance.Show ();
		
		GlobalVariables.lastLeaderboardType = leaderboardType;
		
		if(leaderboardType == LeaderboardType.Global) {
			PR_Score score = new PR_Score ();
			score.LoadLeaderboard (ScoreType.Global, "", 1, 20, callbackGlobal);
		}
		else {
			PR_Score score = new PR_Score ();
			score.LoadLeaderboard (ScoreType.Facebook, PR_Profile.Friends, 1, 20, callbackFriends);
		}
	}

	private void CreateItems (IEnumerable results)
	{
		ClearItems ();
		
		int num = 0;
		
		if (num > 0)
		{
			txtDataNotAvailable.SetActive (false);
		}
		else
		{
			txtDataNotAvailable.SetActive (true);
		}
	}

	private void ClearItems ()
	{
		foreach(LeaderboardItem item in itemsList) {
			item.DeSpawn ();
		}
		
		itemsList.Clear ();
	}
}
