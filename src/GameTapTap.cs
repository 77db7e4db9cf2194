using UnityEngine;

/// <summary>
/// The tap challenge. The ready box counts down and calls StartGame; every tap during the round
/// counts in numTap, time stands still while paused, and when the time is up the summary shows the
/// count.
/// </summary>
public class GameTapTap : MonoBehaviour
{
	public	AldaRex_SummaryMenu	summaryMenu;
	public	float				roundTime = 10f;

	public	int					numTap;

	private	float				timeLeft;
	private	bool				bPlaying = false;


	#region Singleton
	private static GameTapTap s_Instance = null;

	public static GameTapTap instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (GameTapTap)) as GameTapTap;
				if (s_Instance == null)
					Debug.Log("Could not locate an GameTapTap object. \n You have to have exactly one GameTapTap in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	void Start()
	{
		FadeManager.instance.FadeIn();
		// After the fade, and after the boxes have hidden themselves at start.
		Invoke("ShowReadyBox", 0.5f);
	}

	void ShowReadyBox()
	{
		PR_ReadyBox.instance.Show();
	}

	public void StartGame()
	{
		numTap = 0;
		timeLeft = roundTime;
		bPlaying = true;
		GlobalVariables.bGamePaused = false;
	}

	void Update()
	{
		if (!bPlaying || GlobalVariables.bGamePaused)
			return;

		if (Input.GetMouseButtonDown(0))
			numTap++;

		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0)
		{
			bPlaying = false;

			if (GlobalVariables.bShowDebug)
				Debug.Log("Round over, taps : " + numTap);

			IngameMenuManager.instance.objInGameMainMenu.DestroyMenu();
			summaryMenu.SetupMenu();
		}
	}
}
