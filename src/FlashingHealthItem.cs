using UnityEngine;

/// <summary>
/// Low-health warning: fades the item's CanvasGroup out and in until EndAnimations.
/// </summary>
public class FlashingHealthItem : MonoBehaviour
{
	private bool bFlashing;

	public void StartAnimations()
	{
		if (bFlashing)
		{
			return;
		}
		bFlashing = true;
		LeanTween.cancel(gameObject);
		FadeOut();
	}

	/// <summary>
	/// The running flash ends at full alpha.
	/// </summary>
	public void EndAnimations()
	{
		bFlashing = false;
	}

	void FadeOut()
	{
		LeanTween.value(gameObject, 1f, 0.2f, 0.4f).setOnUpdate(onAlphaUpdate).setOnComplete(FadeIn);
	}

	void FadeIn()
	{
		LeanTween.value(gameObject, 0.2f, 1f, 0.4f).setOnUpdate(onAlphaUpdate).setOnComplete(onFadedIn);
	}

	void onFadedIn()
	{
		if (bFlashing)
		{
			FadeOut();
		}
	}

	void onAlphaUpdate(float val)
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		if (group)
		{
			group.alpha = val;
		}
	}
}
