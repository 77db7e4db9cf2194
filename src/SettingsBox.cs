/*
 * Settings popup singleton. Started links toggles, buttons and sliders to handler method names,
 * Show loads the current profile values into the controls, and each handler writes its change
 * straight back to PlayerProfile. Resetting data goes through a confirmation message box; a reply
 * code of 1 clears saved data, closes this box and opens the nickname box.
 */
using UnityEngine;

public class SettingsBox : HUDBox 
{
	static SettingsBox s_Instance = null;
	
	public static SettingsBox instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(SettingsBox)) as SettingsBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public UI_Slider sliderSFX;
	public UI_Slider sliderMusic;

	public UI_ToggleButton btnMyanmar;
	public UI_ToggleButton btnEnglish;

	public UI_ToggleButton btnAutoPost;

	public UI_Button btnResetData;

	protected override void Started()
	{
		base.Started ();
		
		// Handlers are registered by method name on this GameObject, so the strings here must
		// match the method names below.
		btnMyanmar.AddEventListener(gameObject, "onMyanmar", string.Empty);
		btnEnglish.AddEventListener(gameObject, "onEnglish", string.Empty);

		btnAutoPost.AddEventListener(gameObject, "onAutoPost", "onAutoPost");

		btnResetData.AddEventListener(gameObject, "onResetData", "onSelectionChanged");

		sliderSFX.AddEventListener(gameObject, "onSliderSFX");
		sliderMusic.AddEventListener(gameObject, "onSliderMusic");
	}

	public override void Show()
	{
		base.Show();

		// Controls are reloaded from the profile on every Show, so values changed elsewhere appear
		// when the box reopens.
		sliderSFX.Value = PlayerProfile.VolumeSFX;
		sliderMusic.Value = PlayerProfile.VolumeMusic;

		// A toggle lights up only when Language is exactly "Myanmar" or "English"; any other
		// stored value leaves both off.
		btnMyanmar.ToggleOnOff(PlayerProfile.Language == "Myanmar");
		btnEnglish.ToggleOnOff(PlayerProfile.Language == "English");

		btnAutoPost.ToggleOnOff(PlayerProfile.FBAutoPost);
	}
	
	void onMyanmar()
	{
		Localisation.instance.ChangeLanguage(ELanguage.Myanmar);
	}

	void onEnglish()
	{
		Localisation.instance.ChangeLanguage(ELanguage.English);
	}

	/// <summary>
	/// Stores the toggle's state, so Show's ToggleOnOff leaves the saved value as it is.
	/// </summary>
	void onAutoPost()
	{
		PlayerProfile.FBAutoPost = btnAutoPost.IsOn();
	}

	void onResetData()
	{
		// onMessageBoxOKClicked acts only when returnedCode is 1, the same value passed here.
		UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_DataResetConfirm", MessageBoxType.OK_CANCEL, 1, true);
	}

	void onSliderSFX(float val)
	{
		PlayerProfile.VolumeSFX = val;
	}

	void onSliderMusic(float val)
	{
		PlayerProfile.VolumeMusic = val;
		// Music volume is also broadcast on the one-float Messenger channel for listeners to react
		// at once; SFX volume is only stored.
		Messenger<float>.Invoke("OnMusicVolumeChanged", val);
	}

	void onMessageBoxOKClicked(int returnedCode)
	{
		if(returnedCode == 1)
		{
			PlayerProfile.ClearSavedData();
			// Closes this box before the nickname box opens.
			base.onBack();
			UI_NicknameBox.instance.Show();
		}
	}

	protected override void onBack ()
	{
		base.onBack ();
	}
}
