/*
 * Raises graphics quality to at least level 3 and repeats the data reset when LifeStartTime is
 * empty. After twelve seconds it fades out, then loads the intro scene one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplashMenu : MonoBehaviour
{
	public MenuAnimator[] animators;

	void Awake()
	{
		if (QualitySettings.GetQualityLevel() < 3)
		{
			QualitySettings.SetQualityLevel(3);
		}
	}
	void Start()
	{
		if (PlayerProfile.LifeStartTime == string.Empty)
		{
			PlayerProfile.ClearSavedData();
		}

		StartCoroutine(LoadMenu());
	}

	IEnumerator LoadMenu()
	{
		yield return new WaitForSeconds(12f);

		FadeManager.instance.FadeOut();

		yield return new WaitForSeconds(1f);

		Application.LoadLevel("IntroMenu");
	}
}
