using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks for the player's name, which the dialogues use. An empty name is refused; the box cannot be
/// closed without one.
/// </summary>
public class UI_NicknameBox : HUDBox
{
	public	InputField		txtNickname;


	#region Singleton
	private static UI_NicknameBox s_Instance = null;

	public static UI_NicknameBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_NicknameBox)) as UI_NicknameBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_NicknameBox object. \n You have to have exactly one UI_NicknameBox in the scene.");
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
		string strName = txtNickname.text.Trim();
		if (strName == string.Empty)
		{
			UI_MessageBox.instance.Show(null, "ID_Warning", "ID_NicknameNeedText", MessageBoxType.OK, 0, true);
			return;
		}

		PlayerProfile.Nickname = strName;
		PlayerProfile.NicknameEntered = true;
		Hide();
	}

	protected override void onBack()
	{
	}
}
