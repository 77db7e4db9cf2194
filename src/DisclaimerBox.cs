/*
 * A disclaimer popup whose behaviour comes from HUDBox, with its singleton found in the scene on
 * first use; onBack only passes through to the base, which hides the box.
 */
using UnityEngine;



public class DisclaimerBox : HUDBox
{
	#region Singleton
	private static DisclaimerBox s_Instance = null;

	// Game Instance Singleton
	public static DisclaimerBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof (DisclaimerBox)) as DisclaimerBox;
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
	#endregion


    protected override void onBack()
    {
        base.onBack();
    }
}
