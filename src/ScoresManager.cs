/*
 * Awards points for one-off gameplay achievements and pushes each change to the profile, the HUD,
 * the score box, analytics and, when a user is logged in, an online score. Each Score method
 * checks a PlayerProfile flag, or a per-index or per-type record, then sets it and calls
 * UpdateScore with a fixed point value and localisation IDs. Repeat triggers therefore add nothing
 * while that flag stays set. UpdateScore is the single path in this class that changes
 * PlayerProfile.TotalScore. Other code reaches the component through the lazily cached static
 * instance.
 */
using UnityEngine;

public class ScoresManager : MonoBehaviour {

	/// <summary>
	/// Cached singleton reference, filled on first access to instance and cleared on quit.
	/// </summary>
	private static ScoresManager s_Instance = null;
	/// <summary>
	/// Looks up the scene's ScoresManager on first use and caches it. If none exists it logs a
	/// message and returns null, and because the cache stays null the lookup runs again on the next
	/// access. With several in the scene, whichever one FindObjectOfType returns is used.
	/// </summary>
	public static ScoresManager instance {
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = GameObject.FindObjectOfType (typeof(ScoresManager)) as ScoresManager;
				
				if (s_Instance == null) {
					Debug.Log("Could not locate an ScoresManager object. \n You have to have exactly one ScoresManager in the scene.");
				}
			}
			return s_Instance;
		}
	}

	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit () {
		s_Instance = null;
	}

	/// <summary>
	/// Applies a score delta: reports it to analytics, adds it to PlayerProfile.TotalScore,
	/// refreshes the HUD with the new total, updates the score box, and uploads the total when a
	/// user is logged in. The defaults give reason and explanation "ID_Error", an empty item type
	/// and bCorrect false, which is what the point-only callers send. Example: with a total of
	/// 1200, ScoreGetKeys passes 200, the total becomes 1400, the HUD shows 1400 and
	/// IncreaseScore(200) runs.
	/// </summary>
	public void UpdateScore(int point, string id_reason = "ID_Error", string id_explanation = "ID_Error", string itemType = "", bool bCorrect = false)
	{
		// Analytics receives the raw delta and the IDs before the total changes.
		AnalyticsManager.instance.AddScoreDetailedAnalytics(id_reason, id_explanation, itemType, point, bCorrect);

		PlayerProfile.TotalScore += point;
		// The HUD refresh is skipped when no IngameHUDMenu instance is found; the total is still
		// updated.
		if ( IngameHUDMenu.instance != null )
			IngameHUDMenu.instance.UpdateScore(PlayerProfile.TotalScore);

		if ( GlobalVariables.bShowDebug )
			Debug.Log ("Updating score : " + point);

		// Only a strictly positive point goes to IncreaseScore. Zero and negative values go to
		// DecreaseScore with their sign unchanged, so a delta of -100 arrives as -100.
		if ( point > 0 )
			ScoreManagerBox.instance.IncreaseScore(point);
		else
			ScoreManagerBox.instance.DecreaseScore(point);

		// Sends the new running total, not the delta.
		if ( AldaRex.PR_User.LoggedIn )
		{
			AldaRex.PR_Score prScore = new AldaRex.PR_Score();
			prScore.UpdateScore(PlayerProfile.TotalScore, -1, true, null);
		}
	}

	// DA_CheckedTelephoneList
	public void ScoreCheckTelephoneList()
	{
		// The flag is set before the award, so it stays set even if UpdateScore stops partway, and
		// any later call adds nothing.
		if ( PlayerProfile.Score_CheckTelephoneList == false )
		{
			PlayerProfile.Score_CheckTelephoneList = true;
			UpdateScore(200, "ID_DA_CheckedTelephoneList", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_GetKeys
	public void ScoreGetKeys()
	{
		if ( PlayerProfile.Score_GetKeys == false )
		{
			PlayerProfile.Score_GetKeys = true;
			UpdateScore(200, "ID_DA_GotKeys", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_EnterBookshelf
	public void ScoreEnterBookshelf()
	{
		if ( PlayerProfile.Score_EnterBookShelf == false )
		{
			PlayerProfile.Score_EnterBookShelf = true;
			UpdateScore(200, "ID_DA_EnteredBookshelf", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_ReadBook
	public void ScoreReadBook(int index)
	{
		// Books are tracked per index, so each distinct index scores 200 once; the index text is
		// recorded as the analytics item type.
		if ( PlayerProfile.IsBookRead(index) == false )
		{
			PlayerProfile.SetBookRead(index);
			UpdateScore(200, "ID_DA_ReadBook", "ID_DA_YouRight", index.ToString(), true);
		}
	}

	// DA_CallElectrician
	public void ScoreCallElectrician()
	{
		if ( PlayerProfile.Score_CallElectrician == false )
		{
			PlayerProfile.Score_CallElectrician = true;
			UpdateScore(500, "ID_DA_CalledElectrician", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_CheckCalibration
	public void ScoreCheckCalibrationRecords()
	{
		if ( PlayerProfile.Score_CheckCalibrationRecords == false )
		{
			PlayerProfile.Score_CheckCalibrationRecords = true;
			// The award comes before the dialog, so the total already includes these 500 points
			// when the confirmation text is requested.
			UpdateScore(500, "ID_DA_CheckCalibration", "ID_DA_YouRight", string.Empty, true);

			var desc = Localisation.instance.GetText("ID_CalibrationRecords_Checked");
			string[] desclist = { desc };
			// Shows one localised line with the happy captain expression;
			// callbackCheckedCalibration runs when the dialog invokes its callback.
			DialogBox_Cabin.instance.ShowWithTexts(desclist, 0f, ExpressionType.Captain_Happy, false, callbackCheckedCalibration, true);
		}
	}

	/// <summary>
	/// Dialog callback: ignores its bool argument, re-enables the Camera_MegazineController camera
	/// and returns 0.
	/// </summary>
	int callbackCheckedCalibration(bool val) 
	{
		Camera_MegazineController.instance.EnableCamera();
		return 0;
	}

	// DA_PornReport
	public void ScorePornReport()
	{
		if ( PlayerProfile.Score_PornReport == false )
		{
			PlayerProfile.Score_PornReport = true;
			UpdateScore(500, "ID_DA_PornReported", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_NearMissFormSubmitted
	public void ScoreNearMissFormSubmitted()
	{
		if ( PlayerProfile.Score_NearMissFormSubmitted == false )
		{
			PlayerProfile.Score_NearMissFormSubmitted = true;
			UpdateScore(500, "ID_DA_NearMissFormSubmitted", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_GoToStorageRoom
	public void ScoreGoToStorageRoom()
	{
		if ( PlayerProfile.Score_GoToStorageRoom == false )
		{
			PlayerProfile.Score_GoToStorageRoom = true;
			UpdateScore(200, "ID_DA_WentToStorageRoom", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_LockStorageRoom
	public void ScoreLockStorageRoom()
	{
		if ( PlayerProfile.Score_LockStorageRoom == false )
		{
			PlayerProfile.Score_LockStorageRoom = true;
			UpdateScore(500, "ID_DA_LockedStorageRoom", "ID_DA_YouRight", string.Empty, true);

			var desc = Localisation.instance.GetText("ID_DoorLock_Correct");
			string[] desclist = { desc };
			// Same confirmation pattern as the calibration check, but with a null callback, so no
			// camera is re-enabled afterwards.
			DialogBox_Cabin.instance.ShowWithTexts(desclist, 0f, ExpressionType.Captain_Happy, false, null, true);
		}
	}

	//DA_PushAlarm
	public void ScorePushAlarm()
	{
		if ( PlayerProfile.Score_PushAlarm == false )
		{
			PlayerProfile.Score_PushAlarm = true;
			UpdateScore(500, "ID_DA_PushAlarm", "ID_DA_YouRight", string.Empty, true);
		}
	}

	//DA_PutLadder
	public void ScorePutLadder()
	{
		if ( PlayerProfile.Score_PutLadder == false )
		{
			PlayerProfile.Score_PutLadder = true;
			UpdateScore(500, "ID_DA_PutLadder", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_InventoryCollected
	public void ScoreInventoryCollected(InventoryType type)
	{
		// Inventory types are tracked individually, so each type scores 200 once, and
		// type.ToString() becomes the analytics item type.
		if ( PlayerProfile.IsInventoryCollected(type) == false )
		{
			PlayerProfile.SetInventoryCollected(type);
			UpdateScore(200, "ID_DA_InventoryCollected", "ID_DA_YouRight", type.ToString(), true);
		}
	}

	//DA_MusterPanelFilled
	public void ScoreMusterPanel()
	{
		if ( PlayerProfile.Score_MusterPanel == false )
		{
			PlayerProfile.Score_MusterPanel = true;
			UpdateScore(500, "ID_DA_MusterPanelFilled", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_EmergencyMusterPanelFilled
	public void ScoreEmergencyMusterPanel()
	{
		if ( PlayerProfile.Score_EmergencyMusterStationSigned == false )
		{
			PlayerProfile.Score_EmergencyMusterStationSigned = true;
			UpdateScore(500, "ID_DA_EmergencyMusterPanelFilled", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_CompletedLifeboatDrill
	public void ScoreLifeboatDrillFinished()
	{
		// This guard uses PlayerProfile.LifeboatDrillFinished rather than a Score_ flag, so any
		// code that sets that flag first also prevents this award.
		if ( PlayerProfile.LifeboatDrillFinished == false )
		{
			PlayerProfile.LifeboatDrillFinished = true;
			UpdateScore(500, "ID_DA_CompletedLifeboatDrill", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_LifejacketReturned
	public void ScoreLifeJacketReturn()
	{
		if ( PlayerProfile.Score_LifeJacketReturn == false )
		{
			PlayerProfile.Score_LifeJacketReturn = true;
			UpdateScore(500, "ID_DA_LifejacketReturned", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_UsedEmergencyStairs
	public void ScoreUseEmergencyStairs()
	{
		if ( PlayerProfile.Score_UseEmergencyStairs == false )
		{
			PlayerProfile.Score_UseEmergencyStairs = true;
			UpdateScore(500, "ID_DA_UsedEmergencyStairs", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_PassedPSC
	public void ScorePassedPSC()
	{
		if ( PlayerProfile.Score_PassedPSC == false )
		{
			PlayerProfile.Score_PassedPSC = true;
			// PassedPSC and AllPPEReturned carry the largest award in this class, 1000 points.
			UpdateScore(1000, "ID_DA_PassedPSC", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_SwapAlcoholBottle
	public void ScoreSwapAlcoholBottle()
	{
		if ( PlayerProfile.Score_SwapAlcoholBottle == false )
		{
			PlayerProfile.Score_SwapAlcoholBottle = true;
			UpdateScore(500, "ID_DA_SwapAlcoholBottle", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_EntryPermitSigned
	public void ScoreEntryPermitSigned()
	{
		if ( PlayerProfile.Score_EntryPermitSigned == false )
		{
			PlayerProfile.Score_EntryPermitSigned = true;
			UpdateScore(500, "ID_DA_EntryPermitSigned", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_MainDeckPPEItemsWorn
	public void ScoreMainDeckPPE()
	{
		if ( PlayerProfile.Score_MainDeckPPE == false )
		{
			PlayerProfile.Score_MainDeckPPE = true;
			// Worth 800, between the common 500 and the top 1000.
			UpdateScore(800, "ID_DA_MainDeckPPEItemsWorn", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_FreezerAlarm
	public void ScoreFreezerAlarmOn()
	{
		if ( PlayerProfile.Score_FreezerAlarmOn == false )
		{
			PlayerProfile.Score_FreezerAlarmOn = true;
			UpdateScore(500, "ID_DA_FreezerAlarm", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_WearJacket
	public void ScoreFreezerWearJacket()
	{
		if ( PlayerProfile.Score_FreezerWearJacket == false )
		{
			PlayerProfile.Score_FreezerWearJacket = true;
			UpdateScore(500, "ID_DA_WearJacket", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_PPEItemsWorn
	public void ScorePPEItemsWorn()
	{
		if ( PlayerProfile.Score_PPEItemsWorn == false )
		{
			PlayerProfile.Score_PPEItemsWorn = true;
			UpdateScore(500, "ID_DA_PPEItemsWorn", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_SmellWater
	public void ScoreSmellWater()
	{
		if ( PlayerProfile.Score_SmellWater == false )
		{
			PlayerProfile.Score_SmellWater = true;
			UpdateScore(500, "ID_DA_SmellWater", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_SmellChemical
	public void ScoreSmellChemical()
	{
		if ( PlayerProfile.Score_SmellChemical == false )
		{
			PlayerProfile.Score_SmellChemical = true;
			UpdateScore(500, "ID_DA_SmellChemical", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_DisposeChemical
	public void ScoreDisposeChemical()
	{
		if ( PlayerProfile.Score_DisposeChemical == false )
		{
			PlayerProfile.Score_DisposeChemical = true;
			UpdateScore(500, "ID_DA_DisposeChemical", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_ConvinceCE
	public void ScoreConvinceCE()
	{
		if ( PlayerProfile.Score_ConvinceCE == false )
		{
			PlayerProfile.Score_ConvinceCE = true;
			UpdateScore(500, "ID_DA_ScoreConvinceCE", "ID_DA_YouRight", string.Empty, true);
		}
	}
	
	// ID_Error
	public void ScoreSwitchFirepumpOn()
	{
		if ( PlayerProfile.Score_SwitchFirepumpOn == false )
		{
			PlayerProfile.Score_SwitchFirepumpOn = true;
			// Called with points only, so analytics receives "ID_Error" for reason and
			// explanation, an empty item type and bCorrect false.
			UpdateScore(500);
		}
	}

	// ID_Error
	public void ScoreSwitchFirepumpOff()
	{
		if ( PlayerProfile.Score_SwitchFirepumpOff == false )
		{
			PlayerProfile.Score_SwitchFirepumpOff = true;
			// Same defaulted analytics entry as the switch-on award.
			UpdateScore(500);
		}
	}

	// DA_Pylon
	public void ScorePutOrangePylon()
	{
		if ( PlayerProfile.Score_PutOrangePylon == false )
		{
			PlayerProfile.Score_PutOrangePylon = true;
			UpdateScore(500, "ID_DA_Pylon", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_PylonBallastTank
	public void ScorePutOrangePylonBallastTank()
	{
		if ( PlayerProfile.Score_PutOrangePylonBallastTank == false )
		{
			PlayerProfile.Score_PutOrangePylonBallastTank = true;
			UpdateScore(500, "ID_DA_PylonBallastTank", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_CleanLeakedOil
	public void ScoreCleanLeakedOil()
	{
		if ( PlayerProfile.Score_CleanLeakedOil == false )
		{
			PlayerProfile.Score_CleanLeakedOil = true;
			UpdateScore(500, "ID_DA_CleanLeakedOil", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_TightenedValve
	public void ScoreTightenedValve()
	{
		if ( PlayerProfile.Score_TightenedValve == false )
		{
			PlayerProfile.Score_TightenedValve = true;
			UpdateScore(500, "ID_DA_TightenedValve", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// ID_Error
	public void ScoreHatchClose()
	{
		if ( PlayerProfile.Score_HatchClose == false )
		{
			PlayerProfile.Score_HatchClose = true;
			// Point-only call; analytics gets the default IDs.
			UpdateScore(500);
		}
	}

	// DA_RubishThrownOnCorrectBin
	public void ScoreRubbishCorrectBinThrown(InventoryType type)
	{
		// Correct-bin throws are recorded per type, and each type pays 500 once.
		if ( PlayerProfile.IsRubbishCorrectBinThrown(type) == false )
		{
			PlayerProfile.SetRubbishCorrectBinThrown(type);
			UpdateScore(500, "ID_DA_RubishThrownOnCorrectBin", "ID_DA_YouRight", type.ToString(), true);
		}
	}

	// DA_UsedGasFreeingFan
	public void ScoreUseGasFreeingFan()
	{
		if ( PlayerProfile.Score_UseGasFreeingFan == false )
		{
			PlayerProfile.Score_UseGasFreeingFan = true;
			UpdateScore(500, "ID_DA_UsedGasFreeingFan", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// ID_Error
	public void ScoreUseFirehose()
	{
		if ( PlayerProfile.Score_UseFirehose == false )
		{
			PlayerProfile.Score_UseFirehose = true;
			// Point-only call; analytics gets the default IDs.
			UpdateScore(500);
		}
	}

	// DA_UsedDetectorTop
	public void ScoreUseDetectorTop()
	{
		if ( PlayerProfile.Score_UseDetectorTop == false )
		{
			PlayerProfile.Score_UseDetectorTop = true;
			UpdateScore(500, "ID_DA_UsedDetectorTop", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_UsedDetectorBottom
	public void ScoreUseDetectorBottom()
	{
		if ( PlayerProfile.Score_UseDetectorBottom == false )
		{
			PlayerProfile.Score_UseDetectorBottom = true;
			UpdateScore(500, "ID_DA_UsedDetectorBottom", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_BallastTankPPEWorn
	public void ScoreWearBallastTankItems()
	{
		if ( PlayerProfile.Score_WearBallastTankItems == false )
		{
			PlayerProfile.Score_WearBallastTankItems = true;
			UpdateScore(500, "ID_DA_BallastTankPPEWorn", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_Toolkit
	public void ScoreCollectToolkit()
	{
		if ( PlayerProfile.Score_CollectToolkit == false )
		{
			PlayerProfile.Score_CollectToolkit = true;
			// At 300, the toolkit award is the only one of that size here.
			UpdateScore(300, "ID_DA_Toolkit", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_FixedGangway
	public void ScoreFixGangway()
	{
		if ( PlayerProfile.Score_FixGangway == false )
		{
			PlayerProfile.Score_FixGangway = true;
			UpdateScore(500, "ID_DA_FixedGangway", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_FixedNet
	public void ScoreFixNet()
	{
		if ( PlayerProfile.Score_FixNet == false )
		{
			PlayerProfile.Score_FixNet = true;
			UpdateScore(500, "ID_DA_FixedNet", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_PPEItemsReturned
	public void ScoreAllPPEReturned()
	{
		if ( PlayerProfile.Score_AllPPEReturned == false )
		{
			PlayerProfile.Score_AllPPEReturned = true;
			UpdateScore(1000, "ID_DA_PPEItemsReturned", "ID_DA_YouRight", string.Empty, true);
		}
	}

	// DA_ItemsReturned
	public void ScoreInventoryReturned(InventoryType type)
	{
		if ( PlayerProfile.IsInventoryReturned(type) == false )
		{
			// Returns are tracked per type, separately from collection, so the same type can score
			// 200 when collected and another 200 when returned.
			PlayerProfile.SetInventoryReturned(type);
			UpdateScore(200, "ID_DA_ItemsReturned", "ID_DA_YouRight", type.ToString(), true);
		}
	}

	// DA_ProtectionBrought
	public void ScoreProtectionBrought()
	{
		if ( PlayerProfile.Score_ProtectionBrought == false )
		{
			PlayerProfile.Score_ProtectionBrought = true;
			UpdateScore(500, "ID_DA_ProtectionBrought", "ID_DA_YouRight", string.Empty, true);
		}
	}

}
