/*
 * Hotspots for the scene 12 control room: returning to the engine room, a CE line that marks a
 * hint as given, and entering or leaving the control panel view. Entering hides the HUD, moves the
 * camera and broadcasts "onEnterControlPanel", which makes the ExitControlPanel instance show
 * itself. Leaving restores the HUD and camera and hides that hotspot again.
 */
using UnityEngine;

public class Scene012_InteractiveObject : HUDBox
{
	public Scene012ObjectType objectType;

	protected override void Started()
	{
		base.Started();
	}

	protected override void onEnter()
	{
		base.onEnter();
		SoundManager.instance.PlaySFX(SFXType.SFX_Connect, Vector3.zero);
		if (objectType == Scene012ObjectType.enterEngineRoom)
		{
			SequenceManager.instance.PlaySequence(SequenceScene012Type.GoBackToEngineRoom);
		}
		else if (objectType == Scene012ObjectType.TalkToCE)
		{
			string[] texts = new string[1] { string.Format(Localisation.instance.GetText("ID_CE_Succeed")) };
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.ChiefEngineer_Happy);
			// Set on every talk, not only the first.
			PlayerProfile.HintGiven = true;
		}
		else if (objectType == Scene012ObjectType.EnterControlPanel)
		{
			IngameHUDMenu.instance.Hide();
			CameraController.instance.GoToControlBox();
			Messenger<bool>.Invoke("onEnterControlPanel", true);
		}
		else if (objectType == Scene012ObjectType.ExitControlPanel)
		{
			IngameHUDMenu.instance.Show();
			CameraController.instance.GoBackToNormal();
			Hide();
		}
	}

	protected override void OnScriptEnable()
	{
		base.OnScriptEnable();
		Messenger<bool>.AddListener("onEnterControlPanel", onEnterControlPanel);
	}

	protected override void OnScriptDisable()
	{
		base.OnScriptDisable();
		Messenger<bool>.RemoveListener("onEnterControlPanel", onEnterControlPanel);
	}

	private void onEnterControlPanel(bool val)
	{
		// Only the exit hotspot reacts, becoming available once the panel view is entered.
		if (objectType == Scene012ObjectType.ExitControlPanel)
		{
			Show();
		}
	}
}
