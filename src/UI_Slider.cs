using UnityEngine;

/// <summary>
/// A 0..1 slider. Each change of Value is sent, with the new value, to the listener.
/// </summary>
public class UI_Slider : MonoBehaviour
{
	private GameObject listener = null;
	private string message = string.Empty;
	private float value;

	public float Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = Mathf.Clamp(value, 0f, 1f);
			if (listener != null)
			{
				listener.SendMessage(message, this.value, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public void AddEventListener(GameObject listener, string message)
	{
		this.listener = listener;
		this.message = message;
	}
}
