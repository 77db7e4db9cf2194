/*
 * Leaderboard screen with three toggles for global, local and Facebook-friends scores. Each toggle
 * handler asks a new PR_Score for its board. All three callbacks pass the reply text to
 * ShowLeaderboardDatas, which replaces the btnLeaderboard buttons with one per returned score and
 * shows the "not available" object when the list is empty. SetupMenu loads the global board first.
 * Back closes the box only while the menu is active.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

using AldaRex;

namespace AldaRex {
public class PR_LeaderboardMenu : Menu {
	
	public UI_ToggleButton toggleGlobal;
	public UI_ToggleButton toggleLocal;
	public UI_ToggleButton toggleFacebook;
	
	public GameObject objTxtNotAvailable;
	
	ArrayList leaderboardItemList;
	
	public PR_LeaderboardMenu ()
	{
		
	}

	protected override void Awaked()
	{
		base.Awaked ();

	}

	protected override void Started ()
	{
		base.Started ();

		// Toggle handlers are bound by name as strings, so they must match the method names below.
		toggleGlobal.AddEventListener (gameObject, "onGlobal");
		toggleLocal.AddEventListener (gameObject, "onLocal");
		toggleFacebook.AddEventListener (gameObject, "onFacebook");
	}
	
	public override void SetupMenu()
	{
		base.SetupMenu ();
		
		onGlobal ();
		
		
		AldaRexMenuManager.instance.SetTitle("LEADERBOARDS", false);

		MoreItemBar.instance.Initialise (MoreItemType.Rankings, gameObject);
	}
	
	protected override void onBack()
	{
		if (bActive) {						
			AldaRexMenuManager.instance.DestroyBox();
		}
	}
	
	void onGlobal()
	{
		PR_Score score = new PR_Score ();
		score.LoadLeaderboard (ScoreType.Global, string.Empty, 1, 20, callbackGlobal);
	}
	
	void onLocal()
	{
		PR_Score score = new PR_Score ();
		score.LoadLeaderboard (ScoreType.Local, string.Empty, 1, 20, callbackLocal);
	}
	
	void onFacebook()
	{
		PR_Score score = new PR_Score ();
		// Only the Facebook board passes the friends data from PR_Profile; the other two boards
		// pass an empty string.
		score.LoadLeaderboard (ScoreType.Facebook, PR_Profile.Friends, 1, 20, callbackFriends);
	}
	
	int callbackGlobal (WWW www)
	{
		ShowLeaderboardDatas (www.text);
		return 0;
	}
	
	int callbackLocal (WWW www)
	{
		ShowLeaderboardDatas (www.text);
		return 0;
	}

	int callbackFriends(WWW www)
	{
		ShowLeaderboardDatas (www.text);
		return 0;
	}	

	/// <summary>
	/// Only a null array is rejected. In that case the current buttons and the empty notice stay as
	/// they were.
	/// </summary>
	void ShowLeaderboardDatas(string strContent)
	{
		
		int status = -1;	
		
		ArrayList outArrayResults = PR_Resource.LoadDataArray(strContent, out status);

		if (outArrayResults != null) {
									
			if (leaderboardItemList == null) {
				leaderboardItemList = new ArrayList ();	
			} else {
				foreach(btnLeaderboard item in leaderboardItemList) {
					item.DeSpawn();
				}
				
				leaderboardItemList.Clear();
			}
			
			// Counts from 0 and is handed to each button with its score, so the first row gets 0,
			// the second 1, and so on.
			int index = 0;

			foreach(Hashtable tmp in outArrayResults) {

				PR_Score score = new PR_Score(tmp);
				
				btnLeaderboard mBtn = PR_SpawnManager.instance.SpawnbtnLeaderboard(Vector3.zero);
				
				mBtn.Initialise(index, score);
				
				mBtn.transform.localScale = new Vector3(1, 1, 1);
				
				leaderboardItemList.Add(mBtn);
				
				index++;
			}
			
			
			// An empty array clears the buttons and shows the notice. Any entries hide the notice.
			if (outArrayResults.Count <= 0) {
				objTxtNotAvailable.SetActive(true);
				
			} else {
				objTxtNotAvailable.SetActive(false);
			}
			
		}
		
	}
}
}
