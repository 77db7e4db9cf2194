/*
 * Clears saved profile data when LifeStartTime is empty, then loads the splash scene.
 */
using UnityEngine;

public class PreSplashMenu : MonoBehaviour
{
	void Start()
	{
		if (PlayerProfile.LifeStartTime == string.Empty)
		{
			PlayerProfile.ClearSavedData();
		}

		Application.LoadLevel("SplashMenu");
	}
}
