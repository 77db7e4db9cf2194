/*
 * Collects written feedback and posts it through PR_Feedback, showing the busy indicator while the
 * request runs and a message box with the result. The success box carries code 1, and only its OK
 * click marks feedback as given, clears the text and hides the box. Warning and error boxes carry
 * code 0 and leave the text in place for another try. The rate button opens a store page in the
 * browser.
 */
using UnityEngine;
using UnityEngine.UI;

using AldaRex;

public class BriefingsBox : HUDBox
{
	public	UI_Button 		btnSubmit;
	public	UI_Button 		btnRate;
	public	InputField		txtFeedback;
	
	
	#region Singleton
	private static BriefingsBox s_Instance = null;

	
	// Game Instance Singleton
	public static BriefingsBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance =  FindObjectOfType(typeof (BriefingsBox)) as BriefingsBox;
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

	protected override void Started()
	{
		btnSubmit.AddEventListener(gameObject, "onSubmit", "onSelectionChanged");
		btnRate.AddEventListener(gameObject, "onRate", "onSelectionChanged");
	}

	protected override void onBack()
	{
		base.onBack();
	}

	void onSubmit()
	{
		// An empty text only warns.
		if (string.IsNullOrEmpty(txtFeedback.text))
		{
			UI_MessageBox.instance.Show(gameObject, "ID_Warning", "ID_FeedbackNeedText", MessageBoxType.OK, 0, true);
		}
		else
		{
			BusyIndicatorBox.instance.Show();

			PR_Feedback feedback = new PR_Feedback();
			feedback.PostFeedback(txtFeedback.text, callbackFeedback);
		}	
	}

	void onRate()
	{
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Taldedex.Desolo");
	}

	/// <summary>
	/// Runs when the request ends and hides the indicator in every outcome. Success needs both no
	/// transport error and a 200 code parsed from the response text. Any other code, or a transport
	/// error, shows the same connection error box.
	/// </summary>
	int callbackFeedback(WWW www)
	{
		BusyIndicatorBox.instance.Hide();

		int responseCode = -1;
		if (www.error == null)
		{
			var userData = PR_Resource.LoadData(www.text, out responseCode);
			if (responseCode == 200)
			{
				UI_MessageBox.instance.Show(gameObject, "ID_Successful", "ID_Feedback_Received", MessageBoxType.OK, 1, true);
			}
			else
			{
				UI_MessageBox.instance.Show(gameObject, "ID_Error", "ID_ErrorConnection", MessageBoxType.OK, 0, true);
			}
		}
		else
		{
			UI_MessageBox.instance.Show(gameObject, "ID_Error", "ID_ErrorConnection", MessageBoxType.OK, 0, true);
		}
		
		return 0;
	}


	/// <summary>
	/// Reacts only to code 1, the value passed with the success box above.
	/// </summary>
	void onMessageBoxOKClicked(int returnedCode)
	{
		if (returnedCode == 1)
		{
			PlayerProfile.FeedbackGiven = true;

			txtFeedback.text = string.Empty;
			Hide();
		}
	}

}
