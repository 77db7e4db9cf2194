/*
 * Keeps at most one page of animated items visible. Start hides every page, and ShowPageContents
 * hides the last shown page before showing the requested one and remembering its index.
 */
using UnityEngine;

public class PlayboyMegazineManager : MonoBehaviour 
{
	private static PlayboyMegazineManager s_Instance = null;
	public static PlayboyMegazineManager instance
	{
		get
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(PlayboyMegazineManager)) as PlayboyMegazineManager;
				if (s_Instance == null)					
					Debug.Log("Could not locate an PlayboyMegazineManager object. \n You have to have exactly one PlayboyMegazineManager in the scene.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	//gallery
	public ItemAnimator[] pages;
	/// <summary>
	/// -1 means no page has been shown yet.
	/// </summary>
	private int previousIndex = -1;
	// Use this for initialization
	void Start () 
	{
		for(int i=0; i<pages.Length; i++)
		{
			pages[i].HideAnimations();
		}
	}

	public void ShowPageContents(int pageIndex)
	{
		//hide the previous first before showing new
		if(previousIndex != -1)
		{
			pages[previousIndex].HideAnimations();
		}

		// An out-of-range index still hides the previous page but leaves previousIndex unchanged;
		// for example, after showing page 2, a call with 10 hides page 2 and shows nothing.
		if(pageIndex< 0 || pageIndex >= pages.Length) return;

		//show new
		Debug.Log("Showing Book animation : "+pageIndex);
		previousIndex = pageIndex;
		pages[pageIndex].ShowAnimations();
	}

	public void HidePageContents(int pageIndex)
	{
		pages[pageIndex].HideAnimations();
	}
}
