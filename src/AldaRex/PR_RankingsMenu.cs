/*
 * Rankings screen that lists players as btnRank buttons. SetupMenu uses the JSON cached in
 * PR_Profile.Rankings when it is non-empty; otherwise it asks a new PR_Player for rankings.
 * callbackRankings caches a 200 result and builds the list, and shows an error box for other
 * statuses. No busy indicator is shown for this request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using AldaRex;

namespace AldaRex {
public class PR_RankingsMenu : Menu {

	ArrayList itemList;

	public PR_RankingsMenu ()
	{
		
	}
	
	
	public override void SetupMenu ()
	{
		base.SetupMenu ();
		
		AldaRexMenuManager.instance.SetTitle("RANKINGS", false);
		
		MoreItemBar.instance.Initialise (MoreItemType.Rankings, gameObject);

		if (string.IsNullOrEmpty (PR_Profile.Rankings)) {

			PR_Player player = new PR_Player ();
			player.GetRankings (callbackRankings);

		} else {

			ArrayList arrList = PR_Extensions.toArrayList (PR_Profile.Rankings);
			SetupList (arrList);
		}
	}
	
	int callbackRankings (WWW www) 
	{
		int outResultStatusCode = -1;
		ArrayList outResultArray = PR_Resource.LoadDataArray (www.text, out outResultStatusCode);
		
		if (outResultArray != null) {
			
			switch ((System.Net.HttpStatusCode)outResultStatusCode) {
				
			case System.Net.HttpStatusCode.OK:
				
				PR_Profile.Rankings = outResultArray.toJson();
				
				SetupList(outResultArray);
				
				break;
				
			default:
				
				UI_MessageBox.instance.Show (null, "Error", "Unknown error while retrieving the data. Please check your connection and try again later!", MessageBoxType.OK, 0, false);
				
				break;
			}
		} else {
			// callback returned empty result
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Each old button is despawned before the list is cleared. Every row must be a Hashtable.
	/// </summary>
	void SetupList(ArrayList dataList)
	{
		if (itemList == null) {
			itemList = new ArrayList ();			
		} else {
			foreach(btnRank item in itemList) {
				item.DeSpawn();
			}
			
			itemList.Clear();
		}

		// Starts at 0 and rises by one per row, giving each btnRank its position in the order the
		// server returned.
		int index = 0;

		foreach(Hashtable hashtableObject in dataList) {
			
			PR_Player mPlayer = new PR_Player(hashtableObject);						
			btnRank mBtnRank = PR_SpawnManager.instance.SpawnbtnRank(Vector3.zero);
			mBtnRank.transform.localScale = new Vector3(1, 1, 1);
			mBtnRank.Initialise(index, mPlayer);
			
			itemList.Add(mBtnRank);

			index = index + 1;
		}
		
		
	}
}
}
