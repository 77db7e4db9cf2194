/*
 * One draggable wire end on the electric panel UI. Start restores the saved connection flag for
 * its colour and fades the point out. A drag sets the shared curSelectedWire and draws an arrow.
 * When a screen-cancel message arrives, the hovered wire that isn't being dragged compares colours
 * with the dragged one. A match deactivates both, saves the flag and tells the panel; a mismatch
 * shows a shock and costs 200 points and a health point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Wire : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
	public WireType wireType;
	public Image wirePoint, connectedWire;
	
	RectTransform rect;
	Vector2 origPosition = Vector2.zero;
	/// <summary>
	/// Current fade value, so each tween starts from where the last one left off.
	/// </summary>
	float curAlpha = 0;
	RectTransform CanvasRect;

	/// <summary>
	/// bDragging marks this wire's own drag, bSelected that the pointer is over it.
	/// </summary>
	bool bDragging=false, bSelected=false, bTargetted=false;

	void Start(){
		rect = GetComponent<RectTransform>();
		origPosition = rect.anchoredPosition;

		CanvasRect = IngameMenuManager.instance.myRectTransform;

		bool isConnected = false;
		switch(wireType){
		case WireType.Blue:
			isConnected = PlayerProfile.WireBlue;
			break;
		case WireType.Red:
			isConnected = PlayerProfile.WireRed;
			break;
		case WireType.White:
			// White reads the WireGreen flag, as the connect step below also writes it.
			isConnected = PlayerProfile.WireGreen;
			break;
		case WireType.Yellow:
			isConnected = PlayerProfile.WireYellow;
			break;
		}

		connectedWire.gameObject.SetActive(isConnected);
		if(isConnected)	wirePoint.gameObject.SetActive(false);

		// Set to 1 before Hide, so the first fade runs from fully visible down to 0.
		curAlpha = 1;
		
		Hide();
	}

	void OnEnable(){
		Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", CancelledOnScreen3D);
	}
	void OnDisable(){
		Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", CancelledOnScreen3D);
	}

	public void OnPointerEnter(PointerEventData eventData){
		// A touch that is not a wire drag drops the wire left selected by a drag released elsewhere.
		if(!GlobalVariables.bDragging)	GlobalVariables.curSelectedWire = null;
		Show();
		bSelected = true;
	}
	/// <summary>
	/// During a drag, leaving only clears the selection and keeps the point visible; OnEndDrag
	/// hides it later.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData){
		if (!bDragging) {
			bSelected = false;
			Hide ();
		}else{
			bSelected = false;
		}
	}

	public void OnBeginDrag(PointerEventData eventData){
		// The global flag lets only one wire start a drag at a time; other begin-drag events are
		// ignored.
		if(!GlobalVariables.bDragging){
			bDragging = true;
			
			GlobalVariables.bDragging = true;
			ArrowController.instance.Show();
			
			GlobalVariables.startDraggingPos = CalculateViewportPoint(CanvasRect, eventData.position);
			GlobalVariables.curSelectedWire = this;
			ArrowController.instance.SetPosition(GlobalVariables.startDraggingPos);

			ArrowController.instance.UpdateArrow(GlobalVariables.startDraggingPos, GlobalVariables.startDraggingPos);
		}
	}
	public void OnDrag(PointerEventData eventData){
		if((object)eventData==null)	return;

		if(GlobalVariables.bDragging){
			GlobalVariables.endDraggingPos = CalculateViewportPoint(CanvasRect, eventData.position);
			ArrowController.instance.UpdateArrow(GlobalVariables.startDraggingPos, GlobalVariables.endDraggingPos);
		}
	}

	/// <summary>
	/// Maps a screen point to canvas-centred coordinates; e.g. on an 800x600 canvas, viewport
	/// (0.75, 0.25) flips to y 0.75, giving x = 600 - 400 = 200 and y = 300 - 450 = -150.
	/// </summary>
	Vector2 CalculateViewportPoint(RectTransform CanvasRect, Vector2 curPoint){
		Camera worldCamera = InputManager3D.instance.cam2D;
		Vector2 localCursor = worldCamera.ScreenToViewportPoint(curPoint);
		localCursor.y = 1-localCursor.y;
		
		Vector2 ArrowPos = new Vector2(localCursor.x*CanvasRect.rect.width-CanvasRect.rect.width*0.5f, CanvasRect.rect.height*0.5f-localCursor.y*CanvasRect.rect.height);
		return ArrowPos;
	}

	void CancelledOnScreen3D(TouchInfo3D info){
		// Every wire receives this; only the hovered, non-dragging wire that differs from the
		// dragged one acts on it.
		if(bSelected && !bDragging && GlobalVariables.curSelectedWire != null && GlobalVariables.curSelectedWire != this){
			if(GlobalVariables.bShowDebug)	Debug.Log("Selected wire type "+GlobalVariables.curSelectedWire.wireType+" trying to connect to "+wireType);
			if(GlobalVariables.bShowDebug)	Debug.Log("Wire Name "+gameObject.name);
			bSelected = false;
			// Colours must match exactly: Red onto Red connects, Red onto Blue shocks.
			if(GlobalVariables.curSelectedWire.wireType == this.wireType){
				if(GlobalVariables.bShowDebug)	Debug.Log("Wire Connected : "+wireType);
				GlobalVariables.curSelectedWire.gameObject.SetActive(false);

				SoundManager.instance.PlaySFX(SFXType.SFX_Connect, Vector3.zero, 1);

				ElectricPanelMenu.instance.ConnectWire(wireType);

				this.connectedWire.gameObject.SetActive(true); 
				switch(wireType){
				case WireType.Blue:
					PlayerProfile.WireBlue = true;
					break;
				case WireType.Red:
					PlayerProfile.WireRed = true;
					break;
				case WireType.White:
					PlayerProfile.WireGreen = true;
					break;
				case WireType.Yellow:
					PlayerProfile.WireYellow = true;
					break;
				}

				// Deactivating this end also removes its listener through OnDisable.
				gameObject.SetActive(false);
			}else{
				ElectricPanelMenu.instance.ShowElectricFailed(transform.position, GlobalVariables.curSelectedWire.transform.position);
				SoundManager.instance.PlaySFX(SFXType.SFX_ElectricShock01, Vector3.zero, 1);

				ScoresManager.instance.UpdateScore(-200, "ID_DA_Wrong_ElectricalPanelFix", "ID_DA_Wrong_ElectricalPanelFix_Suggestion");
				HealthManager.instance.ReducePoint(1);
				if(GlobalVariables.bShowDebug)	Debug.Log("Wrongly connected");
			}
			if(GlobalVariables.bShowDebug)	Debug.Log("Setting the selected wire to none");
			// Cleared after either outcome, so the next release can't reuse the old selection.
			GlobalVariables.curSelectedWire = null;			
		}
	}

	void DeActivateTargetted(){
		bTargetted = false;
	}

	public void OnEndDrag(PointerEventData eventData){
		// Any wire ending a drag clears the global flag, but only the wire that started it fades
		// its point.
		if(GlobalVariables.bDragging)	GlobalVariables.bDragging = false;
		
		if (bDragging) {
			Hide ();
			bDragging = false;
		}
	}

	/// <summary>
	/// Both fades run for 0.2 seconds from curAlpha.
	/// </summary>
	public void Show(){
		LeanTween.value(gameObject, curAlpha, 1, 0.2f).setOnUpdate(onValueUpdate);
	}
	public void Hide(){
		LeanTween.value(gameObject, curAlpha, 0, 0.2f).setOnUpdate(onValueUpdate);
	}
	/// <summary>
	/// Only wirePoint's alpha changes; connectedWire is untouched.
	/// </summary>
	void onValueUpdate(float val){
		curAlpha = val;
		Color curWireColor = wirePoint.color;
		curWireColor.a = val;
		wirePoint.color = curWireColor;
	}
}
