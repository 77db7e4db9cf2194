using UnityEngine;

/// <summary>
/// The muster panel: one row per crew member, the player's own name among them. Registering a
/// row is handled by MusterRegistrationButton.
/// </summary>
public class UI_MusterPanelBox : HUDBox
{
	public	MusterRegistrationButton	prefabRow;
	public	Transform					objContent;
	public	string[]					strCrewNames = { "Aung Naing", "Kyaw Thu", "Zaw Min Oo", "Htet Lin" };

	private	bool						bRowsSpawned = false;


	#region Singleton
	private static UI_MusterPanelBox s_Instance = null;

	public static UI_MusterPanelBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_MusterPanelBox)) as UI_MusterPanelBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_MusterPanelBox object. \n You have to have exactly one UI_MusterPanelBox in the scene.");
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
	/// The rows are made on the first show, once the box is active, and kept; they sit under
	/// objContent, so each show enables them again and the player's row can reset itself.
	/// </summary>
	public override void Show()
	{
		base.Show();

		if (bRowsSpawned)
			return;
		bRowsSpawned = true;

		foreach (string strName in strCrewNames)
		{
			AddRow(strName);
		}
		AddRow(PlayerProfile.Nickname);
	}

	void AddRow(string strName)
	{
		MusterRegistrationButton row = Instantiate(prefabRow);
		row.gameObject.SetActive(true);
		row.transform.SetParent(objContent);
		row.transform.localScale = Vector3.one;
		row.Initialise(strName);
	}
}
