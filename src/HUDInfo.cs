/*
 * Shows an info panel while the pointer is over this UI element. The panel is hidden on pointer
 * exit, on Hide, or when a CancelledOnScreen3D message arrives. Start hides it at first, and each
 * handler acts only while the panel's object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HUDInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler   {
	public ItemAnimator itemInfo;
	// Use this for initialization
	void Start () {
		itemInfo.HideAnimations();
	}

	public void Hide()
	{
		if (itemInfo.gameObject.activeSelf)
		{
			itemInfo.HideAnimations();
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (itemInfo.gameObject.activeSelf)
		{
			itemInfo.ShowAnimations();
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (itemInfo.gameObject.activeSelf)
		{
			itemInfo.HideAnimations();			
		}
	}

	void OnEnable() {
		Messenger<TouchInfo3D>.AddListener ("CancelledOnScreen3D", CancelledOnScreen3D);
    }

    void OnDisable() {
		Messenger<TouchInfo3D>.RemoveListener ("CancelledOnScreen3D", CancelledOnScreen3D);
    }

	private void CancelledOnScreen3D(TouchInfo3D info)
	{
		// This is the only handler that guards against a missing itemInfo.
		if (itemInfo != null)
		{
			if (itemInfo.gameObject.activeSelf)
			{
				itemInfo.HideAnimations();
			}
		}
	}
}
