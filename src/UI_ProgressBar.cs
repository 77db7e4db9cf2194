using UnityEngine;

public class UI_ProgressBar : MonoBehaviour
{
	/// <summary>
	/// The filled part, 0..1.
	/// </summary>
	public float amount;

	public void SetAmount(float val)
	{
		amount = Mathf.Clamp(val, 0f, 1f);
	}
}
