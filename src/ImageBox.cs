/*
 * Shows one sprite in a popup built on MenuUIItem: Show(sprite) sets the image, then opens through
 * the base Show(0.3f, 1.0f), and the close button calls Hide(0.2f).
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageBox : MenuUIItem
{
	public	Image		image;
	public	UI_Button	btnClose;
	#region Singleton
	private static ImageBox s_Instance = null;

	// Game Instance Singleton
	public static ImageBox instance
	{
		get
		{
			if (s_Instance == null)
			{
		        s_Instance =  FindObjectOfType(typeof (ImageBox)) as ImageBox;
				if (s_Instance == null)
		            Debug.Log("Could not locate an ImageBox object. \n You have to have exactly one ImageBox in the scene.");
		     }
			return s_Instance;
		}
	}


	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	#endregion


	protected override void Started()
	{
		base.Started();
		btnClose.AddEventListener(gameObject, "onClose", "onSelectionChanged");
	}

    public void Show(Sprite sprite)
    {
		// The sprite is set before opening, so the box does not appear with the previous image.
		image.sprite = sprite;
        Show(0.3f, 1.0f);
    }

	void onClose()
	{
		Hide(0.2f);
	}
}
