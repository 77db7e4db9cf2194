/*
 * Plays one show tween and one hide tween on its own GameObject, chosen by animationType: moving
 * the RectTransform, scaling, or fading a CanvasGroup and Image. Start fills any missing
 * RectTransform, CanvasGroup or Image from the same GameObject and can play the show tween at
 * once. Alpha tweens start from curAlpha, which OnCanvasAlphaUpdate updates on every frame.
 * Movement tweens start from the current anchored position. So a hide that interrupts a show
 * carries on from what is on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAnimator : MonoBehaviour {

	public AnimationType animationType;

	// Position and scale animation
	public RectTransform rectTransform;
	public bool bUseAnchoredPosition = true;
	public Vector3 startScale = new Vector3(0, 0, 0);
	public Vector3 endScale = new Vector3(1, 1, 1);
	public Vector3 startPos;
	public Vector3 endPos;

	// Fade animaton

	public CanvasGroup canvasGroup;
	public Image image;
	public float startAlpha;
	public float endAlpha = 1;
	/// <summary>
	/// The image's colour in Start, whether the image was found there or assigned in the inspector;
	/// fades change only its alpha.
	/// </summary>
	private Color origColor;

	// Common
	public float showTime = 0.5f;
	public float hideTime = 0.3f;
	public float startDelay;
	public float endDelay;
	public LeanTweenType showTweenType = LeanTweenType.easeOutQuart;
	public LeanTweenType hideTweenType = LeanTweenType.easeInQuart;
	private float curAlpha;

	public bool bPlayOnStart;


	void Start()
	{
		if(rectTransform == null)
		{
			rectTransform = GetComponent<RectTransform>();
		}
		
		if(canvasGroup == null)
		{
			canvasGroup = GetComponent<CanvasGroup>();
		}
		
		if(image == null)
		{
			image = GetComponent<Image>();
		}
		if(image != null)
		{
			origColor = image.color;
		}

		if(bPlayOnStart)
		{
			ShowAnimations();
		}

		// This runs after any ShowAnimations call above, and the tween takes curAlpha when it is
		// created; the field already defaults to 0.
		curAlpha = 0;

	}

	public void ShowAnimations()
	{
		switch(animationType)
		{
		case AnimationType.Movement:
			LeanTween.value(gameObject, OnCanvasPosUpdate, rectTransform.anchoredPosition3D, endPos, showTime).setEase(showTweenType).setDelay(startDelay);
			break;
		case AnimationType.Scale:
			LeanTween.scale(gameObject, endScale, showTime).setEase(showTweenType).setDelay(startDelay);
			break;
		case AnimationType.Alpha:
			if(canvasGroup)
			{
				canvasGroup.interactable = true;
				canvasGroup.blocksRaycasts = true;
			}
			LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, endAlpha, showTime).setEase(showTweenType).setDelay(startDelay);
			break;
		case AnimationType.ScaleAndFade:
			LeanTween.scale(gameObject, endScale, showTime).setEase(showTweenType).setDelay(startDelay);
			break;
		}
	}

	public void HideAnimations()
	{
		switch(animationType)
		{
		case AnimationType.Movement:
			if(rectTransform)
			{
				LeanTween.value(gameObject, OnCanvasPosUpdate, rectTransform.anchoredPosition3D, startPos, showTime).setEase(showTweenType).setDelay(startDelay);

			}
			break;
		case AnimationType.Scale:
			LeanTween.scale(gameObject, startScale, hideTime).setEase(hideTweenType).setDelay(endDelay);
			break;
		case AnimationType.Alpha:
			if(canvasGroup)
			{
				// Input is switched off when the fade out begins, not when it ends, so a fading
				// panel can't be clicked.
				canvasGroup.interactable = false;
				canvasGroup.blocksRaycasts = false;
			}
			LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, startAlpha, showTime).setEase(showTweenType).setDelay(startDelay);

			break;
		case AnimationType.ScaleAndFade:
			LeanTween.value(gameObject, OnCanvasAlphaUpdate, curAlpha, startAlpha, showTime).setEase(showTweenType).setDelay(startDelay);

			break;
		}
	}


	private void OnCanvasAlphaUpdate(float val)
	{
		if(canvasGroup != null)
		{
			canvasGroup.alpha = val;
		}


		curAlpha = val;

		if(image != null)
		{
			// Starting from origColor restores the image's Start colour on every frame, so only
			// alpha changes. For example, with curAlpha at 0.4 a hide tweens from 0.4 down to
			// startAlpha, which is 0 by default.
			Color col = origColor;
			col.a = val;
			image.color = col;
		}
	
	}

	private void OnCanvasPosUpdate(Vector3 val)
	{
		if(rectTransform != null)
		{
			rectTransform.anchoredPosition3D = val;
		}
	}

	
}
