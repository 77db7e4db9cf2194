/*
 * Phone call screen that shows the dialled number and resolves the call after a delay. Only "116"
 * connects, leading to the electrician's dialog, which depends on whether the electric panel was
 * seen and the elevator fixed. Any other number plays a failure sound and message after six
 * seconds. Delayed steps run through Invoke with method names, so those methods must keep their
 * names.
 */
using UnityEngine;

public class PhoneCallingBox : HUDBox {

	AsyncOperation async;

	public FontSelector txtNum;
	public UI_Button btnEnd;

	bool bCalling;

	#region Singleton
	static PhoneCallingBox s_Instance = null;
	public static PhoneCallingBox instance
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(PhoneCallingBox)) as PhoneCallingBox;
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
	#endregion

	protected override void Started ()
	{
		base.Started ();
		btnEnd.AddEventListener(gameObject, "onEnd", "onSelectionChanged");
	}

	public void CallNumber(string strNumber)
	{
		base.Show ();
		txtNum.SetText ("Calling\n" + strNumber, false, ELanguage.None);
		// This is an exact string comparison, so the number must arrive with no spaces or prefix.
		if (strNumber == "116") {

			// Player control is taken away in both branches and is given back when the
			// electrician's dialog closes.
			if(PlayerProfile.ElectricPanelSeen)
			{
				PlayerController.instance.SetCharacterControllable (false);
				Invoke ("DisplayElectricianSequence", 7);
			}
			else
			{
				PlayerController.instance.SetCharacterControllable (false);
				Invoke ("DisplayElectricianSleeping", 7);
			}

		} else {
			Invoke ("ShowCallFailed", 6);
		}
	}

	void ShowCallFailed()
	{
		SoundManager.instance.PlaySFX(SFXType.SFX_NoDialTone01, Vector3.zero, 1f);
		UI_MessageBox_Text.instance.Show ("ID_NumberCannotBeConnected", Color.red, 1, true);
		bCalling = false;
		Hide ();
	}

	void DisplayElectricianSequence()
	{
		ScoresManager.instance.ScoreCallElectrician ();
		// string.Format fills the placeholders in the first localised line with the player's
		// nickname.
		string [] arrStr = new string[]{string.Format(Localisation.instance.GetText("ID_Electrician_Dialog01"), PlayerProfile.Nickname), 
			Localisation.instance.GetText("ID_Electrician_Dialog02")};

		Hide ();
		// Once the elevator is fixed, only the closing line is shown and no callback is passed, so
		// the electrician sequence does not play again.
		if(PlayerProfile.ElevatorFixed)
		{
			string [] arrStrLastTalk = new string[]{Localisation.instance.GetText("ID_Electrician_Dialog03")};
			DialogBox_Cabin.instance.ShowWithTexts (arrStrLastTalk, 0.5f, ExpressionType.Electrical_Engineer_Talk02, false, null, true);
			

		}
		else 
		{

			ExpressionType [] arrExpressions = new ExpressionType[]{ExpressionType.Electrical_Engineer_Talk01, ExpressionType.Electrical_Engineer_Talk02};
			bool [] arrIsAvatarTalkings = new bool[]{false, true};
			// Expressions and talking flags are matched to lines by index, so both arrays must
			// have the same length as arrStr, which is two.
			DialogBox_Cabin.instance.ShowWithTexts (arrStr, 0.5f, arrExpressions, arrIsAvatarTalkings, (val) => callbackElectricianDialog(val), true);

		}
	}

	void DisplayElectricianSleeping()
	{
		string [] arrStr = new string[]{Localisation.instance.GetText("ID_Electrician_Sleep")};
		bool [] arrIsAvatarTalkings = new bool[]{false, true};

		DialogBox_Cabin.instance.ShowWithTexts (arrStr, 0.5f, ExpressionType.Electrical_Engineer_Talk01, false, null, true);
		bCalling = false;
		Hide ();
	}

	void SetPlayerControllable()
	{
		PlayerController.instance.SetCharacterControllable (true);
	}

	/// <summary>
	/// When val is true, control is locked, the electrician sequence plays and
	/// SetPlayerControllable restores control 6 seconds later; the result is always 0.
	/// </summary>
	int callbackElectricianDialog(bool val)
	{
		if(val)
		{
			PlayerController.instance.SetCharacterControllable (false);
			SequenceManager.instance.PlaySequence (SequenceScene001Type.CallElectrician);
			Invoke ("SetPlayerControllable", 6);
		}

		return 0;
	}

	void onEnd()
	{
		bCalling = false;
		Hide ();
	}
}
