/*
 * Loading screen that shows a random tip and a percentage while a scene loads asynchronously.
 * Either start method shows the box, resets the texts and launches a coroutine. The coroutine
 * stores its AsyncOperation in async, which Update polls each frame to print progress, and it
 * hides the box one second after the load finishes.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingBox : HUDBox {
	public FontSelector txtProgress;
	public FontSelector txtTip;
	#region Singleton
	static LoadingBox s_Instance = null;
	public static LoadingBox instance
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(LoadingBox)) as LoadingBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion

	protected override void Started ()
	{
		base.Started ();
		if (GlobalVariables.bShowDebug) 
		{
			Debug.Log("Loading box started.");	
		}
	}

	/// <summary>
	/// The empty body means the base class's version of this step does not run for the loading box.
	/// </summary>
	protected override void DeactivatePopupBox ()
	{
	}

	AsyncOperation async;
	public void StartLoadLevelAsync()
	{
		Show ();
		string [] arrTips = new string []{"ID_Tips01", "ID_Tips02", "ID_Tips03", "ID_Tips04", "ID_Tips05",
			"ID_Tips06", "ID_Tips07", "ID_Tips08"};
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to 7
		// and each of the eight tips can be picked.
		string strTip = arrTips [UnityEngine.Random.Range (0, arrTips.Length)];
		txtTip.SetText (strTip, true, ELanguage.None);
		txtProgress.SetText ("0%", false, ELanguage.None);
		StartCoroutine (LoadLevelAsync ());
	}



	public void StartRestartLevelAsync()
	{
		Show ();
		string [] arrTips = new string []{"ID_Tips01", "ID_Tips02", "ID_Tips03", "ID_Tips04", "ID_Tips05",
			"ID_Tips06", "ID_Tips07", "ID_Tips08"};
		string strTip = arrTips [UnityEngine.Random.Range (0, arrTips.Length)];
		txtTip.SetText (strTip, true, ELanguage.None);
		txtProgress.SetText ("0%", false, ELanguage.None);
		StartCoroutine (RestartLevelAsync ());
	}



	IEnumerator LoadLevelAsync()
	{
		SoundManager.instance.StopMusic ();
		yield return new WaitForSeconds (0.5f);
		AnalyticsManager.instance.AddCampaignplay ();

		if (PlayerProfile.CampaignCompleted) 
		{
			async = Application.LoadLevelAsync ("EndingMenu");	
		} 
		else 
		{
			async = Application.LoadLevelAsync ("Game");
		}

		yield return async;

		if (GlobalVariables.bShowDebug) 
		{
			Debug.Log ("Loading complete");	
		}
		// Hide is scheduled by name one second after loading completes rather than being called at
		// once.
		Invoke ("Hide", 1);
	}

	IEnumerator RestartLevelAsync()
	{
		SoundManager.instance.StopMusic ();
		yield return new WaitForSeconds (0.5f);
		async = Application.LoadLevelAsync (Application.loadedLevel);

		yield return async;

		if (GlobalVariables.bShowDebug) 
		{
			Debug.Log ("Loading complete");	
		}
		Invoke ("Hide", 1);
	}

	void Update()
	{
		if(async!= null)
		txtProgress.SetText ((int)(async.progress * 100) + "%", false, ELanguage.None);
	}



	 }
