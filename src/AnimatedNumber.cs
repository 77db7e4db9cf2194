/*
 * Counts a UI Text up from zero to a target integer over a given time with LeanTween, cutting each
 * tweened value down to an int and appending an optional suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedNumber : MonoBehaviour 
{
	private Text txtNumber;
	private string suffix;

	public void Start()
	{
		txtNumber = GetComponent<Text>();
	}

	public void Reset()
	{
		if(txtNumber == null)
			txtNumber = GetComponent<Text>();
		txtNumber.text = "0";
	}

	/// <summary>
	/// The tween always starts at 0, not at the number currently shown, so with suffix "%" and
	/// target 80 the text ends at "80%".
	/// </summary>
	public void AnimatedTo(int target, float time, string suffix = "")
	{
		this.suffix = suffix;
		LeanTween.value(gameObject, onFloatUpdate, 0, target, time);
	}

	private void onFloatUpdate(float val)
	{
		txtNumber.text = ((int)val).ToString() + suffix;
	}
}
