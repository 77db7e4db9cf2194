/*
 * Freezer room exit hotspot for scene 13. Leaving requires the freezer alarm to be running and
 * freezer wear to be on. Otherwise a locked-door dialog plays; when it calls back, the player
 * freezes and dies, the alarm flag is cleared and the level restarts after a fade. A proper exit
 * scores and sets bFreezerRoomExited, which Scene010's alarm toggle reads to judge the drill.
 */
using System.Collections;
using UnityEngine;

public class Scene013_InteractiveObject : HUDBox
{
	public Scene013ObjectType objectType;

	protected override void Started()
	{
		base.Started();
	}

	protected override void onEnter()
	{
		base.onEnter();
		SoundManager.instance.PlaySFX(SFXType.SFX_Connect, Vector3.zero);
		if (objectType == Scene013ObjectType.enterAlleyway)
		{
			if (!GlobalVariables.bFreezerAlarmStarted)
			{
				string[] texts = new string[3]
				{
					Localisation.instance.GetText("ID_FreezerDoor_Locked"),
					Localisation.instance.GetText("ID_Freezer_Alarm_Forgot_01"),
					Localisation.instance.GetText("ID_Freezer_Alarm_Forgot_02")
				};
				// Three lines use default expressions; the speaker array has eight entries, more
				// than the texts need.
				ExpressionType[] orderExpressions = new ExpressionType[3];
				bool[] personSpeaking = new bool[8] { false, true, false, true, false, true, false, true };
				// Input stays disabled until callBackForgotAlarm re-enables it.
				CameraController.instance.DisableInput();
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking, callBackForgotAlarm);
			}
			else if (!PlayerProfile.FreezerWearOn)
			{
				string[] texts = new string[3]
				{
					Localisation.instance.GetText("ID_FreezerDoor_Locked"),
					Localisation.instance.GetText("ID_Freezer_Wear_Forgot_01"),
					Localisation.instance.GetText("ID_Freezer_Wear_Forgot_02")
				};
				ExpressionType[] orderExpressions = new ExpressionType[3];
				bool[] personSpeaking = new bool[8] { false, true, false, true, false, true, false, true };
				CameraController.instance.DisableInput();
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking, callBackForgotAlarm);
			}
			else
			{
				ScoresManager.instance.ScoreFreezerWearJacket();
				SequenceManager.instance.PlaySequence(SequenceScene013Type.GoBackToAlleyway);
				// Marks the drill exit so switching the alarm off in scene 10 counts as success.
				GlobalVariables.bFreezerRoomExited = true;
			}
		}
	}

	private int callBackForgotAlarm(bool val)
	{
		CameraController.instance.EnableInput();
		PlayerController.instance.FreezedAndDead();
		// Clears the global alarm flag before the restart begins.
		GlobalVariables.bFreezerAlarmStarted = false;
		StartCoroutine(RestartLevel());
		return 0;
	}

	private IEnumerator RestartLevel()
	{
		// The restart starts 6.5 s after the callback: a 6 s wait, the fade, then another 0.5 s.
		yield return new WaitForSeconds(6f);
		FadeManager.instance.FadeOut();
		yield return new WaitForSeconds(0.5f);
		LoadingBox.instance.StartRestartLevelAsync();
	}
}
