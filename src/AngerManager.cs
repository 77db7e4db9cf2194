/*
 * Rotates the arrow to one of ten preset angles, tweening its local z rotation with an elastic
 * ease whenever the index steps up or down by one.
 */
using UnityEngine;

public class AngerManager : MonoBehaviour
{
	public GameObject arrow;
	public int curIndex { get; set; }

	/// <summary>
	/// Start sets index 4, which maps to -10 degrees. Clamping to 0..9 keeps every index inside
	/// this table: at 9, IncreasePoint gives 10, clamps back to 9 and re-tweens to 81.
	/// </summary>
	float[] angles = new float[] {-81, -62, -46, -30, -10, 8, 26, 45, 63, 81};

	void Start()
	{
		curIndex = 4;
	}
	
	public void ReducePoint()
	{
		curIndex--;
		curIndex = Mathf.Clamp(curIndex, 0, 9);
		
		LeanTween.rotateLocal(arrow, new Vector3(0, 0f, angles[curIndex]), 0.5f).setEase(LeanTweenType.easeOutElastic);
	}

	public void IncreasePoint()
	{
		curIndex++;
		curIndex = Mathf.Clamp(curIndex, 0, 9);
		
		LeanTween.rotateLocal(arrow, new Vector3(0, 0f, angles[curIndex]), 0.5f).setEase(LeanTweenType.easeOutElastic);
	}
}
