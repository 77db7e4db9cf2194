/*
 * A pooled list entry that switches its mainObject on and fades in while its world y position is
 * within 70 of zero. Outside that band it switches off and fades out. CheckPosition does the test.
 * Show and Hide use panel directly, so Started must have found a CanvasGroup first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollableItem : PoolObject {

	public GameObject mainObject;

	public LayoutElement layoutElement;

	public float posY;

	protected RectTransform rectTransform;
	protected RectTransform content;

	protected CanvasGroup panel;

	public float contentPosY;

	protected float itemSize;

	protected bool bActive;
	protected bool bShowing;

	public float localPosY;

	protected override void Started()
	{
		base.Started();
		bActive = true;
		
		rectTransform = GetComponent<RectTransform>();


		if(panel == null)
		{
			panel = GetComponent<CanvasGroup>();
		}
	}


	public void SetContent(RectTransform content)
	{
		this.content = content;
	}

	private void Show(float time = 0.2f, float alpha = 1.0f)
	{

		panel.interactable = true;
		panel.blocksRaycasts = true;
		
		bShowing = true;
		
		LeanTween.value(gameObject, onValueUpdate, 0, alpha, time).setEase(LeanTweenType.linear);		
		
	}
	
	private void Hide(float time = 0.2f)
	{
		panel.interactable = false;
		panel.blocksRaycasts = false;
		
		bShowing = false;
		
		LeanTween.value(gameObject, onValueUpdate, 1, 0, time).setEase(LeanTweenType.linear);
		
		
	}

	
	void onValueUpdate(float val)
	{
		if(panel)
		{
			panel.alpha = val;
		}
		
	}	
	
	public void MakeActive()
	{
		mainObject.SetActive(true);

	}

	public void MakeInactive()
	{
		mainObject.SetActive(false);
	}

	public void CheckPosition()
	{
	
		// Despite its name, localPosY holds the world position's y. Example: y = 100 hides the
		// item, and y = 30 shows it unless it is already both active and showing.
		localPosY = rectTransform.position.y;

		if(localPosY > 70 ||
		   localPosY < -70)
		{
			if(bActive || bShowing)
			{
				bActive = false;
				mainObject.SetActive(false);
				Hide(0.2f);
			}
		
		}
		else if(!bActive || !bShowing)
		{

			bActive = true;
			mainObject.SetActive(true);
			Show(0.2f, 1.0f);
		}

	}

	void FixedUpdate()
	{


	}
}
