using UnityEngine;
using System.Collections;

/// <summary>
/// Records play: the playing time into PlayerProfile, every score change into
/// PlayerProfile.DetailedAnalytics (read back by Box_GameDetailedAnalytics through GameAnalytics),
/// and the menu events, which the profile keeps no counter for, into the debug log.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
	/// <summary>
	/// Seconds played since the time was last added to the profile.
	/// </summary>
	private	float	elapsedTime;


	#region Singleton
	private static AnalyticsManager s_Instance = null;

	public static AnalyticsManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (AnalyticsManager)) as AnalyticsManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an AnalyticsManager object. \n You have to have exactly one AnalyticsManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		AddPlayingTime();
		s_Instance = null;
	}
	#endregion

	void Update()
	{
		elapsedTime += Time.deltaTime;
	}

	/// <summary>
	/// Adds the seconds played since the last call to the lifetime total (TotalTimePlayed) and to
	/// this campaign's total (TotalTimeTaken, cleared with the saved data).
	/// </summary>
	public void AddPlayingTime()
	{
		PlayerProfile.TotalTimePlayed += elapsedTime;
		PlayerProfile.TotalTimeTaken += elapsedTime;
		elapsedTime = 0f;
	}

	/// <summary>
	/// Appends one entry with the keys GameAnalytics reads.
	/// </summary>
	public void AddScoreDetailedAnalytics(string idReason, string idExplanation, string itemType, int point, bool bCorrect)
	{
		Hashtable entry = new Hashtable();
		entry["correct"] = bCorrect;
		entry["point"] = point;
		entry["id_reason"] = idReason;
		entry["id_explanation"] = idExplanation;
		entry["item_type"] = itemType;

		ArrayList list = PlayerProfile.DetailedAnalytics.toArrayList();
		list.Add(entry);
		PlayerProfile.DetailedAnalytics = list.toJson();
	}

	public void AddCampaignplay()
	{
		LogEvent("CampaignPlay");
	}

	public void AddViewLeaderboards()
	{
		LogEvent("ViewLeaderboards");
	}

	public void AddViewBriefings()
	{
		LogEvent("ViewBriefings");
	}

	public void AddViewDisclaimer()
	{
		LogEvent("ViewDisclaimer");
	}

	public void AddViewCredits()
	{
		LogEvent("ViewCredits");
	}

	public void AddShareOnFacebook()
	{
		LogEvent("ShareOnFacebook");
	}

	public void AddGameFinished()
	{
		LogEvent("GameFinished");
	}

	public void SetUserAttribute()
	{
		LogEvent("UserAttribute : " + PlayerProfile.Nickname);
	}

	void LogEvent(string strEvent)
	{
		if (GlobalVariables.bShowDebug)
			Debug.Log("Analytics : " + strEvent);
	}
}
