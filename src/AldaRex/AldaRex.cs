using System.Linq;
using Facebook.Unity;
using UnityEngine;

namespace AldaRex
{
	/// <summary>
	/// Facebook sign-in for the online module. A Facebook login is then logged in on the game
	/// server; the events fire only on success, as every listener retries or moves on whatever the
	/// value.
	/// </summary>
	public static class AldaRex
	{
		public static void LoginWithFacebook()
		{
			FB.LogInWithReadPermissions(PR_Config.permissions.Split(','), callbackLogin);
		}

		public static void LoginWithFacebookPublishAction()
		{
			FB.LogInWithPublishPermissions(new string[] { PR_Config.permissionsPublish }, callbackPublish);
		}

		public static bool bHasPublishPermission()
		{
			return FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains(PR_Config.permissionsPublish);
		}

		static void callbackLogin(ILoginResult result)
		{
			if (FB.IsLoggedIn)
			{
				AccessToken token = AccessToken.CurrentAccessToken;
				// The friends board lists the player's own id beside any friends'.
				PR_Profile.Friends = token.UserId;
				new PR_User().AuthenticateFacebook(token.UserId, token.TokenString, PlayerProfile.Nickname, callbackUser);
			}
			else if (GlobalVariables.bShowDebug)
				Debug.Log("Facebook login failed : " + result.Error);
		}

		static int callbackUser(int statusCode)
		{
			if (statusCode == 200)
				PR_Events.FireUserRegisteredEvent(true);
			else if (GlobalVariables.bShowDebug)
				Debug.Log("Game server login failed : " + statusCode);
			return 0;
		}

		static void callbackPublish(ILoginResult result)
		{
			if (bHasPublishPermission())
				PR_Events.FireUserPublishedPermissionEvent(true);
		}
	}
}
