/*
 * Scene singleton that runs Facebook login and logout for a caller-supplied listener object and
 * loads the ids of friends who also use the app. Login and logout show a busy indicator, store the
 * listener, and start a coroutine that polls a flag every frame; OnFacebookLoggedIn and
 * callbackLogout set those flags and the matching status, after which the coroutine sends
 * OnFacebookLoggedIn or OnFacebookLoggedout to the listener. The listener field is shared, so a
 * second request before the first finishes redirects the reply. After a successful login the
 * friends list is fetched with the stored access token and reported through OnFriendsLoaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Facebook.Unity;
using AldaRex;

public class ParseLoginManager : MonoBehaviour 
{
	/// <summary>
	/// Set by OnFacebookLoggedIn to end the CheckForLoggedIn wait; bLoginStatus carries the result.
	/// </summary>
	protected bool bFacebookLoggedIn;
	protected bool bActive;
	/// <summary>
	/// Set by callbackLogout to end the CheckForLoggedOut wait; bLogoutStatus carries the result.
	/// </summary>
	protected bool bLoggedOut;
	protected bool bLoginStatus;
	protected bool bLogoutStatus;
	private GameObject listener;
	/// <summary>
	/// Cleared and refilled with friend ids on each fetch that gets past the login check.
	/// </summary>
	public List<string> friendsList;

	/// <summary>
	/// Singleton
	/// </summary>
	private static ParseLoginManager s_Instance = null;
	/// <summary>
	/// Finds and caches the scene instance on first use; logs and returns null when there is none.
	/// </summary>
	public static ParseLoginManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ParseLoginManager)) as ParseLoginManager;
				if (s_Instance == null)
				{
					Debug.Log ("Could not locate an ParseLoginManager object. \n You have to have exactly one ParseLoginManager in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() 
	{
		s_Instance = null;		
	}

	/// <summary>
	/// Login with Facebook
	/// </summary>
	/// <param name="listener">Listener.</param>
	public void LoginWithFacebook(GameObject listener)
	{
		this.listener = listener;
		BusyIndicatorBox.instance.Show ();
		StartCoroutine (CheckForLoggedIn());
	}

	/// <summary>
	/// Login With Facebook Publish
	/// </summary>
	/// <param name="listener">Listener.</param>
	public void LoginWithFacebookPublish(GameObject listener)
	{
		// Follows exactly the same steps as LoginWithFacebook.
		this.listener = listener;
		BusyIndicatorBox.instance.Show ();
		StartCoroutine (CheckForLoggedIn());
	}

	/// <summary>
	/// Logout from Facebook
	/// </summary>
	/// <param name="listener">Listener.</param>
	public void LogoutFromFacebook(GameObject listener)
	{
		this.listener = listener;
		BusyIndicatorBox.instance.Show ();
		StartCoroutine (CheckForLoggedOut ());
		FB.LogOut ();
	}

	/// <summary>
	/// Whether Facebook is logged in
	/// </summary>
	/// <returns><c>true</c>, if logged in was ised, <c>false</c> otherwise.</returns>
	/// <param name="bPublishPermission">If set to <c>true</c> b publish permission.</param>
	public bool IsLoggedIn(bool bPublishPermission = false)
	{
		// A PR_User lookup that throws is logged and treated as no user; either a PR_User or an
		// active Facebook session counts as logged in.
		PR_User user = null;
		try
		{
			user = PR_User.User;
		}
		catch (System.Exception ex)
		{
			Debug.Log ("Exception : " + ex.Message);
		}
		return (user != null) || FB.IsLoggedIn;
	}

	protected IEnumerator CheckForLoggedIn() 
	{
		// wait until logged in
		while (!bFacebookLoggedIn) 
		{
			yield return null;
		}

		// On failure the listener gets false; on success a message box is shown, a friends fetch
		// is started with this object as its listener, and the caller's listener gets true.
		if(!bLoginStatus)
		{
			if(GlobalVariables.bShowDebug) Debug.Log("Facebook login Failed.");
			listener.SendMessage ("OnFacebookLoggedIn", false);
		}
		else
		{
			if(GlobalVariables.bShowDebug) Debug.Log("Facebook login Success.");
			UI_MessageBox.instance.Show (gameObject, "ID_Successful", "ID_FacebookLogin_Succeed", MessageBoxType.OK);
			StartCoroutine (instance.GetInstalledFriendsList(gameObject));
			listener.SendMessage ("OnFacebookLoggedIn", true);
		}
		// Reset after replying so the next login waits for a new result.
		bFacebookLoggedIn = false;
	}

	protected IEnumerator CheckForLoggedOut() 
	{
		// wait until logged out
		while (!bLoggedOut) 
		{
			yield return null;
		}
		// Reset so that the next logout call waits for a fresh result.
		bLoggedOut = false;
		listener.SendMessage ("OnFacebookLoggedout", bLogoutStatus);
	}

	// callback
	private int callbackAddID(bool val)
	{
		if (val) 
		{
			UI_MessageBox.instance.Show (gameObject, "ID_Successful", "ID_FacebookLogin_Succeed", MessageBoxType.OK);
			AnalyticsManager.instance.SetUserAttribute ();
		} 
		else 
		{
			UI_MessageBox.instance.Show (gameObject, "ID_Warning", "ID_FacebookLogin_Failed", MessageBoxType.OK);
		}
		return 0;
	}

	/// <summary>
	/// Records the logout result; CheckForLoggedOut picks it up on its next frame. Always returns
	/// 0.
	/// </summary>
	private int callbackLogout(bool val)
	{
		bLoggedOut = true;
		bLogoutStatus = val;
		return 0;
	}

	/// <summary>
	/// Records the login result and releases the CheckForLoggedIn wait on its next frame.
	/// </summary>
	private void OnFacebookLoggedIn(bool val)
	{
		bFacebookLoggedIn = true;
		bLoginStatus = val;
	}
	
	/// <summary>
	/// Gets the installed friends list.
	/// </summary>
	/// <returns>The installed friends list.</returns>
	public IEnumerator GetInstalledFriendsList(GameObject listener)
	{
		if(GlobalVariables.bShowDebug) Debug.Log("Getting friends list");
		// Stops with no reply to the listener when there is neither an active Facebook session nor
		// a stored access token.
		if(!FB.IsLoggedIn && string.IsNullOrEmpty(PlayerProfile.AccessToken))
		{
			if(GlobalVariables.bShowDebug) Debug.Log ("Facebook is not logged in yet.");
			yield break;
		}


		friendsList.Clear();
		string strQuery = "SELECT uid, name, pic_square FROM user WHERE is_app_user=1 AND uid IN (SELECT uid2 FROM friend WHERE uid1 = me())";
		strQuery = System.Uri.EscapeUriString(strQuery).Replace("#", "%23");
		string strURL = string.Format("https://graph.facebook.com/me/friends?access_token={1}", strQuery, PlayerProfile.AccessToken);
		// Logs the request URL with the token masked.
		if(GlobalVariables.bShowDebug) Debug.Log ("https://graph.facebook.com/me/friends?access_token=***");
		WWW www = new WWW(strURL);
		yield return www;
		
		if(www.error == null)
		{
			if(GlobalVariables.bShowDebug) Debug.Log("Friends list retrieved");
			// Expects a JSON object with a "data" array; each entry becomes an FBFriendProfile
			// whose id is added to friendsList.
			Hashtable dataTable = (Hashtable) MiniJSON.jsonDecode(www.text);
			ArrayList dataList = PR_Utility.ParseArrayList(dataTable, "data");
			
			foreach (Hashtable data in dataList) 
			{
				FBFriendProfile profile = new FBFriendProfile(data);
				friendsList.Add(profile.id);
				if(GlobalVariables.bShowDebug) Debug.Log("New Friend list added : " + profile.name);
			}
			listener.SendMessage ("OnFriendsLoaded", friendsList, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			if(GlobalVariables.bShowDebug) Debug.Log("Error while getting the friends list : " + www.error.ToString());
			// On a request error the listener gets null instead of a list.
			listener.SendMessage ("OnFriendsLoaded", null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
