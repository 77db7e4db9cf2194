/*
 * Blinks a UI Text by fading its alpha out and back in with LeanTween, driven by a coroutine that
 * restarts itself while the StartFlashing flag stays set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashingText : MonoBehaviour 
{
	private Text txtFlashing;
	private Color origColor;
	private float curAlpha;
	private bool bStarted;

	void Start()
	{
		txtFlashing = GetComponent<Text>();
		origColor = txtFlashing.color;
		curAlpha = 1;
	}
	
	public void Reset()
	{
		if(txtFlashing != null)
			origColor = txtFlashing.color;
		curAlpha = 1;
	}

	public void SetText(string val)
	{
		if(txtFlashing != null)
			txtFlashing.text = val;
	}

	public void StartFlashing()
	{
		bStarted = true;
		StartCoroutine(FlashText());
	}

	public void StopFlashing()
	{
		bStarted = false;
	}

	/// <summary>
	/// One cycle waits 0.3 s, fades to 0 in 0.1 s, waits 0.3 s and fades back to 1, so a blink
	/// takes about 0.6 s. StopFlashing only ends the loop once the current cycle finishes.
	/// </summary>
	IEnumerator FlashText()
	{
		yield return new WaitForSeconds(0.3f);

		// curAlpha is 1 here (the last cycle faded back in), so the fade out starts from full alpha.
		LeanTween.value(gameObject, onValueUpdate, curAlpha, 0, 0.1f);

		yield return new WaitForSeconds(0.3f);

		LeanTween.value(gameObject, onValueUpdate, curAlpha, 1, 0.1f);

		if(bStarted)
			StartCoroutine(FlashText());
	}

	/// <summary>
	/// Each update overwrites origColor's alpha, so Reset reads the Text's current color back in.
	/// </summary>
	void onValueUpdate(float val)
	{
		curAlpha = val;
		origColor.a = val;
		txtFlashing.color = origColor;
	}
}
