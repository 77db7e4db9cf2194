using UnityEngine;

/// <summary>
/// A short coloured message that closes itself after the given seconds.
/// </summary>
public class UI_MessageBox_Text : HUDBox
{
	public	FontSelector	txtMessage;


	#region Singleton
	private static UI_MessageBox_Text s_Instance = null;

	public static UI_MessageBox_Text instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_MessageBox_Text)) as UI_MessageBox_Text;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_MessageBox_Text object. \n You have to have exactly one UI_MessageBox_Text in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	/// <summary>
	/// A new message replaces the one showing and gets its own time.
	/// </summary>
	public void Show(string strText, Color color, float time, bool bLocalise = true)
	{
		CancelInvoke("Hide");
		CancelInvoke("DeactivatePopupBox");
		Show();

		txtMessage.SetText(strText, bLocalise);
		txtMessage.SetColor(color);

		Invoke("Hide", time);
	}
}
