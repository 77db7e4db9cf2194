/*
 * Simulates a gas detector reading. Show resets the four readouts, flashes a detecting label and
 * sets the serial text by whether the calibrated detector is in use. It then animates each reading
 * to a target chosen from that flag, the scene index and the ballast and gas flags. After five
 * seconds a coroutine shows the results and re-enables the back button. In scenes 13 and 15 it
 * also either takes points for the uncalibrated detector or records progress flags in
 * PlayerProfile.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GasDetectorPanelBox : HUDBox 
{
	public FlashingText txtFlashing;

	public AnimatedNumber txtComb;
	public AnimatedNumber txtO2;
	public AnimatedNumber txtCO;
	public AnimatedNumber txtH2S;
	
	public Text txtSerialNum;
	
	
	#region Singleton
	private static GasDetectorPanelBox s_Instance = null;
	
	
	// Game Instance Singleton
	public static GasDetectorPanelBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof (GasDetectorPanelBox)) as GasDetectorPanelBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an GasDetectorPanelBox object. \n You have to have exactly one GasDetectorPanelBox in the scene.");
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
		base.Started();
	}
	
    public override void Show()
    {
        base.Show();

		// The back button stays off until StartGasDetector turns it on after five seconds.
		btnBack.SetInteractable(false);

		txtFlashing.Reset();
		txtComb.Reset();
		txtO2.Reset();
		txtCO.Reset();
		txtH2S.Reset();
		
		if (!GlobalVariables.bUsingCalibratedGasDetector)
		{
			txtSerialNum.text = "GD0004MG-A";
		}
		else
		{
			txtSerialNum.text = "GD0004MG-B";
		}

		txtFlashing.SetText("DETECTING");
		txtFlashing.StartFlashing();

		// Uncalibrated oxygen always ends at 10 and H2S at 4; only the other arguments change with
		// the scene index.
		if (!GlobalVariables.bUsingCalibratedGasDetector)
		{
			if (PlayerProfile.SceneIndex == 2 || PlayerProfile.SceneIndex == 13) // Before open ballast
			{
				txtComb.AnimatedTo(0, 1, "%");
				txtO2.AnimatedTo(10, 3, "%");
				txtCO.AnimatedTo(0, 1, "%");
				txtH2S.AnimatedTo(4, 2, "PPM");
			}
			else // After open ballast
			{
				txtComb.AnimatedTo(0, 3, "%");
				txtO2.AnimatedTo(10, 4, "%");
				txtCO.AnimatedTo(0, 2, "%");
				txtH2S.AnimatedTo(4, 2, "PPM");
			}
		}
		else
		{
			// ballast not opened yet
			if ((PlayerProfile.SceneIndex == 2 || PlayerProfile.SceneIndex == 13) && !PlayerProfile.BallastTankOpened)
			{
				// Calibrated oxygen ends at 21 before the ballast is opened in scenes 2 or 13, at
				// 18 while gases are not freed, and at 21 with H2S at 0 once they are.
				txtComb.AnimatedTo(0, 3, "%");
				txtO2.AnimatedTo(21, 4, "%");
				txtCO.AnimatedTo(0, 2, "%");
				txtH2S.AnimatedTo(4, 2, "PPM");
			}
			// Gas high : gases not released
			else if (!PlayerProfile.FreedAllGases)
			{
				txtComb.AnimatedTo(0, 3, "%");
				txtO2.AnimatedTo(18, 4, "%");
				txtCO.AnimatedTo(0, 5, "%");
				txtH2S.AnimatedTo(4, 2, "PPM");
			}
			else
			{
				txtComb.AnimatedTo(0, 3, "%");
				txtO2.AnimatedTo(21, 4, "%");
				txtCO.AnimatedTo(0, 2, "%");
				txtH2S.AnimatedTo(0, 2, "PPM");
			}
		}

		StartCoroutine(StartGasDetector());
    }
	
	IEnumerator StartGasDetector()
	{
		yield return new WaitForSeconds(5);
		
		txtFlashing.StopFlashing();
		txtFlashing.SetText("RESULTS");
		
		btnBack.SetInteractable(true);
		
		// Only these two scene indexes turn the reading into a score change or a progress flag.
		if (PlayerProfile.SceneIndex == 13 || PlayerProfile.SceneIndex == 15)
		{
		    if (!GlobalVariables.bUsingCalibratedGasDetector)
		    {
			    string str01  = Localisation.instance.GetText("ID_UnCalibratedGasDetector");
			    string[] strDialogs = {str01};
			    DialogBox_Cabin.instance.ShowWithTexts(strDialogs, 0.0f, ExpressionType.Captain_Depress, false, null, true);

				ScoresManager.instance.UpdateScore(-400, "ID_DA_Wrong_GasDetectorNotCalibrated", "ID_DA_Wrong_GasDetectorNotCalibrated_Suggestion");
		    }
		    else
		    {
		    	if (!PlayerProfile.FreedAllGases)
			    {
		    		// Gas high
		    		if (PlayerProfile.BallastTankOpened)
		    		{
		    			PlayerProfile.GasDetectorUsed = true;
		    		}
			    }
			    else
			    {
			    	PlayerProfile.GasDetectorFreeTested = true;
			    }
		    }
		}
	}
	
}
