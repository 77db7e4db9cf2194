/*
 * Hotspots for scene 10: doors to the main deck, engine room and elevator, the freezer room entry,
 * and a freezer alarm toggle. With bAllowZoomIn set, the first enter zooms the camera in after 0.1
 * s, and a second enter zooms out and performs the action. A cancelled touch while zoomed zooms
 * out without acting. Door actions first reject the player while the freezer alarm runs or freezer
 * wear is still held. They then check PPE flags, subtract score and collect health points in
 * pointsToReduce, which callbackWrongProceures applies when the dialog calls back. The alarm
 * toggle uses bFreezerRoomExited, which Scene013 sets, to judge the drill.
 */
using System.Collections;
using UnityEngine;

public class Scene010_InteractiveObject : HUDBox
{
	public Scene010ObjectType objectType;

	public GameObject iconNormal;

	public GameObject iconZoom;

	public bool bAllowZoomIn;

	/// <summary>
	/// True while the camera is zoomed in for this object; Hide clears it but does not zoom the
	/// camera out.
	/// </summary>
	private bool bZooming;

	/// <summary>
	/// Set when the zoomed-in enter has run the action; while true, CheckRayCastButton does not
	/// zoom out.
	/// </summary>
	private bool bActionTriggered;

	/// <summary>
	/// Health points collected by DoAction and consumed and reset by callbackWrongProceures.
	/// </summary>
	private int pointsToReduce;

	protected override void Started()
	{
		base.Started();
		Hide();
	}

	public override void Show()
	{
		base.Show();
		// A fresh Show re-arms the zoom-out-on-cancel path and refreshes the icons.
		bActionTriggered = false;
		ActivateIcon();
	}

	private void ActivateIcon()
	{
		// Both icons must be assigned, or the icons are left as they are. Zoomed shows iconNormal;
		// not zoomed shows iconZoom.
		if (iconNormal && iconZoom)
		{
			if (bZooming)
			{
				iconNormal.SetActive(true);
				iconZoom.SetActive(false);
			}
			else
			{
				iconNormal.SetActive(false);
				iconZoom.SetActive(true);
			}
		}
	}

	public override void Hide()
	{
		base.Hide();
		bZooming = false;
	}

	protected override void onEnter()
	{
		SoundManager.instance.PlaySFX(SFXType.SFX_Connect, Vector3.zero);
		if (bAllowZoomIn && !bZooming)
		{
			// Zoom-in is delayed 0.1 s through a string-named Invoke, so DoLateOnEnter must keep
			// its name.
			Invoke("DoLateOnEnter", 0.1f);
		}
		else if (bAllowZoomIn && bZooming)
		{
			bZooming = false;
			CameraController.instance.ZoomOutCamera();
			PlayerController.instance.SetCharacterControllable(true);
			bActionTriggered = true;
			ActivateIcon();
			IngameHUDMenu.instance.ActivateButtons();
			DoAction();
		}
		else
		{
			DoAction();
		}
	}

	private void DoLateOnEnter()
	{
		bZooming = true;
		CameraController.instance.ZoomInCamera();
		PlayerController.instance.SetCharacterControllable(false);
		bActionTriggered = false;
		IngameHUDMenu.instance.DeactivateButtons();
		ActivateIcon();
	}

