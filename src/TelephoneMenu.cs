/*
 * Phone keypad menu: ten digit buttons append to the input field, Delete drops the last character,
 * Clear empties the field and Call dials. onCall hands the current number to PhoneCallingBox at
 * once, then schedules the field reset after half a second and the ringing sound after one second.
 * Back clears the field and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Telephone menu.
/// </summary>
public class TelephoneMenu : Menu 
{
	public InputField inputNumber;

	public UI_Button[] btnNumbers;
	public UI_Button btnCall;
	public UI_Button btnDelete;
	public UI_Button btnClear;

	protected override void Started()
	{
		base.Started();

		// Button i must call onNumber0i, which appends digit i, so btnNumbers needs at least ten
		// entries in keypad order.
		btnNumbers[0].AddEventListener(gameObject, "onNumber00", "onSelectionChanged");
        btnNumbers[1].AddEventListener(gameObject, "onNumber01", "onSelectionChanged");
		btnNumbers[2].AddEventListener(gameObject, "onNumber02", "onSelectionChanged");
		btnNumbers[3].AddEventListener(gameObject, "onNumber03", "onSelectionChanged");
		btnNumbers[4].AddEventListener(gameObject, "onNumber04", "onSelectionChanged");
		btnNumbers[5].AddEventListener(gameObject, "onNumber05", "onSelectionChanged");
		btnNumbers[6].AddEventListener(gameObject, "onNumber06", "onSelectionChanged");
		btnNumbers[7].AddEventListener(gameObject, "onNumber07", "onSelectionChanged");
		btnNumbers[8].AddEventListener(gameObject, "onNumber08", "onSelectionChanged");
		btnNumbers[9].AddEventListener(gameObject, "onNumber09", "onSelectionChanged");

		btnCall.AddEventListener(gameObject, "onCall", "onSelectionChanged");
		btnDelete.AddEventListener(gameObject, "onDelete", "onSelectionChanged");
		btnClear.AddEventListener(gameObject, "onClear", "onSelectionChanged");
	}

	protected override void onBack()
	{
		inputNumber.text = string.Empty;
		DestroyMenu();
	}

	void onCall()
	{
		DestroyMenu();
		// Both delays are measured from this call, and CallNumber below reads the text before
		// ResetText clears it at 0.5 s, so the dialled number is still intact.
		Invoke("ResetText", 0.5f);
		Invoke("PlayRinging", 1f);
		//dial number
		PhoneCallingBox.instance.CallNumber(inputNumber.text);
	}

	void ResetText()
	{
		inputNumber.text = string.Empty;
	}

	void PlayRinging()
	{
		SoundManager.instance.PlaySFX(SFXType.SFX_Ringing, Vector3.zero, 1f);
	}

	void onDelete()
	{
		string num = inputNumber.text;
		// An empty field stays empty; "123" becomes "12".
		if(num.Length>0)
		{
			num = num.Remove(num.Length-1, 1);
		}
		inputNumber.text = num;
	}

	void onClear()
	{
		inputNumber.text = string.Empty;
	}

	void onNumber00()
	{
		PressNumber(0);
	}
	void onNumber01()
	{
		PressNumber(1);
	}
	void onNumber02()
	{
		PressNumber(2);
	}
	void onNumber03()
	{
		PressNumber(3);
	}
	void onNumber04()
	{
		PressNumber(4);
	}
	void onNumber05()
	{
		PressNumber(5);
	}
	void onNumber06()
	{
		PressNumber(6);
	}
	void onNumber07()
	{
		PressNumber(7);
	}
	void onNumber08()
	{
		PressNumber(8);
	}
	void onNumber09()
	{
		PressNumber(9);
	}

	void PressNumber(int index)
	{
		// Digits are appended as text, so pressing 0 then 7 gives "07".
		inputNumber.text += (index.ToString());
	}


}
