/*
 * End-of-game summary menu, found through a scene singleton, that fills a text block with the
 * player's lifetime totals each time it is set up. The first setup after finishing records the
 * finish in analytics and offers a Facebook share, logging in first if needed and sharing again
 * when registration completes. Back fades out and returns to the menu scene. Restart asks for
 * confirmation before clearing saved data and reloading that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Facebook.Unity;
using System;

public class SummaryMenu : Menu
{
	static SummaryMenu s_Instance=null;
	
	public static SummaryMenu instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (SummaryMenu)) as SummaryMenu;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an SummaryMenu object. \n You have to have exactly one SummaryMenu in the scene.");
				}
			}
			
			return s_Instance;
		}
	}

	public UI_Button btnAnalytics;
	public UI_Button btnRestart;
	public UI_Button btnFeedback;

	public FontSelector txtAnalyticsDetails;

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public void Create()
	{
		MoveUIObjectTo(Vector3.zero, LeanTweenType.easeInQuad, 0.5f);
		SetupMenu();
	}

	protected override void onBack()
	{
		// Replaces the base back action: instead of reopening the last menu, it leaves for the
		// menu scene after the fade.
		FadeManager.instance.FadeOut();
		Invoke("LoadMenu", 0.5f);
	}

	protected override void Started()
	{
		base.Started();

		btnRestart.AddEventListener(gameObject, "onRestart", "onSelectionChanged");
		btnAnalytics.AddEventListener(gameObject, "onAnalytics", "onSelectionChanged");
		btnFeedback.AddEventListener(gameObject, "onFeedback", "onSelectionChanged");
	}

	public override void SetupMenu()
	{
		base.SetupMenu();

		// GameFinished is stored in the profile, so the finish is counted and the share offered
		// only while that flag is still false.
		if (PlayerProfile.GameFinished == false)
		{
			AnalyticsManager.instance.AddGameFinished();
			PlayerProfile.GameFinished = true;

			onFacebookShare();
		}

		// IsNewLevel is cleared after counting, so repeated setups add just one win.
		if (PlayerProfile.IsNewLevel == true)
		{
			PlayerProfile.NumTimeWon ++;
			PlayerProfile.IsNewLevel = false;
		}

		// Seven newline-separated values in a fixed order: score, time played, time taken, wins,
		// deaths, compliance failures and reputation failures.
		string detailText = string.Empty;
		detailText += PlayerProfile.TotalScore + "\n";
		// The stored totals are cast to long and formatted as tick counts.
		detailText += string.Format("{0}\n", AldaRex.PR_Utility.GetTimeFromTick((long)PlayerProfile.TotalTimePlayed));
		detailText += string.Format("{0}\n", AldaRex.PR_Utility.GetTimeFromTick((long)PlayerProfile.TotalTimeTaken));
		detailText += PlayerProfile.NumTimeWon + "\n";
		detailText += PlayerProfile.NumTimeDeath + "\n";
		detailText += PlayerProfile.NumTimeComplianceFailed + "\n";
		detailText += PlayerProfile.NumTimeReputationFailed;
		txtAnalyticsDetails.SetText(detailText, false);
	}

	#region Event Handling Methods

	void onUserPublishedPermission(bool val)
	{
		PublishScores();
	}

	void onFacebookShare()
	{
		if (FB.IsLoggedIn == true)
		{
			string shareValue = "https://play.google.com/store/apps/details?id=com.example.desolo";
			string shareIcon = "https://s3.amazonaws.com/desolo.example/Icon_Desolo.png";
			string caption = Localisation.instance.GetText("ID_EscapeFromDesolo");
			string description = string.Format(Localisation.instance.GetText("ID_Social_GameScore_Submission"), PlayerProfile.TotalScore);
			FB.ShareLink(new Uri(shareValue), caption, description, new Uri(shareIcon), onShareResult);
		}
		else
		{
			AldaRex.AldaRex.LoginWithFacebook();
		}
	}

	void onUserRegistered(bool val)
	{
		// Unlike the main menu, there is no pending-share flag here, so every registration event
		// while this menu is enabled starts another share.
		onFacebookShare();
	}

	void onShareResult(IShareResult result)
	{
		if (result.Cancelled == false && String.IsNullOrEmpty(result.Error))
		{
			AnalyticsManager.instance.AddShareOnFacebook();
		}
	}

	void PublishScores()
	{
		// Posts only with a login, auto-post enabled and publish permission. Otherwise it requests
		// publish permission, and onUserPublishedPermission calls back here when that event fires.
		if (FB.IsLoggedIn == true && PlayerProfile.FBAutoPost && AldaRex.AldaRex.bHasPublishPermission())
		{
			
			Dictionary<string, string> data = new Dictionary<string, string>();
			string scoreMsg = string.Format(Localisation.instance.GetText("ID_Social_GameScore_Submission"), PlayerProfile.TotalScore);
			string link = "https://play.google.com/store/apps/details?id=com.example.desolo";
			// The feed post carries the localised score message and the store link.
			data.Add("message", scoreMsg);
			data.Add("link", link);
			
			FB.API("/me/feed", HttpMethod.POST, callBackFBScores, data);
		}
		else
		{
			AldaRex.AldaRex.LoginWithFacebookPublishAction();
		}
	}
	
	void callBackFBScores(IGraphResult result)
	{
		// A cancelled or failed post is only logged and never retried.
		if (result.Cancelled == true || !String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("FB Scores submission Error: " + result.Error);
		}
		else
		{
			Debug.Log("Scores posted to facebook!");
		}
	}

	#endregion

	#region Event Handling Methods

	protected override void OnScriptEnable()
	{
		base.OnScriptEnable();
		
		// Subscribed on enable and removed on disable, matching the base Menu hooks.
		AldaRex.PR_Events.onUserPublishedPermission += onUserPublishedPermission;
		AldaRex.PR_Events.onUserRegistered += onUserRegistered;
	}
	
	protected override void OnScriptDisable()
	{
		base.OnScriptDisable();
		
		AldaRex.PR_Events.onUserPublishedPermission -= onUserPublishedPermission;
		AldaRex.PR_Events.onUserRegistered -= onUserRegistered;
	}

	void ShowBriefingBox()
	{
		AnalyticsManager.instance.AddViewBriefings();
		BriefingsBox.instance.Show();
	}

	void onRestart()
	{
		UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_DataResetConfirm", MessageBoxType.OK_CANCEL, 1, true);
		Invoke("RestartMenu", 0.3f);
	}

	void onAnalytics()
	{
		Box_GameDetailedAnalytics.instance.Show();
	}

	void onFeedback()
	{
		ShowBriefingBox();
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		// Only the restart confirmation, code 1, clears the saved data.
		if (returnedCode == 1)
		{
			PlayerProfile.ClearSavedData();
			
			FadeManager.instance.FadeOut();
			// The 0.6 second delay lets the fade-out play before the menu scene loads.
			Invoke("LoadMenu", 0.6f);
		}
	}

	void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}

	void RestartGame()
	{
		Application.LoadLevel("Game");
	}

	#endregion
}
