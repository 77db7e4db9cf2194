using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sends its click message by name to a listener. The second message is sent on press.
/// </summary>
public class UI_Button : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
	/// <summary>
	/// Sent with the click message when set.
	/// </summary>
	public MoreItemInfo moreItemInfo;

	private GameObject listener = null;
	private string message = string.Empty;
	private string secondMessage = string.Empty;

	private bool bInteractable = true;

	protected virtual void Started()
	{
	}

	void Start()
	{
		Started();
	}

	public void AddEventListener(GameObject listener, string message, string secondMessage = "")
	{
		this.listener = listener;
		this.message = message;
		this.secondMessage = secondMessage;
	}

	/// <summary>
	/// A button that is not interactable sends nothing.
	/// </summary>
	public void SetInteractable(bool val)
	{
		bInteractable = val;
	}

	/// <summary>
	/// Shows the localised text of strID on the button's label.
	/// </summary>
	public void SetText(string strID)
	{
		FontSelector[] txts = GetComponentsInChildren<FontSelector>();
		if (txts.Length > 0)
		{
			txts[0].SetText(strID);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (listener != null && bInteractable && !string.IsNullOrEmpty(secondMessage))
		{
			listener.SendMessage(secondMessage, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		onClicked();
	}

	/// <summary>
	/// Runs on a click. The message carries moreItemInfo when set, else 0: a one-parameter handler
	/// gets it (0 also reaches int and enum parameters), a parameterless one drops it.
	/// </summary>
	protected virtual void onClicked()
	{
		if (!bInteractable)
		{
			return;
		}

		if (listener == null)
		{
			if (GlobalVariables.bShowDebug) Debug.Log("Button require to add event listener : " + name);
			return;
		}

		object arg = 0;
		if (moreItemInfo != null)
		{
			arg = moreItemInfo;
		}
		listener.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}
}
