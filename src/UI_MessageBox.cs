using UnityEngine;

/// <summary>
/// Message box with an OK button (btnEnter) and, for OK_CANCEL, a Cancel button (btnBack). The
/// listener hears back "onMessageBoxOKClicked" or "onMessageBoxCancelledClicked" with the code given
/// to Show; without a listener the box just closes.
/// </summary>
public class UI_MessageBox : HUDBox
{
	public	FontSelector	txtTitle;
	public	FontSelector	txtMessage;

	private	GameObject		listener;
	private	int				returnCode;
	private	MessageBoxType	boxType;
	private	int				shownFrame;


	#region Singleton
	private static UI_MessageBox s_Instance = null;

	public static UI_MessageBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_MessageBox)) as UI_MessageBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_MessageBox object. \n You have to have exactly one UI_MessageBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	/// <summary>
	/// Callers that leave out bLocalise pass either IDs or text that is ready to show, so only a text
	/// starting with "ID_" is looked up; the rest is shown as given.
	/// </summary>
	public void Show(GameObject listener, string strTitle, string strMessage, MessageBoxType type, int code = 0, bool bLocalise = true)
	{
		this.listener = listener;
		returnCode = code;
		boxType = type;
		shownFrame = Time.frameCount;

		// A box shown again right after closing must not be switched off by the pending close.
		CancelInvoke("DeactivatePopupBox");
		base.Show();

		btnBack.gameObject.SetActive(type == MessageBoxType.OK_CANCEL);
		txtTitle.SetText(strTitle, bLocalise && strTitle.StartsWith("ID_"));
		txtMessage.SetText(strMessage, bLocalise && strMessage.StartsWith("ID_"));
	}

	protected override void onEnter()
	{
		Close("onMessageBoxOKClicked");
	}

	/// <summary>
	/// Cancel, or Escape; an OK box has only OK to answer with. Escape reaches every box, so a closed
	/// one ignores it, and so does one that the same key press has just opened.
	/// </summary>
	protected override void onBack()
	{
		if (!bActive || shownFrame == Time.frameCount)
			return;

		Close(boxType == MessageBoxType.OK ? "onMessageBoxOKClicked" : "onMessageBoxCancelledClicked");
	}

	/// <summary>
	/// Closes first, so the listener may open the box again.
	/// </summary>
	void Close(string strMessage)
	{
		Hide();

		if (listener != null)
			listener.SendMessage(strMessage, returnCode, SendMessageOptions.DontRequireReceiver);
	}
}
