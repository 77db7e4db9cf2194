/*
 * Base for UI menus that fades a CanvasGroup in and out and turns child objects on or off. Awake
 * caches components and the parent, and Start wires the back button before calling the subclass
 * Started hook, which hides the menu when bHideAtStart is set. SetupMenu shows a menu; DestroyMenu
 * hides it and deactivates its children 0.4 seconds later. bActive gates Escape handling and turns
 * true only half a second after Show. Navigation helpers ask the scene's menu managers to destroy
 * the current box and create another.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Menu : MonoBehaviour
{
	public UI_Button btnBack;
	public bool bDisableBackButton;

	public Transform mainTransform { get; set; }
	/// <summary>
	/// When true, Started hides the children and zeroes alpha as soon as the menu starts.
	/// </summary>
	public bool bHideAtStart=true;

	public MenuAnimator[] menuAnimators;

	protected Transform originalParent;
	
	protected RectTransform rectTransform;
	protected CanvasGroup panel;

	protected bool bDataLoaded=false;
	protected bool bActive=false;

	public virtual void Activate()
	{

	}

	protected virtual void Awaked()
	{
	}

	public virtual void Deactivate()
	{
		bActive = false;
	}
	
	public virtual void SetupMenu()
	{
		// The same menu destroyed just before has queued SetUnActive, which must not hide it now.
		CancelInvoke("SetUnActive");

		// Children may have been switched off by SetUnActive, so they are re-enabled before
		// showing.
		foreach (Transform child in transform)
			child.gameObject.SetActive(true);

		transform.SetParent(originalParent);

		Show();

		foreach (MenuAnimator anim in menuAnimators)
		{
			anim.ShowAnimations();
		}

		panel.alpha = 1f;
		panel.interactable = true;
		panel.blocksRaycasts = true;
	}

	public virtual void DestroyMenu()
	{
		bActive = false;

		Hide();

		foreach (MenuAnimator anim in menuAnimators)
		{
			anim.HideAnimations();
		}

		// The 0.4 second delay outlasts the 0.25 second fade-out started in Hide.
		Invoke("SetUnActive", 0.4f);
	}

	protected virtual void Started()
	{
		rectTransform = GetComponent<RectTransform>();

		if (bHideAtStart == true)
			SetUnActive();
	}

	protected virtual void OnScriptEnable()
	{

	}

	protected virtual void OnScriptDisable()
	{
		
	}

	#region Event Handling Methods
	
	void OnEnable()
	{
		OnScriptEnable();
	}
	
	void OnDisable()
	{
		OnScriptDisable();
	}

	#endregion
	
	void Start()
	{
		if (btnBack)
			btnBack.AddEventListener(gameObject, "onBack", "onSelectionChanged");
		else
			Debug.Log("btnBack not assigned for the menu : " + gameObject.name);

		panel = GetComponent<CanvasGroup>();

		Started();
	}

	void Awake()
	{
		mainTransform = GetComponent<Transform>();
		panel = GetComponent<CanvasGroup>();
		rectTransform = GetComponent<RectTransform>();
		originalParent = transform.parent;

		menuAnimators = GetComponentsInChildren<MenuAnimator>();
		
		Awaked();
	}

	public virtual void Show()
	{
		panel.alpha = 1f;
		panel.interactable = true;
		panel.blocksRaycasts = true;

		transform.SetParent(originalParent);

		// bActive turns true only after 0.5 seconds, so Escape is ignored while the menu is
		// appearing.
		Invoke("SetActive", 0.5f);

		LeanTween.value(gameObject, 0f, 1f, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(onAlphaUpdate);
	}

	void SetActive()
	{
		bActive = true;
	}

	public virtual void Hide()
	{
		// Fetched on demand when the panel has not been cached yet.
		if(panel == null)
			panel = GetComponent<CanvasGroup>();

		panel.interactable = false;
		panel.blocksRaycasts = false;

		bActive = false;

		LeanTween.value(gameObject, 1f, 0f, 0.25f).setEase(LeanTweenType.linear).setOnUpdate(onAlphaUpdate);
	}

	void onAlphaUpdate(float val)
	{
		panel.alpha = val;
	}
	
	public void SetUnActive()
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(false);
		
		panel.alpha = 0f;
	}

	protected void ShowPopupBox()
	{
		GlobalVariables.bShowingPopupBox = true;
	}

	protected void HidePopupBox()
	{
		GlobalVariables.bShowingPopupBox = false;
	}

	protected virtual IEnumerator CheckForDataLoaded()
	{
		while(bDataLoaded == false)
		{
			yield return null;
		}
		
		bDataLoaded = true;
	}

	void Update()
	{
		// bDisableBackButton lets a menu opt out of Escape handling entirely.
		if (bActive == true && Input.GetKeyDown(KeyCode.Escape) && bDisableBackButton == false)
		{
			onBack();
		}
	}

	protected virtual void onBack()
	{
		CreateLastMenu();
		Deactivate();
	}

	public void MoveUIObjectTo(Vector3 newPos, LeanTweenType tweenType, float transtitionTime, bool bScreenSpace = false)
	{
		if (bScreenSpace == true)
		{
			// Screen-space positions are fractions of a 1920 by 1080 reference, so (0.5, 0.25)
			// becomes (960, 270).
			newPos.x = newPos.x * 1920f;
			newPos.y = newPos.y * 1080f;
		}

		newPos.z = 0f;
	}

	void onUIValueUpdate(Vector2 val)
	{
		rectTransform.anchoredPosition = val;
	}

	protected virtual void CreateNextMenu(MenuType type)
	{
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(type);
	}

	protected virtual void CreatePreviousMenu(IngameMenuType type)
	{
		IngameMenuManager.instance.DestroyBox();
		IngameMenuManager.instance.CreateBox(type);
	}
	
	protected virtual void CreatePreviousMenu(MenuType type)
	{
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(type);
	}

	protected virtual void CreatePreviousMenu(PR_MenuType type)
	{
		AldaRex.AldaRexMenuManager.instance.DestroyBox();
		AldaRex.AldaRexMenuManager.instance.CreateBox(type);
	}

	protected virtual void CreateNextMenu(IngameMenuType type)
	{
		// Unlike the other helpers, this one opens the in-game box without destroying the current
		// one.
		IngameMenuManager.instance.CreateBox(type);
	}

	protected virtual void CreateNextMenu(PR_MenuType type)
	{
		AldaRex.AldaRexMenuManager.instance.DestroyBox();
		AldaRex.AldaRexMenuManager.instance.CreateBox(type);
	}
	
	protected virtual void CreateMainMenu()
	{
		MainMenuManager.instance.DestroyBox();
		MainMenuManager.instance.CreateBox(MenuType.MainMenu);
		
		Deactivate();
	}
	
	protected virtual void CreateLastMenu()
	{
		// Does nothing in a scene without a MainMenuManager, where the instance getter logs and
		// returns null.
		if (MainMenuManager.instance)
		{
			MainMenuManager.instance.DestroyBox();
			MainMenuManager.instance.CreateBox(GlobalVariables.lastMenu);
			
			Deactivate();
		}
	}

	protected virtual void LoadMenu()
	{
		Application.LoadLevel("Menu");
	}

	protected virtual void LoadGame(string levelName = "Game")
	{
		Application.LoadLevel(levelName);
	}

	protected virtual void RestartLevel()
	{
		// Reloads the currently loaded scene by its index.
		Application.LoadLevel(Application.loadedLevel);
	}
}
