/*
 * Intro screen whose skip button stops the music, fades out and loads the Menu scene two seconds
 * later, leaving time for the fade.
 */
using UnityEngine;

public class IntroMenu : Menu
{
	public UI_Button btnSkip;


	protected override void Started ()
	{
		base.Started ();
		
		btnSkip.AddEventListener(gameObject, "onSkip", "onSelectionChanged");
	}

	public void onSkip() {
		Messenger<bool>.Invoke ("OnMusicStopped", true);
		FadeManager.instance.FadeOut ();
		
		SoundManager.instance.StopMusic ();
		
		Invoke ("LoadMenu", 2);
	}
		
	private void LoadMenu() {
		Application.LoadLevel ("Menu"); 
	}
}
