using UnityEngine;

public class ImageEditorBox : MenuUIItem
{
	public Sprite image;
	public UI_Button btnClose;

	#region Singleton
	/// <summary>
	/// The cached instance is typed ImageBox, not this class, and lookup searches the scene for an
	/// ImageBox.
	/// </summary>
	static ImageBox s_Instance = null;
	public static ImageBox instance
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(ImageBox)) as ImageBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an ImageBox object. \n You have to have exactly one ImageBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// Clearing on quit keeps a stale reference from surviving into the next play session.
		s_Instance = null;
	}
	#endregion

	protected override void Started ()
	{
		base.Started ();
		btnClose.AddEventListener(gameObject, "onClose", "onSelectionChanged");
	}

	/// <summary>
	/// The sprite argument is ignored; the box fades in over 0.3 seconds.
	/// </summary>
	public void Show(Sprite sprite)
	{
		this.Show (0.3f, 1f);
	}

	void onClose()
	{
		this.Hide (0.2f);
	}
}
