/*
 * End-of-game summary that shows the GameTapTap tap count as the score. In challenge mode,
 * SetupMenu sends the count as a round update, disables the retry button and shows a busy
 * indicator that callbackRoundUpdate hides. In other modes it posts a logged-in user's score
 * through PR_Score. The buttons fade out and, 0.5 seconds later, either restart the level or load
 * the menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AldaRex;

public class AldaRex_SummaryMenu : Menu
{
	public Text txtYourScore;
	public Text txtRivalsScore;
	public Text txtStatus;

	public UI_Button btnChallengeAgain;
	public UI_Button btnExit;

	public AldaRexGameMode gameMode;
	
	//=============

	protected override void Started()
	{
		base.Started();

		btnChallengeAgain.AddEventListener(gameObject, "onChallengeAgain");
		btnExit.AddEventListener(gameObject, "onExit");
	}

	public override void SetupMenu()
	{
		base.SetupMenu();
		txtYourScore.text = "Your score : " + GameTapTap.instance.numTap;

		if (gameMode == AldaRexGameMode.Challenge)
		{
			btnChallengeAgain.SetInteractable(false);
			PR_GameSession.GameSession.UpdateRound(GameTapTap.instance.numTap, callbackRoundUpdate);
			BusyIndicatorBox.instance.Show();
		}
		else
		{
			btnChallengeAgain.SetInteractable(true);
			
			//Update the score back to the server
			if (AldaRex.PR_User.LoggedIn)
			{
				Debug.Log("Updating the scores to the server!");
				PR_Score curScore = new PR_Score();
				curScore.UpdateScore(GameTapTap.instance.numTap, -1, true);
			}
		}
	}
	
	void onChallengeAgain()
	{
		// Both game modes currently restart the same way.
		if (gameMode == AldaRexGameMode.Challenge)
		{
			FadeManager.instance.FadeOut();
			Invoke("RestartGame", 0.5f);
		}
		else
		{
			FadeManager.instance.FadeOut();
			Invoke("RestartGame", 0.5f);
		}
	}
	
	void onExit(MenuType type)
	{
		FadeManager.instance.FadeOut();
		Invoke("LoadMenu", 0.5f);
	}
	
	//======================
	
	void RestartGame()
	{
		LoadingBox.instance.StartRestartLevelAsync();
	}
	
	void LoadMenu()
	{
		Application.LoadLevel("AldaRex_Menu");
	}

	//==============
	
	int callbackRoundUpdate(WWW www)
	{
		// The indicator is hidden before the reply is parsed, so it closes whatever code comes
		// back.
		BusyIndicatorBox.instance.Hide();
		int code = -1;
		
		Hashtable data = PR_Resource.LoadData(www.text, out code);
		
		// Only code 200 parses the session. If this player is the winner, their player info is
		// refreshed; any other code changes nothing further.
		if (code == 200)
		{
			PR_GameSession gameSession = new PR_GameSession(data);
			if (PR_Player.Player._id == gameSession.winner_player_id)
			{
				PR_Player.Player.RefreshPlayerInfo();
			}
		}

		return 0;
	}
}
