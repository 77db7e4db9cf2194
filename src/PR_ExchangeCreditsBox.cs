/*
 * Box for moving credits from the user's main balance into the player's game balance. Started
 * binds the exchange button and reads both balances into fields. onExchange passes the user's
 * credits times buyRate to UpdatePlayerInfo and hides the box.
 */
using AldaRex;

using UnityEngine;
using UnityEngine.UI;

public class PR_ExchangeCreditsBox : HUDBox {

	static PR_ExchangeCreditsBox s_Instance = null;
	
	public static PR_ExchangeCreditsBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof (PR_ExchangeCreditsBox)) as PR_ExchangeCreditsBox;
				if (s_Instance == null)
					Debug.Log ("Could not locate an PR_ExchangeCreditsBox object. \n You have to have exactly one PR_ExchangeCreditsBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// release reference on exit
		s_Instance = null;
	}


	public FontSelector txtAmountFrom;
	public FontSelector txtAmountReceive;

	public UI_Button btnExchange;

	int mainCredits;
	int gameCredits;

	/// <summary>
	/// Multiplier from main to game credits. At 1, the whole main balance is sent; for example, 150
	/// main credits sends 150.
	/// </summary>
	float buyRate = 1;
	float sellRate = 0.8f;

	public PR_ExchangeCreditsBox ()
	{
		
	}
	
	protected override void Started()
	{
		base.Started ();

		btnExchange.AddEventListener (gameObject, "onExchange", "onSelectionChanged");

		mainCredits = PR_User.User.credits;
		gameCredits = PR_Player.Player.credits;

		

		onAmountChanged ();
	}


	public void onTransferFromChanged()
	{
	}

	public void onAmountChanged()
	{
	}

	void onExchange()
	{
		// The int cast truncates toward zero. With buyRate 1 the amount is the balance unchanged,
		// and a fractional rate would drop the remainder.
		PR_Player.Player.UpdatePlayerInfo((int)(PR_User.User.credits * buyRate));

		Hide();
	}
}
