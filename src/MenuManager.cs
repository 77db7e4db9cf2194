/*
 * Base for scene menu managers that track the current type for three menu families and one active
 * Menu. CreateBox records the requested type and calls the ActivateBox override, which resolves
 * and shows the matching Menu; DestroyBox tells the active Menu to hide itself. Start runs
 * Initialise before the subclass Started hook.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
	public MenuType curMenuType;
	public IngameMenuType curIngameMenuType;
	public PR_MenuType curPRMenuType;

	public UnityEngine.UI.Image QuadTopLayer;
	public Vector2 referenceResolution;

	public LeanTweenType openingTweenType;
	public LeanTweenType closingTweenType;

	protected RectTransform curRectTransform;
	protected RectTransform nextRectTransform;

	protected Vector2 curStartPos;
	protected Vector2 curEndPos;
	protected Vector2 nextStartPos;
	protected Vector2 nextEndPos;

	/// <summary>
	/// Tween duration in seconds that subclasses pass when moving a menu into place.
	/// </summary>
	protected float transitionTime=0.5f;

	public Menu activeObject;

	public virtual void CreateBusyIndicatorBox()
	{

	}

	protected virtual Menu GetActiveObject(MenuType type)
	{
		return null;
	}

	protected virtual Menu GetActiveObject(IngameMenuType type)
	{
		return null;
	}

	protected virtual Menu GetActiveObject(PR_MenuType type)
	{
		return null;
	}

	protected virtual void Started()
	{
	}

	#region Event Handling Methods
	
	protected virtual void OnScriptEnable()
	{

	}
	
	protected virtual void onScriptDisable()
	{
		
	}

	protected virtual void ActivateBox()
	{
	}
	
	protected virtual void DeactivateBoxes()
	{
	}
	
	protected virtual void OnParentalControlMessage(bool val)
	{
	}

	#endregion


	void Awake()
	{
	}

	void Start()
	{
		Initialise();
		
		Started();
	}

	public virtual void Initialise()
	{
	    
	}

	#region Event Handling Methods
	
	void OnEnable()
	{
		OnScriptEnable();
	}
	
	void OnDisable()
	{
		onScriptDisable();
	}
	
	#endregion
	

	public virtual void ActivateQuadLayer()
	{
	}

	public virtual void DeactivateQuadLayer()
	{
	}
	public virtual void DestroyWithDelay(float delay)
	{
	}

	protected virtual IEnumerator Destroy(float delay)
	{
		yield return new WaitForSeconds(delay);

		// Waits the delay in scaled game time, then deactivates the manager's object rather than
		// destroying it.
		gameObject.SetActive(false);
	}

	public virtual void ActivateCanvas(bool bShowBackground = true)
	{
	}
	public virtual void DestroyBox()
	{
		// A null or destroyed activeObject counts as false here, so destroying with nothing open
		// is a no-op.
		if (activeObject == false)
			return;

		activeObject.GetComponent<Menu>().DestroyMenu();
	}
	
	public virtual Menu CreateBox(MenuType type)
	{
		curMenuType = type;
		// The type must be stored first because ActivateBox reads it instead of taking a
		// parameter.
		ActivateBox();

		return activeObject;
	}

	public virtual Menu CreateBox(IngameMenuType type)
	{
		curIngameMenuType = type;
		ActivateBox();
		
		return activeObject;
	}
	
	public virtual Menu CreateBox(PR_MenuType type)
	{
		curPRMenuType = type;
		ActivateBox();
		
		return activeObject;
	}
}
