/*
 * Scene singleton for leaderboard requests and for posting score text to the user's Facebook feed.
 * PublishScoresOnFacebook remembers a listener, posts the message fields through the Facebook
 * Graph API, and FBScoresAPICallback later reports success or failure to that listener with
 * SendMessage. The two CheckFor coroutines poll a loaded flag every frame, then forward the stored
 * results to the remembered listener and clear the flag. The flags, result collections and
 * listener fields are state shared between the request side and these coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Facebook.Unity;
using AldaRex;


/* <summary>
/// Global & Friends leaderboards
/// </summary>
*/


public class ParseLeaderboardManager : MonoBehaviour 
{
	private static ParseLeaderboardManager s_Instance = null;
	/// <summary>
	/// Looks the instance up in the scene on first access and caches it; if none exists it logs and
	/// returns null, and the search repeats on the next access.
	/// </summary>
	public static ParseLeaderboardManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ParseLeaderboardManager)) as ParseLeaderboardManager;
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an ParseLeaderboardManager object. \n You have to have exactly one ParseLeaderboardManager in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() 
	{
		// Drops the cached reference so a later access searches the scene again instead of
		// returning the quitting object.
		s_Instance = null;		
	}

	/// <summary>
	/// Results forwarded by the CheckFor coroutines; a null global result is reported as a failure.
	/// </summary>
	IEnumerable resultsGlobal;
	IEnumerable resultsFriends;
	bool bGlobalLeaderboardLoaded;
	bool bFriendsLeaderboardLoaded;

	/// <summary>
	/// Listener objects that receive SendMessage replies; objListenerFBScores is overwritten by
	/// each PublishScoresOnFacebook call, so overlapping posts all reply to the latest listener.
	/// </summary>
	GameObject objListenerGlobal;
	GameObject objListenerFriend;
	GameObject objListenerFBScores;

	public void PostScore(int levelNo, string strDifficulty, int newScore, int stars)
	{
	}

	public void PostTotalScore(int newScore)
	{
	}

	/// <summary>
	/// perform facebook api posting
	/// </summary>
	/// <param name="message">Message.</param>
	/// <param name="name">Name.</param>
	/// <param name="picture">URL.</param>
	/// <param name="caption">Caption.</param>
	/// <param name="description">Description.</param>
	public void PublishScoresOnFacebook(GameObject listener, string message, string name, string picture, string caption, string description)
	{
		objListenerFBScores = listener;
		// The five fixed keys become parameters of a POST to the user's feed; the reply arrives
		// later in FBScoresAPICallback.
		Dictionary<string, string> feed_params = new Dictionary<string, string>();
		feed_params.Add("message", message);
		feed_params.Add("name", name);
		feed_params.Add("picture", picture);
		feed_params.Add("caption", caption);
		feed_params.Add("description", description);
		FB.API("/me/feed", HttpMethod.POST, FBScoresAPICallback, feed_params);
	}

	void FBScoresAPICallback(IGraphResult result)
	{
		if(GlobalVariables.bShowDebug) Debug.Log ("Getting FB Scores API Callback.");
		// A non-empty Error means the post failed; DontRequireReceiver lets a listener without
		// OnPublishedScores ignore the reply without a Unity error.
		if (!string.IsNullOrEmpty(result.Error))
		{
			if(GlobalVariables.bShowDebug) Debug.Log ("FBAPICallback: Error getting user info: + " + result.Error);
			objListenerFBScores.SendMessage ("OnPublishedScores", false, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			if(GlobalVariables.bShowDebug) Debug.Log (result.RawResult);
			objListenerFBScores.SendMessage ("OnPublishedScores", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void LoadGlobalLeaderboard(GameObject listener, int levelNo = 0, string strDifficulty = "Easy")
	{
	}

	/// <summary>
	/// Requests a heartbeat endpoint and only logs whether the request errored; nothing is reported
	/// to other objects.
	/// </summary>
	IEnumerator CheckInternet()
	{
		WWW www = new WWW("http://api.shop.example/heartbeat");
		yield return www;
		if (www.error == null)
		{
			if(GlobalVariables.bShowDebug) Debug.Log ("Yayyy!");
		}
		else
		{
			if(GlobalVariables.bShowDebug) Debug.Log("What! " + www.error);
		}
	}

	protected IEnumerator CheckForGlobalLeaderboard() 
	{
		// Polls once per frame, so the coroutine keeps waiting for as long as the flag stays
		// false.
		while (!bGlobalLeaderboardLoaded) 
		{
			yield return null;
		}

		if (objListenerGlobal != null) 
		{
			// A null result is sent as the failed message, which carries no data.
			if(resultsGlobal != null)
			{
				objListenerGlobal.SendMessage ("OnGlobalLeaderboardDataLoaded", resultsGlobal, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				objListenerGlobal.SendMessage ("OnGlobalLeaderboardDataLoadedFailed", SendMessageOptions.DontRequireReceiver);
			}
		}
		// Clearing the flag makes the next wait block until a fresh load is signalled.
		bGlobalLeaderboardLoaded = false;
	}

	public void LoadFriendLeaderboard(GameObject listener, int levelNo = 0, string strDifficulty = "Easy")
	{
	}

	protected IEnumerator CheckForFriendsLeaderboard() 
	{
		while (!bFriendsLeaderboardLoaded) 
		{
			yield return null;
		}

		if (objListenerFriend != null) 
		{
			objListenerFriend.SendMessage ("OnFriendLeaderboardDataLoaded", resultsFriends, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			objListenerGlobal.SendMessage ("OnFriendLeaderboardDataLoadedFailed", SendMessageOptions.DontRequireReceiver);
		}
		bFriendsLeaderboardLoaded = false;
	}

}
