/*
 * Shows a busy overlay that hides itself after five seconds. It also has an optional progress bar
 * that turns a current count into a 0 to 1 fill against the total given to ShowProgressBar.
 */
using UnityEngine;

public class BusyIndicatorBox : HUDBox 
{
	public GameObject objProgressBar;
	public UI_ProgressBar progressBar;

	/// <summary>
	/// offsetVal is one percent of totalVal. It is set only by ShowProgressBar, which must run
	/// before UpdateProgress.
	/// </summary>
	float curVal, totalVal, offsetVal;
    #region Singleton
	private static BusyIndicatorBox s_Instance = null;
	
	
	// Game Instance Singleton
	public static BusyIndicatorBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof (BusyIndicatorBox)) as BusyIndicatorBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an BusyIndicatorBox object. \n You have to have exactly one BusyIndicatorBox in the scene.");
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

        // The indicator hides itself after 5 seconds even if no Hide call arrives; a new show
        // restarts that time.
        CancelInvoke("Hide");
        Invoke("Hide", 5.0f);
    }


    void onHide()
    {
        Hide();
    }
	public void ShowProgressBar(float curVal, float totalVal)
	{
		objProgressBar.SetActive(true);

		offsetVal = totalVal/100.0f;
		this.curVal = curVal;
		this.totalVal = totalVal;
		// The bar restarts empty whatever curVal is passed in, and only UpdateProgress moves it.
		progressBar.SetAmount(0);
	}

	public void HideProgressBar()
	{
		objProgressBar.SetActive(false);
	}

	public void UpdateProgress(int curVal)
	{
		this.curVal = curVal;

		// Example: totalVal 200, curVal 50 gives (50/2)*0.01 = 0.25.
		float amount = (curVal/offsetVal)*0.01f;
		progressBar.SetAmount(amount);
	}
}
