/*
 * Session history screen that lists the player's game sessions as btnGameSession buttons.
 * SetupMenu uses the JSON cached in PR_Profile.GameSessions when it is non-empty; otherwise it
 * calls onRefresh, which requests the sessions from the server. callbackSessions hides the busy
 * indicator, caches a 200 result and rebuilds the list. Any other outcome shows one error box.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using AldaRex;

namespace AldaRex {
public class PR_GameSessionsMenu : Menu {


	ArrayList itemList; 
	
	public PR_GameSessionsMenu ()
	{
		
	}

	
	public override void SetupMenu ()
	{
		base.SetupMenu ();
		
		AldaRexMenuManager.instance.SetTitle("SESSIONS HISTROY", false);
		MoreItemBar.instance.Initialise (MoreItemType.General, gameObject);


		if (string.IsNullOrEmpty (PR_Profile.GameSessions)) {
			
			onRefresh ();
			
		} else {

			SetupList (PR_Extensions.toArrayList (PR_Profile.GameSessions));
		}
	}
	
	int callbackSessions(WWW www) {
		
		int outStatusCode = -1;
		
		ArrayList outResultArray = PR_Resource.LoadDataArray (www.text, out outStatusCode);

		BusyIndicatorBox.instance.Hide ();

		// A null array is handled like a failed status, with the same error box and no change to
		// the cache.
		if (outResultArray != null) {
			
			switch ((System.Net.HttpStatusCode)outStatusCode) {
				
			case System.Net.HttpStatusCode.OK:
				
				PR_Profile.GameSessions = outResultArray.toJson();
				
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
	/// Despawns every previously shown button before spawning one per row, so calling this twice
	/// never doubles the list. Each row must be a Hashtable.
	/// </summary>
	void SetupList(ArrayList dataList)
	{
		if (itemList == null) {
			itemList = new ArrayList ();	
		} else {
			foreach(btnGameSession item in itemList) {
				item.DeSpawn();
			}
			
			itemList.Clear();
		}
		
		foreach(Hashtable tempItem in dataList) {
			PR_GameSession gameSession = new PR_GameSession(tempItem);
			
			btnGameSession mBtn = PR_SpawnManager.instance.SpawnbtnGameSession(Vector3.zero);
			mBtn.transform.localScale = new Vector3(1, 1, 1);
			mBtn.Initialise(gameSession);
			
			itemList.Add(mBtn);
		}
	}
	
	
	void onProfile()
	{
		DestroyMenu ();

		AldaRexMenuManager.instance.CreateBox (PR_MenuType.ProfileMenu);
	}
	
	/// <summary>
	/// Fetches even when a cache exists. The cache is replaced only when the reply is 200.
	/// </summary>
	void onRefresh()
	{
		BusyIndicatorBox.instance.Show ();
		
		PR_GameSession session = new PR_GameSession ();
		session.GetGameSessions (true, callbackSessions);
	}
	
	void onAbout()
	{
		DestroyMenu ();

		AldaRexMenuManager.instance.CreateBox (PR_MenuType.AboutMenu);
	}
}
}
