/*
 * Shows zero to five points as five icon animators. Start lets subclasses seed numPoints through
 * Started, hides all five icons and then reveals numPoints of them, one every 0.1 seconds.
 * ReducePoint and IncreasePoint only hide or show the icons between the old and new count;
 * subclasses apply the change to numPoints.
 */
using UnityEngine;
using System.Collections;

public class PointsManager : MonoBehaviour
{
	public	ItemAnimator[]	points;

	public	int		numPoints { get; set; }

	protected	virtual	void	Started()
	{
		
	}

	// Use this for initialization
	void Start () 
	{
		Started();

		// points must hold at least five entries.
		for (int i=0; i < 5; i++)
		{
			points[i].HideAnimations();
		}
	
		StartCoroutine(StartPointsAnimation());
	}

	protected IEnumerator StartPointsAnimation()
	{
		numPoints = Mathf.Clamp(numPoints, 0, 5);

		for (int i=0; i < numPoints; i++)
		{
			points[i].ShowAnimations();
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void ReducePoint(int num)
	{
		int endVal = numPoints-num;

		numPoints = Mathf.Clamp(numPoints, 0, 5);
		endVal    = Mathf.Clamp(endVal, 0, 5);

		// Example: 4 points, reduce 2 gives endVal 2, so icons 3 and 2 are hidden.
		for (int i=numPoints-1; i >= endVal; i--)
		{
			i = Mathf.Clamp(i, 0, 5);
			points[i].HideAnimations();
		}

	}

	public virtual void IncreasePoint(int num)
	{
		for (int i=numPoints; i < numPoints+num; i++)
		{
			// Icons past the fifth are skipped. Example: 4 points, add 3 shows only icon 4.
			if (i < 5)
			{
				i = Mathf.Clamp(i, 0, 5);
				points[i].ShowAnimations();	
			}
			
		}
	}
}
