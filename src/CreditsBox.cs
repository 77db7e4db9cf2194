/*
 * Scrolls the credit text upward in a loop while the box is shown. Each 20-second tween moves it
 * from a local y of -880 to 1800. The completion handler snaps it back and starts another pass
 * only while bActive is set. Going back cancels the tween and resets the text, so the next Show
 * starts from the bottom.
 */
using UnityEngine;

public class CreditsBox : HUDBox
{
	public	RectTransform	creditText;
	#region Singleton
	private static CreditsBox s_Instance = null;

	// Game Instance Singleton
	public static CreditsBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof (CreditsBox)) as CreditsBox;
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

    public override void Show()
    {
        base.Show();
		creditText.transform.localPosition = new Vector3(0, -880, 0);
		LeanTween.moveLocal(creditText.gameObject, new Vector3(0, 1800, 0), 20).setOnComplete(onMoveCompleted);
    }

	void onMoveCompleted()
	{
		creditText.transform.localPosition = new Vector3(0, -880, 0);
		// Hide clears bActive, so a hidden box ends the loop after the current pass.
		if (bActive)
		    LeanTween.moveLocal(creditText.gameObject, new Vector3(0, 1800, 0), 20).setOnComplete(onMoveCompleted);
	}

	protected override void onBack()
	{
		LeanTween.cancel(creditText.gameObject);
		creditText.transform.localPosition = new Vector3(0, -880, 0);
		base.onBack();
	}
}
