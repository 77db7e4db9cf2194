/*
 * Tutorial popup that steps through an array of animated dialogs. The first Show plays a briefing
 * sequence and shows dialog 0. After that, each OnCancelledOnScreen3D call, or the A or D key on
 * the second and third steps, hides the current dialog and shows the next until the step limit
 * closes the box. Input is gated by delayed Invoke calls: bActive and bFirstTimeShowed are set
 * after 0.2 s, and bCanClick after the briefing delay.
 */
using UnityEngine;
using Flux;

public class TutorialsBox : HUDBox 
{
	static TutorialsBox s_Instance = null;
	
	public static TutorialsBox instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TutorialsBox)) as TutorialsBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public MenuAnimator[] tutorials;
	public MenuAnimator[] tutorials_standalone;

	public ItemAnimator briefingBack01;

	public FSequence sequenceBriefing01;
	public FSequence sequenceBriefing02;

	/// <summary>
	/// Kept one past the dialog on screen, so tutorials[curTutorialIndex-1] is the visible one.
	/// </summary>
	private int curTutorialIndex;
	private bool bFirstTimeShowed;
	private bool bCanClick;
	private bool bFinishBriefings;

	public override void Show()
	{
		base.Show();

		PlayerController.instance.SetCharacterControllable(false);

		GlobalVariables.bShowingPopupBox = true;

		canvasGroup.alpha = 1;
		canvasGroup.interactable = true;
		canvasGroup.blocksRaycasts = true;

		rectTransform.SetParent(originalParent);
		rectTransform.anchoredPosition3D = origPosition;
		Invoke("MakeActive", 0.2f);

		if(!bFirstTimeShowed)
		{
			foreach(ItemAnimator anim in menuAnimators)
				anim.ShowAnimations();
			
			Debug.Log("Showing next tutorial dialog : " + curTutorialIndex);
			tutorials[curTutorialIndex].ShowAnimations();
			
			sequenceBriefing01.Play();
			// Input stays blocked for 20 s while the first briefing plays.
			Invoke("MakeClickable", 20.0f);

			// The index is now 1, which OnCancelledOnScreen3D treats as the briefing stage until
			// bFinishBriefings is set.
			curTutorialIndex++;
			Invoke("MakeFirstTimeShowed", 0.2f);
		}
	}

	void Update()
	{
		if(!bCanClick)
			return;

		// At index 2 the visible dialog is tutorials[1] and A advances it; at index 3 D does.
		// Neither key does anything while bCanClick is false.
		if(curTutorialIndex == 2)
		{
			if(Input.GetKeyUp(KeyCode.A))
				OnCancelledOnScreen3D(null);
		}
		else if(curTutorialIndex == 3)
		{
			if(Input.GetKeyUp(KeyCode.D))
				OnCancelledOnScreen3D(null);
		}
	}

	void MakeActive()
	{
		bActive = true;
	}

	void MakeFirstTimeShowed()
	{
		bFirstTimeShowed = true;
	}

	protected override void onBack ()
	{
		base.onBack ();

		// Needs curTutorialIndex of at least 1, which the first Show leaves in place.
		tutorials[curTutorialIndex-1].HideAnimations();

		bActive = false;
		curTutorialIndex = 0;
		bFirstTimeShowed = false;

		PlayerController.instance.SetCharacterControllable(true);
	}

	protected override void OnCancelledOnScreen3D (TouchInfo3D touchInfo)
	{
		if(!bCanClick || !bActive || !bFirstTimeShowed)
			return;

		// The first click after the opening briefing plays the second briefing instead of
		// advancing. Input is blocked for another 12 s, after which the briefings are marked
		// finished and this branch is skipped.
		if(!bFinishBriefings && curTutorialIndex == 1 && bCanClick)
		{
			bCanClick = false;
			briefingBack01.HideAnimations();
			sequenceBriefing02.Play();

			Invoke("MakeClickable", 12.0f);
			Invoke("MakeBriefingsComplete", 12.0f);

			return;
		}

		// Trace: Show displays dialog 0 and sets the index to 1, and clicks at indices 1 to 4
		// display dialogs 1 to 4. At index 5, 5+1 >= 6 closes the box, so this path uses five
		// entries of tutorials.
		if(curTutorialIndex+1 >= 6)
		{
			onBack();
			return;
		}

		// Any index reached through Show is at least 1 here, so the dialog on screen is hidden
		// before the next one is shown.
		if(curTutorialIndex-1 >= 0)
			tutorials[curTutorialIndex-1].HideAnimations();

		tutorials[curTutorialIndex].ShowAnimations();
		curTutorialIndex++;
	}

	void MakeClickable()
	{
		bCanClick = true;
	}

	void MakeBriefingsComplete()
	{
		bFinishBriefings = true;
	}
}
