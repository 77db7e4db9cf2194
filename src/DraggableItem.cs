/*
 * Lets the player drag a fuse image across draggablePanel, then tweens it back to its start when
 * the drag ends. Start hides the item if PlayerProfile already records its fuse as fitted. OnDrag
 * raises the shared GlobalVariables.bFuseDragging flag, which DropBox reads before growing on
 * hover.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DraggableItem : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IEndDragHandler {
	public RectTransform draggablePanel;
	public ElectricalPanelItemType itemType;

	private bool			bDragging = false;
	private bool			bSelected = false;
	private bool			bTargetted = false;
	private Vector3			origPosition;
	private Vector3			origScale;
	private CanvasGroup		canvasGroup;


	void Start() {
		origScale = transform.localScale;
		origPosition = transform.localPosition;

		canvasGroup = GetComponent<CanvasGroup>();

		bool	val = false;
		switch(itemType) {
		case ElectricalPanelItemType.Fuse_Small:
			val = PlayerProfile.FuseSmallOn;
			break;
		case ElectricalPanelItemType.Fuse_Big_01:
			val = PlayerProfile.FuseBig01On;
			break;
		case ElectricalPanelItemType.Fuse_Big_02:
			val = PlayerProfile.FuseBig02On;
			break;
		}
		// A fuse already fitted stays hidden; item types other than the three fuses keep val false
		// and stay visible.
		gameObject.SetActive(!val);
	}



	public void OnPointerEnter(PointerEventData eventData) {
		Vector3 scale = origScale * 1.05f;
		LeanTween.scale(gameObject, scale, 0.1f);
	}
	public void OnPointerExit(PointerEventData eventData) {
		LeanTween.scale(gameObject, origScale, 0.1f);
	}

	public void OnDrag(PointerEventData eventData) {
		GlobalVariables.bFuseDragging = true;
		LeanTween.scale(gameObject, origScale, 0.1f);
		// Turning off raycast blocking lets the pointer reach the DropBox underneath, so its
		// OnDrop can fire.
		canvasGroup.blocksRaycasts = false;
		SetDraggedPosition(eventData);
		bSelected = true;
	}
	
	private void SetDraggedPosition(PointerEventData eventData) {
		RectTransform rt = GetComponent<RectTransform> ();
		Vector3	world;
		// The item moves only when the screen point maps onto the panel's plane; otherwise it
		// keeps its last position.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(draggablePanel, eventData.position, eventData.pressEventCamera, out world)) {
			rt.position = world;
		}
	}
	
	
	public void OnEndDrag(PointerEventData eventData) {
		bSelected = false;
		GlobalVariables.bFuseDragging = false;
		canvasGroup.blocksRaycasts = true;
		// A drop on a slot of the wrong type lands here too and slides the fuse back to
		// origPosition.
		LeanTween.moveLocal(gameObject, origPosition, 0.2f);
	}


	
}
