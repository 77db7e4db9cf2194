/*
 * Plays the closing scene. After the fade-in, a four-line dialog opens whose last line and final
 * expression depend on whether the inventory holds a condom. When the dialog ends, callbackDialog
 * picks happy or sad music and rain, marks the campaign complete and starts one of two coroutines.
 * Each coroutine fades out, swaps cam007 for cam008, plays the ending animation and then opens the
 * summary menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndingMenu : Menu {
	public MenuAnimator 		animatorEnding;

	public GameObject	cam007;
	public GameObject	cam008;

	private bool		bBringProtection;
	
	public EndingMenu() {
	}

	protected override void Started () {
		base.Started ();

		FadeManager.instance.FadeIn ();
		// Starts the dialog one second after the fade-in begins.
		Invoke("ShowProtectionDialog", 1f);
	}

	public void ShowProtectionDialog() {
		string	strDialog_1 = Localisation.instance.GetText("ID_LoveDialog_01");
		string	strDialog_2 = Localisation.instance.GetText("ID_LoveDialog_02");
		string	strDialog_3 = Localisation.instance.GetText("ID_LoveDialog_03");
		string	strDialog_Succeed = Localisation.instance.GetText("ID_LoveDialog_Succeed");

		ExpressionType[] exprs = { ExpressionType.Girlfriend_Happy, ExpressionType.Ricky_Happy, ExpressionType.Girlfriend_Happy, ExpressionType.Ricky_Happy};
		// flips holds eight alternating entries against four texts and four expressions.
		bool[] flips = { false, true, false, true, false, true, false, true};

		bBringProtection = InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.Condom, (int)Scene001ObjectType.Null), false);
		if(!bBringProtection) {
			strDialog_Succeed = Localisation.instance.GetText("ID_LoveDialog_Failed");
			// Without protection, the last line becomes the failure text and exprs[3] turns from
			// Ricky_Happy to Ricky_Depress.
			exprs[3] = ExpressionType.Ricky_Depress;
		}


		string[] strs = { strDialog_1, strDialog_2, strDialog_3, strDialog_Succeed };

		DialogBox_Cabin.instance.ShowWithTexts (strs, 0, exprs, flips, callbackDialog, true);
	}

	int callbackDialog(bool val) {
		if(bBringProtection) {
			SoundManager.instance.ChangeBackgroundMusic((int)AudioBGType.BG_HappyEnding);
			EndingRainManager.instance.Stop();
			StartCoroutine(MissionSucceed());
		} else {
			SoundManager.instance.PlaySFX(SFXType.SFX_NeedleScratch, Vector3.zero, 1);
			SoundManager.instance.ChangeBackgroundMusic((int)AudioBGType.BG_SadEnding);
			EndingRainManager.instance.MakeHeavy();
			StartCoroutine(MissionFailed());			
		}

		// Set on both branches, after the chosen coroutine has been started.
		PlayerProfile.CampaignCompleted = true;

		return 0;
	}
	
	void onMessageBoxOKClicked(int returnedCode) {
	}
	
	void onMessageBoxCancelledClicked(int returnedCode) {
	}
	
	int callbackDialogFinalSucceed(bool val) {
		StartCoroutine(MissionSucceed());
		return 0;
	}

	int callbackDialogFinalFailed(bool val) {
		StartCoroutine(MissionFailed());
		return 0;
	}

	IEnumerator MissionSucceed () {
		ScoresManager.instance.ScoreProtectionBrought();

		FadeManager.instance.FadeOut();
		// The 0.6 s wait covers the camera swap with the fade-out. The later waits pace fade-in
		// (0.2 s), animation start (1 s), hide (2 s) and summary (4 s), so the summary opens about
		// 7.8 s after the coroutine starts.
		yield return new WaitForSeconds (0.6f);

		PlayerControllerEnding.instance.GoHomeWithGirlfriend();
		GirlfriendControllerEnding.instance.GoHome();

		cam007.SetActive(false);
		cam008.SetActive(true);

		yield return new WaitForSeconds (0.2f);

		FadeManager.instance.FadeIn();

		yield return new WaitForSeconds (1);

		animatorEnding.ShowAnimations ();

		yield return new WaitForSeconds (2);

		animatorEnding.HideAnimations ();

		yield return new WaitForSeconds (4);

		SummaryMenu.instance.Create ();
	}

	IEnumerator MissionFailed () {
		// The -300 penalty is applied once: setting Score_ProtectionBrought afterwards stops a
		// later failure from deducting again.
		if(!PlayerProfile.Score_ProtectionBrought) {
			ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_ProtectionForgot", "ID_DA_Wrong_ProtectionForgot_Suggestion");
			PlayerProfile.Score_ProtectionBrought = true;
		}

		FadeManager.instance.FadeOut();
		yield return new WaitForSeconds (0.6f);

		GirlfriendControllerEnding.instance.GoHome ();
		PlayerControllerEnding.instance.MakeDisappointment();

		cam007.SetActive(false);
		cam008.SetActive(true);
		
		yield return new WaitForSeconds (0.2f);
		
		FadeManager.instance.FadeIn();
		
		yield return new WaitForSeconds (1);
		
		animatorEnding.ShowAnimations ();
		
		yield return new WaitForSeconds (2);
		
		animatorEnding.HideAnimations ();
		
		yield return new WaitForSeconds (4);


		SummaryMenu.instance.Create ();
	}
}
