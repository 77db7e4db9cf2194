/*
 * Tracks zero to five points as a fill on a progress bar. Each change moves numPoints by one
 * within 0 to 5 and tweens the bar from its current fill to numPoints times 0.2 over half a second
 * with an elastic ease; 3 points gives 0.6.
 */
using UnityEngine;

public class ProgressManager : MonoBehaviour
{
	public	ItemAnimator[]	points;
	public	UI_ProgressBar	progressBar;

	public	int		numPoints { get; set; }
	public	float	curPercentage;

	
	// Use this for initialization
	void Start () 
	{
		numPoints = 0;
		progressBar.SetAmount(0);
	}

	public void ReducePoint()
	{
		numPoints--;
		numPoints = Mathf.Clamp(numPoints, 0, 5);

		// Update
		LeanTween.value(gameObject, curPercentage, numPoints*0.2f, 0.5f).setOnUpdate(callbackFloatUpdate).setEase(LeanTweenType.easeInOutElastic);
	}
	
	public void IncreasePoint()
	{
		numPoints++;
		numPoints = Mathf.Clamp(numPoints, 0, 5);

		// Update
		LeanTween.value(gameObject, curPercentage, numPoints*0.2f, 0.5f).setOnUpdate(callbackFloatUpdate).setEase(LeanTweenType.easeInOutElastic);

	}

	void callbackFloatUpdate(float val)
	{
		if (progressBar != null)
		{
			progressBar.SetAmount(val);
		}
		// Stored even without a bar, so the next tween starts from where this one is.
		curPercentage = val;
	}
}
