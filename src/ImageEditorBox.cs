/*
 * A menu panel reached through a lazily cached scene lookup; Started registers onClose on its
 * close button by name, so Show opens the panel and the button later hides it over 0.2 seconds.
 */
using UnityEngine;

public class ImageEditorBox : MenuUIItem
{
	public Sprite image;
	public UI_Button btnClose;

	#region Singleton
	static ImageEditorBox s_Instance = null;
	public static ImageEditorBox instance
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(ImageEditorBox)) as ImageEditorBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an ImageEditorBox object. \n You have to have exactly one ImageEditorBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion

	protected override void Started ()
	{
		base.Started ();
		// The handler is passed as a string, so the onClose method must keep exactly that name for
		// the close button to work.
		btnClose.AddEventListener(gameObject, "onClose", "onSelectionChanged");
	}

	public void Show(Sprite sprite)
	{
		Show (0.3f, 1f);
	}

	void onClose()
	{
		Hide (0.2f);
	}
}
