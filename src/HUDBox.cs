/*
 * Base for popup boxes. Start wires the back and enter buttons to onBack and onEnter, caches the
 * canvas group and layout, may hide the box, then calls Started. Show switches the children on,
 * makes the group visible and interactive and plays the animators. Hide plays the hide animations,
 * blocks input at once and switches the children off a quarter second later through
 * DeactivatePopupBox. GlobalVariables.bShowingPopupBox follows these calls and gates the Escape
 * key, which calls onBack.
 */
using UnityEngine;

public class HUDBox : MonoBehaviour 
{
	public	UI_Button		btnBack;
	public	UI_Button		btnEnter;
	public	bool			bHideOnStart = true;
	public	bool			bDisableBackButton;

	public	bool			bManualAssignAnimator;
	/// <summary>
	/// Filled from the children in Awake unless bManualAssignAnimator is set, in which case the
	/// inspector list is used as it is.
	/// </summary>
	public	ItemAnimator[]	menuAnimators;


	protected	CanvasGroup			canvasGroup;
	protected	Transform			originalParent;
	protected	RectTransform		rectTransform;
	protected	Vector3				origPosition;
	protected	bool				bActive;



	public delegate void actionHUDClicked();
	/// <summary>
	/// Raised by onEnter when it has a subscriber.
	/// </summary>
	public event actionHUDClicked onHUDClicked;


	/// <summary>
	/// Subclass hook, called at the end of Start after the cached fields are set, so overrides can
	/// use canvasGroup.
	/// </summary>
	protected virtual void Started()
	{
	}

	protected virtual void OnScriptEnable()
	{
		Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
	}

	protected virtual void OnScriptDisable()
	{
		Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
	}

	protected virtual void OnCancelledOnScreen3D(TouchInfo3D touchInfo)
	{
		
	}



	void Awake()
	{
		if (!bManualAssignAnimator)
		     menuAnimators = GetComponentsInChildren<ItemAnimator>();
	}

	// Use this for initialization
	void Start () 
	{
		if (btnBack != null)
		{
			btnBack.AddEventListener(gameObject, "onBack", "onSelectionChanged");
		}
		if (btnEnter != null)
		{
			btnEnter.AddEventListener(gameObject, "onEnter", "onSelectionChanged");
		}

		rectTransform 		= GetComponent<RectTransform>();
		canvasGroup  	    = GetComponent<CanvasGroup>();
		originalParent		= transform.parent;
		origPosition		= rectTransform.anchoredPosition3D;

		if (bHideOnStart)
		{
			// Deactivation runs at once so the box starts invisible; Hide then blocks input and
			// queues the same step again.
			DeactivatePopupBox();
			Hide();
		}

		Started();
	}

	void OnEnable()
	{
		OnScriptEnable();
	}

	void OnDisable()
	{
		OnScriptDisable();
	}

	void Update()
	{
		// The flag is shared by all boxes, so Escape reaches each active box whose back key is not
		// disabled.
		if (!bDisableBackButton && Input.GetKeyDown(KeyCode.Escape) && GlobalVariables.bShowingPopupBox)
		{	
			onBack();
		}
	}

	protected virtual void onBack()
	{
		Hide();
	}

	public virtual void Show()
	{
		// A box shown again within the quarter second of its Hide must not be switched off by the
		// pending deactivation.
		CancelInvoke("DeactivatePopupBox");

		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(true);
		}

		GlobalVariables.bShowingPopupBox = true;

		if (canvasGroup != null)
		{
			canvasGroup.alpha = 1.0f;
			canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
		}



		bActive = true;

		foreach (ItemAnimator animator in menuAnimators)
		{
			if (animator != null)
			{
				animator.ShowAnimations();
			}
			else
			{
				Debug.Log("Animator null");
			}
		}
	}

	public virtual void Hide()
	{
		foreach (ItemAnimator animator in menuAnimators)
		{
			animator.HideAnimations();
		}

		canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
		bActive = false;

		// The children stay on for a quarter second while the hide animations run.
		Invoke("DeactivatePopupBox", 0.25f);
	}

	protected virtual void onEnter()
	{
		if (onHUDClicked != null)
		{
			onHUDClicked();
		}
	}

	protected virtual void DeactivatePopupBox()
	{
		canvasGroup.alpha = 0;

		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}

		// Cleared here rather than in Hide, so the flag stays set during that quarter second.
		GlobalVariables.bShowingPopupBox = false;
	}
}