	private void DoAction()
	{
		switch (objectType)
		{
		case Scene010ObjectType.MainDeckDoor:
		{
			if (GlobalVariables.bFreezerAlarmStarted)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_Freezer_Alarm_Forgot") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerAlarmForgot", "ID_DA_Wrong_FreezerAlarmForgot_Suggestion");
			}
			else if (PlayerProfile.FreezerWearOn || InventoryManager.instance.HasInInventory(InventoryType.WinterCoat) != null)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_FreezerWearShouldReturn") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerWearReturn", "ID_DA_Wrong_FreezerWearReturn_Suggestion");
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				// Left at the enum's default value for all eight lines; eight slots cover the
				// longest list of five missing items plus the closing line.
				ExpressionType[] orderExpressions = new ExpressionType[8];
				bool[] personSpeaking = new bool[8] { false, true, false, true, false, true, false, true };
				pointsToReduce = 0;
				if (!PlayerProfile.GlovesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Forgot_Gloves"));
					// Each missing main-deck item costs one health point.
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyShoesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Forgot_SafetyShoes"));
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyHatOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Forgot_SafetyHelmet"));
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyGlassesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Forgot_SafetyGlasses"));
					pointsToReduce++;
				}
				if (arrayList.Count > 0)
				{
					// The penalty is 200 per missing item and is counted before the closing line
					// is added. For example, missing gloves and glasses gives -400 and
					// pointsToReduce 2.
					ScoresManager.instance.UpdateScore(-200 * arrayList.Count, "ID_DA_Wrong_PPEItems", "ID_DA_Wrong_PPEItems_Suggestion");
					arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Checklist_Failed"));
					string[] texts = (string[])arrayList.ToArray(typeof(string));
					DialogBox_Cabin.instance.ShowWithTexts(texts, 1f, orderExpressions, personSpeaking, callbackWrongProceures);
				}
				else
				{
					// The sequence always plays; the score and success line come only while
					// Score_MainDeckPPE is false. The callback then runs with pointsToReduce at 0.
					SequenceManager.instance.PlaySequence(SequenceScene010Type.GoToMainDeck);
					if (!PlayerProfile.Score_MainDeckPPE)
					{
						ScoresManager.instance.ScoreMainDeckPPE();
						arrayList.Add(Localisation.instance.GetText("ID_MainDeck_Checklist_Succeed"));
						string[] texts = (string[])arrayList.ToArray(typeof(string));
						DialogBox_Cabin.instance.ShowWithTexts(texts, 2f, orderExpressions, personSpeaking, callbackWrongProceures);
					}
				}
			}
			break;
		}
		case Scene010ObjectType.EngineRoom:
			if (GlobalVariables.bFreezerAlarmStarted)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_Freezer_Alarm_Forgot") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerAlarmForgot", "ID_DA_Wrong_FreezerAlarmForgot_Suggestion");
			}
			else if (PlayerProfile.FreezerWearOn || InventoryManager.instance.HasInInventory(InventoryType.WinterCoat) != null)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_FreezerWearShouldReturn") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerWearReturn", "ID_DA_Wrong_FreezerWearReturn_Suggestion");
			}
			else
			{
				ArrayList arrayList = new ArrayList();
				ExpressionType[] orderExpressions = new ExpressionType[8];
				bool[] personSpeaking = new bool[8] { false, true, false, true, false, true, false, true };
				pointsToReduce = 0;
				if (!PlayerProfile.EarMuffsOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Forgot_EarMuffs"));
					// Missing ear muffs cost 3 health points but still only 200 score. For
					// example, missing ear muffs and gloves gives -400 score and 4 health points.
					pointsToReduce += 3;
				}
				if (!PlayerProfile.GlovesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Forgot_Gloves"));
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyShoesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Forgot_SafetyShoes"));
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyHatOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Forgot_SafetyHelmet"));
					pointsToReduce++;
				}
				if (!PlayerProfile.SafetyGlassesOn)
				{
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Forgot_SafetyGlasses"));
					pointsToReduce++;
				}
				if (arrayList.Count > 0)
				{
					ScoresManager.instance.UpdateScore(-200 * arrayList.Count, "ID_DA_Wrong_EngineRoomPPEItems", "ID_DA_Wrong_EngineRoomPPEItems_Suggestion");
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Checklist"));
					string[] texts = (string[])arrayList.ToArray(typeof(string));
					DialogBox_Cabin.instance.ShowWithTexts(texts, 1f, orderExpressions, personSpeaking, callbackWrongProceures);
				}
				else
				{
					ScoresManager.instance.ScorePPEItemsWorn();
					arrayList.Add(Localisation.instance.GetText("ID_EngineRoom_Succeed"));
					string[] texts = (string[])arrayList.ToArray(typeof(string));
					DialogBox_Cabin.instance.ShowWithTexts(texts, 1f, orderExpressions, personSpeaking, callbackWrongProceures);
					// Unlike the main deck, the success line and score here are shown on every
					// successful entry.
					SequenceManager.instance.PlaySequence(SequenceScene010Type.GoToEngineRoom);
				}
			}
			break;
		case Scene010ObjectType.FreezerAlarm:
			// Each enter toggles the alarm.
			GlobalVariables.bFreezerAlarmStarted = !GlobalVariables.bFreezerAlarmStarted;
			if (GlobalVariables.bFreezerAlarmStarted)
			{
				// Clearing the exit flag starts a drill; Scene013 sets it true when the player
				// leaves the freezer room properly dressed.
				GlobalVariables.bFreezerRoomExited = false;
				ScoresManager.instance.ScoreFreezerAlarmOn();
				FireAlarmParticleController.instance.StartEmit();
				UI_MessageBox_Text.instance.Show("ID_FreezerAlarmStarted", Color.green, 3f);
			}
			else
			{
				FireAlarmParticleController.instance.StopEmit();
				// Switching off counts as a successful drill only if the freezer room was exited;
				// otherwise it shows a failure line and costs 300.
				if (GlobalVariables.bFreezerRoomExited)
				{
					UI_MessageBox_Text.instance.Show("ID_FreezerAlarmOff", Color.green, 1.5f);
					string[] texts = new string[1] { Localisation.instance.GetText("ID_Freezer_Drill_Succeed") };
					DialogBox_Cabin.instance.ShowWithTexts(texts, 1f, ExpressionType.Captain_Happy);
				}
				else
				{
					string[] texts = new string[1] { Localisation.instance.GetText("ID_Freezer_Alarm_Failed_02") };
					DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Depress);
					ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_FreezerAlarmPlaying", "ID_DA_Wrong_FreezerAlarmPlaying_Suggestion");
				}
			}
			break;
		case Scene010ObjectType.FreezerRoom:
			SequenceManager.instance.PlaySequence(SequenceScene010Type.GoToFreezerRoom);
			break;
		case Scene010ObjectType.ElevatorDoor:
			if (GlobalVariables.bFreezerAlarmStarted)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_Freezer_Alarm_Forgot") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerAlarmForgot", "ID_DA_Wrong_FreezerAlarmForgot_Suggestion");
			}
			else if (PlayerProfile.FreezerWearOn || InventoryManager.instance.HasInInventory(InventoryType.WinterCoat) != null)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_FreezerWearShouldReturn") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_FreezerWearReturn", "ID_DA_Wrong_FreezerWearReturn_Suggestion");
			}
			else
			{
				PlayerController.instance.CallElevator();
				SequenceManager.instance.PlaySequence(SequenceScene010Type.CallElevator);
			}
			break;
		}
	}

	protected override void OnCancelledOnScreen3D(TouchInfo3D touchInfo)
	{
		// Only a visible, zoomed-in object responds to a cancelled touch.
		if (bActive && bZooming)
		{
			CheckRayCastButton();
		}
	}

	private void CheckRayCastButton()
	{
		if (GlobalVariables.bShowDebug)
		{
			Debug.Log("For Object : " + gameObject.name);
			Debug.Log("Checking Raycast : " + bActionTriggered + " : " + bAllowZoomIn + " : " + bZooming);
		}
		// Zooms out without running the action, restoring control and HUD buttons.
		if (bActive && !bActionTriggered && bAllowZoomIn)
		{
			bZooming = false;
			CameraController.instance.ZoomOutCamera();
			PlayerController.instance.SetCharacterControllable(true);
			IngameHUDMenu.instance.ActivateButtons();
			ActivateIcon();
		}
	}

	private int OnDialogClosed(bool val)
	{
		GlobalVariables.bCharacterControllable = true;
		return 0;
	}

	private int callbackWrongProceures(bool val)
	{
		// Health is checked before this call's reduction is applied, so a player already at zero
		// or below loses 500 and dies. The reduction still runs afterward.
		if (PlayerProfile.HealthPoints <= 0)
		{
			ScoresManager.instance.UpdateScore(-500, "ID_DA_Wrong_PPEItems", "ID_DA_Wrong_PPEItems_Suggestion");
			PlayerController.instance.MakePlayerDead();
		}
		if (pointsToReduce > 0)
		{
			HealthManager.instance.ReducePoint(pointsToReduce);
		}
		// Always reset, so a later callback cannot apply the same points twice.
		pointsToReduce = 0;
		return 0;
	}
}
