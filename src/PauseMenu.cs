/*
 * Pause menu that disables camera input while open and restores it in onBack. SetupMenu fills a
 * seven-line statistics text from PlayerProfile, loads the volume sliders from saved values and,
 * after 0.1 s, switches on the toggle for the saved language. Slider moves write straight back to
 * PlayerProfile, and exit clears the drill flags before returning to the Menu scene.
 */
using UnityEngine;

public class PauseMenu : Menu
{
	public UI_Button btnTutorials;
	public UI_Button btnAnalytics;
	public UI_Button btnExit;
	public FontSelector txtAnalyticsDetails;
	
	public UI_Slider sliderSFX;
	public UI_Slider sliderMusic;

	public UI_ToggleButton btnMyanmar;
	public UI_ToggleButton btnEnglish;
	
	protected override void Started()
	{
		base.Started();
		
		btnExit.AddEventListener(gameObject, "onExit", "onSelectionChanged");
		btnTutorials.AddEventListener(gameObject, "onTutorials", "onSelectionChanged");
		btnAnalytics.AddEventListener(gameObject, "onAnalytics", "onSelectionChanged");

		btnMyanmar.AddEventListener (gameObject, "onMyanmar", "");
		btnEnglish.AddEventListener (gameObject, "onEnglish", "");
		
		sliderSFX.AddEventListener(gameObject, "onSliderSFX");
		sliderMusic.AddEventListener(gameObject, "onSliderMusic");
	}
	
	public override void  SetupMenu ()
	{
		base.SetupMenu ();
		
		CameraController.instance.DisableInput ();
		
		string strDetails = "";
		strDetails += PlayerProfile.TotalScore + "\n";
		strDetails += AldaRex.PR_Utility.GetTimeFromTick(PlayerProfile.TotalTimePlayed) + "\n";
		strDetails += AldaRex.PR_Utility.GetTimeFromTick(PlayerProfile.TotalTimeTaken) + "\n";
		strDetails += PlayerProfile.NumTimeWon + "\n";
		strDetails += PlayerProfile.NumTimeDeath + "\n";
		strDetails += PlayerProfile.NumTimeComplianceFailed + "\n";
		strDetails += PlayerProfile.NumTimeReputationFailed;
		
		txtAnalyticsDetails.SetText (strDetails, false);
		
		sliderSFX.Value = PlayerProfile.VolumeSFX;
		sliderMusic.Value = PlayerProfile.VolumeMusic;
		
		sliderSFX.AddEventListener(gameObject, "onSliderSFX");
		sliderMusic.AddEventListener(gameObject, "onSliderMusic");
		
		Invoke ("ChangeButton", 0.1f);
	}

	private void ChangeButton() {
		// Any saved language other than "Myanmar" switches on the English toggle.
		if(PlayerProfile.Language == "Myanmar") {
			btnMyanmar.ToggleOnOff (true);
		}
		else {
			btnEnglish.ToggleOnOff (true);
		}
	}

	private void onMyanmar() {
		Localisation.instance.ChangeLanguage (ELanguage.Myanmar);
	}

	private void onEnglish() {
		Localisation.instance.ChangeLanguage (ELanguage.English);
	}	
		
	private void onSliderSFX(float val) {
		PlayerProfile.VolumeSFX = val;
	}
	
	private void onSliderMusic(float val) {
		PlayerProfile.VolumeMusic = val;
		
		// Music volume is also broadcast so listeners can apply it at once; SFX volume is only
		// stored.
		Messenger<float>.Invoke ("OnMusicVolumeChanged", val);
	}
		
	protected override void onBack ()
	{
		// Camera input comes back here, so a path that closes this menu without onBack leaves the
		// camera input disabled.
		DestroyMenu();
		CameraController.instance.EnableInput ();
	}
	
	private void onRestart() {
		FadeManager.instance.FadeOut ();
		Invoke ("RestartMenu", 0.3f);
	}
	
	private void onExit() {
		FadeManager.instance.FadeOut ();
		
		// The four drill flags are cleared before leaving, so they are not still set when the Menu
		// scene loads.
		GlobalVariables.bLifeboatDrillStarted = false;
		GlobalVariables.bRandomDrillStarted = false;
		GlobalVariables.bSmokeDrillStarted = false;
		GlobalVariables.bFreezerAlarmStarted = false;
				
		Invoke ("LoadMenu", 0.5f);
	}
	
	private void onTutorials() {
		// Closes the pause menu and restores camera input before the tutorials box opens.
		onBack ();
		TutorialsBox.instance.Show();
	}

	private void onAnalytics() {
		Box_GameDetailedAnalytics.instance.Show();
	}
	
	private void ShowTutorials() {
		TutorialsBox.instance.Show();
	}
	
	private void LoadMenu() {
		Application.LoadLevel ("Menu"); 
	}
	
	private void RestartMenu() {
		LoadingBox.instance.StartRestartLevelAsync ();
	}
}
