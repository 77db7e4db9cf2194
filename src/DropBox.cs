/*
 * Acts as the slot a fuse is dropped onto, showing an off or on icon from the PlayerProfile flag
 * for its fuse. A drop whose DraggableItem has the same itemType sets that flag, asks
 * ElectricPanelMenu to recheck the wiring, hides the fuse and switches the slot on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropBox : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler {
	public ElectricalPanelItemType itemType;

	public Image	imgIconOff;
	public Image	imgIconOn;

	private bool	bOn = false;
	private Vector3	origScale;

	void Start() {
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
		origScale = transform.localScale;

		SetOnOff(val);
	}

	public void OnDrop(PointerEventData data) {
		DraggableItem	item = GetDroppedItem(data);
		if(item == null) return;
		// A mismatched fuse only logs here; the item's own end-drag then tweens it back.
		if(itemType == item.itemType) {
			switch(itemType) {
			case ElectricalPanelItemType.Fuse_Small:
				PlayerProfile.FuseSmallOn = true;
				break;
			case ElectricalPanelItemType.Fuse_Big_01:
				PlayerProfile.FuseBig01On = true;
				break;
			case ElectricalPanelItemType.Fuse_Big_02:
				PlayerProfile.FuseBig02On = true;
				break;
			}
			ElectricPanelMenu.instance.CheckWiringStatus();

			// The deactivated fuse gets no end-drag, so the drag flag is cleared here.
			GlobalVariables.bFuseDragging = false;
			item.gameObject.SetActive(false);
			SetOnOff(true);
		} else {
			Debug.Log("Wrong dropped");
		}
	}



	public void OnPointerEnter(PointerEventData data) {
		// Hover growth shows only while a fuse is being dragged, but exit always restores the
		// original scale.
		if(!GlobalVariables.bFuseDragging) return;

		Vector3 scale = origScale * 1.05f;
		LeanTween.scale(gameObject, scale, 0.1f);
	}
	public void OnPointerExit(PointerEventData data) {
		LeanTween.scale(gameObject, origScale, 0.1f);
	}



	
	private DraggableItem GetDroppedItem(PointerEventData data) {
		GameObject go = data.pointerDrag;
		if(go == null) return null;

		DraggableItem	item = go.GetComponent<DraggableItem>();
		if(item == null) return null;

		return item;
	}
	
	
	/// <summary>
	/// Exactly one of the two icons is enabled after each call.
	/// </summary>
	public void SetOnOff(bool val) {
		bOn = val;
		if(val) {
			imgIconOff.enabled = false;
			imgIconOn.enabled = true;
		} else {
			imgIconOff.enabled = true;
			imgIconOn.enabled = false;
		}
	}
}
