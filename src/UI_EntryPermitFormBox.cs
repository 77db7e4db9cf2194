using UnityEngine;

/// <summary>
/// The entry permit form. Submitting (Enter) fills it; in the captain's cabin the captain then
/// signs it at once.
/// </summary>
public class UI_EntryPermitFormBox : HUDBox
{
	#region Singleton
	private static UI_EntryPermitFormBox s_Instance = null;

	public static UI_EntryPermitFormBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_EntryPermitFormBox)) as UI_EntryPermitFormBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_EntryPermitFormBox object. \n You have to have exactly one UI_EntryPermitFormBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	protected override void onEnter()
	{
		base.onEnter();

		PlayerProfile.EntryPermitFormFilled = true;
		Hide();

		// Scene index 8 is the captain's cabin.
		if (PlayerProfile.SceneIndex == 8)
			Messenger<bool>.Invoke("EntryPermitFormFilledInCaptainCabin", true);
	}
}
