/*
 * Hotspots for the scene 11 engine room. Doors play sequences to the alleyway or the control room,
 * and stair and platform hotspots move the player. Talking to the chief engineer opens the CE
 * dialog panel. Broadcasts hide the CE hotspot once the CE walks to the control room, and the GoUp
 * hotspot when the player goes to the platform.
 */
using UnityEngine;

public class Scene011_InteractiveObject : HUDBox
{
	public Scene011ObjectType objectType;

	protected override void Started()
	{
		base.Started();
	}

	protected override void OnScriptEnable()
	{
		base.OnScriptEnable();
		Messenger<bool>.AddListener("CEWalkedToEngineControlRoom", CEWalkedToEngineControlRoom);
		Messenger<bool>.AddListener("PlayerGoToPlatform", PlayerGoToPlatform);
	}

	protected override void OnScriptDisable()
	{
		base.OnScriptDisable();
		Messenger<bool>.RemoveListener("CEWalkedToEngineControlRoom", CEWalkedToEngineControlRoom);
		Messenger<bool>.RemoveListener("PlayerGoToPlatform", PlayerGoToPlatform);
	}

	protected override void onEnter()
	{
		base.onEnter();
		SoundManager.instance.PlaySFX(SFXType.SFX_Connect, Vector3.zero);
		if (objectType == Scene011ObjectType.enterAlleyway)
		{
			SequenceManager.instance.PlaySequence(SequenceScene011Type.GoBackToAlleyway);
		}
		else if (objectType == Scene011ObjectType.TalkToCE)
		{
			// Talking is possible only while the CE's boiler suit is not on. The player is frozen
			// while the panel is open, and each talk increments NumTimesTalkedToCE.
			if (!PlayerProfile.CEBoilerSuitOn)
			{
				PlayerController.instance.SetCharacterControllable(false);
				ChiefEngineer.instance.TurnTowardsPlayer();
				ShowInteractionDialog();
				PlayerProfile.NumTimesTalkedToCE++;
			}
		}
		else if (objectType == Scene011ObjectType.GoToControlRoom)
		{
			SequenceManager.instance.PlaySequence(SequenceScene011Type.GoToControlRoom);
		}
		else if (objectType == Scene011ObjectType.GoUp)
		{
			// Hides itself at once; the PlayerGoToPlatform broadcast also hides any GoUp instance.
			Hide();
			PlayerController.instance.EngineRoom_MoveToPlatform();
		}
		else if (objectType == Scene011ObjectType.StairLeft)
		{
			PlayerController.instance.EngineRoom_BackToGroundLeft();
		}
		else if (objectType == Scene011ObjectType.StairRight)
		{
			PlayerController.instance.EngineRoom_BackToGroundRight();
		}
	}

	private void ShowInteractionDialog()
	{
		UI_ChiefEngineerDialogs.instance.Show();
	}

	private int callbackConvincedCE(bool val)
	{
		ChiefEngineer.instance.WearPPEItems();
		return 0;
	}

	private void CEWalkedToEngineControlRoom(bool val)
	{
		// Every instance receives this; only the TalkToCE hotspot hides itself.
		if (objectType == Scene011ObjectType.TalkToCE)
		{
			Hide();
		}
	}

	private void PlayerGoToPlatform(bool val)
	{
		if (objectType == Scene011ObjectType.GoUp)
		{
			Hide();
		}
	}
}
