/*
 * A pooled UI panel that fades its CanvasGroup in and out and goes back to the parent it had at
 * Awake. Show reparents it and resets its scale and position before fading from 0. Hide cuts input
 * at once and fades from 1. DeSpawn returns the object to the ObjectPool pool.
 */
using UnityEngine;

public class MenuUIItem : PoolObject
{	
	protected RectTransform parentTransform;
	protected Transform origTransform;

	protected CanvasGroup panel;
	protected bool bShowing;
	protected bool bActive;
	

	void Awake()
	{
		// Show reparents to this transform, so the object's first parent is where it reappears
		// each time.
		origTransform = transform.parent;
	}
	
	protected override void Started()
	{
		if(panel == null)
		{
			panel = GetComponent<CanvasGroup>();
		}

		base.Started();
	}

	public override void DeSpawn()
	{
		PoolManager.Pools["ObjectPool"].Despawn(transform);
	}

	public virtual void Show(float time = 0.2f, float alpha = 1.0f)
	{
		
		if(panel == null)
		{
			panel = GetComponent<CanvasGroup>();
		}
		
		// Set back to canvas
		transform.SetParent(origTransform);
		transform.localScale = new Vector3(1, 1, 1);
		transform.localPosition = new Vector3(0, 0, 0);
		
		panel.interactable = true;
		panel.blocksRaycasts = true;
		
		bShowing = true;
		bActive = true;
		
		LeanTween.value(gameObject, onValueUpdate, 0, alpha, time).setEase(LeanTweenType.linear);		
		
	}
	
	public virtual void Hide(float time = 0.2f)
	{
		if(panel == null)
		{
			panel = GetComponent<CanvasGroup>();
		}
		
		panel.interactable = false;
		panel.blocksRaycasts = false;
		
		// SetUnActive is called by name 0.5 seconds later, after the default 0.2 second fade has
		// finished.
		Invoke ("SetUnActive", 0.5f);
		bShowing = false;
		bActive = false;
		
		LeanTween.value(gameObject, onValueUpdate, 1, 0, time).setEase(LeanTweenType.linear).setOnComplete(onFinishedMessage);
		
		
	}
	

	public void MoveUIObjectTo(Vector3 newPos, LeanTweenType tweenType, float transtitionTime, bool bScreenSpace = false)
	{
		
		if(bScreenSpace)
		{
			// With bScreenSpace set, x and y are fractions of a 1920 by 1080 screen, so (0.5, 0.5)
			// becomes (960, 540). z is cleared either way.
			newPos.x = newPos.x * 1920.0f;
			newPos.y = newPos.y * 1080.0f;
		}
		
		newPos.z = 0;
		
		LeanTween.value(gameObject, transform.position, newPos, transtitionTime).setEase(tweenType).setOnUpdateVector3(onUIValueUpdate);
		

	}

	void onUIValueUpdate(Vector3 val)
	{
		transform.position = val;
	}
	
	void onValueUpdate(float val)
	{

		if(panel)
		{
			panel.alpha = val;
		}

	}	

	void onFinishedMessage()
	{
	}

}
