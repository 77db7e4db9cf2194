using UnityEngine;

/// <summary>
/// The talk with the chief engineer, who works without his PPE. Urging him to wear it (btnEnter)
/// convinces him: he puts on his gear and goes to the engine control room. Agreeing with him
/// (btnAgree) costs points; Back just ends the talk.
/// </summary>
public class UI_ChiefEngineerDialogs : HUDBox
{
	public	FontSelector	txtDialog;
	public	UI_Button		btnAgree;


	#region Singleton
	private static UI_ChiefEngineerDialogs s_Instance = null;

	public static UI_ChiefEngineerDialogs instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_ChiefEngineerDialogs)) as UI_ChiefEngineerDialogs;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_ChiefEngineerDialogs object. \n You have to have exactly one UI_ChiefEngineerDialogs in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	protected override void Started()
	{
		btnAgree.AddEventListener(gameObject, "onAgree", "onSelectionChanged");
	}

	public override void Show()
	{
		base.Show();

		txtDialog.SetText("ID_CE_Dialog");
		btnEnter.SetText("ID_CE_Convince");
		btnAgree.SetText("ID_CE_Agree");
	}

	/// <summary>
	/// The engineer keeps control until he is in the control room; the screen is dark while he
	/// climbs down and dresses, and ChiefEngineer brings it back.
	/// </summary>
	protected override void onEnter()
	{
		base.onEnter();
		Hide();

		ChiefEngineer.instance.WearPPEItems();
		ScoresManager.instance.ScoreConvinceCE();
		Messenger<bool>.Invoke("CEWalkedToEngineControlRoom", true);

		Invoke("FadeOut", 1f);
	}

	void FadeOut()
	{
		FadeManager.instance.FadeOut();
	}

	void onAgree()
	{
		ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_ConvinceToCE", "ID_DA_Wrong_ConvinceToCE_Suggestion");
		onBack();
	}

	protected override void onBack()
	{
		if (!bActive)
			return;

		Hide();
		PlayerController.instance.SetCharacterControllable(true);
	}
}
