/*
 * Drives a slide-out side panel holding a list of MoreItem buttons and two account labels. Started
 * builds the items from txtConfig, hooks the account button and detaches the panel from its
 * parent. ShowSlider reattaches the panel under parentTransform and tweens it in, or hides it if
 * it is already showing. HideSlider tweens it out and detaches it again 0.2 seconds later. An item
 * click hides the panel, sends the item's message to listener and raises OnSelectionChanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
///  UI Slider Bar with a pop up box 
///  which contains a number of buttons are activated once player press the Slider Bar
/// Normally these buttons collected in the pop up box are represented by a UI_Button
/// </summary>
public class UI_SliderBar : MenuUIItem {

    public delegate void SelectionChangedHandler(MoreItemInfo item);
	public SelectionChangedHandler OnSelectionChanged;
	
	public GameObject listener;
    public UI_Button btnAccountPage;
    public RectTransform rectTransform;
	public Transform uiGrid;
	public MoreItem prefabMoreItem;
	public TextAsset txtConfig;
	public FontSelector txtAccountName;
	public FontSelector txtAccountStatus;

    [SerializeField]
    private int selectedIndex = 0;
    [SerializeField]
    [HideInInspector]
	private List<MoreItem> items = new List<MoreItem>();
	
	protected ArrayList moreItemList;

    public int SelectedIndex {
        get {
            return this.selectedIndex; 
        } set {
            this.selectedIndex = value;
        }
    }

	protected bool bClickable;

	protected override void Started () {
        base.Started();
		
		moreItemList = new ArrayList();
		
		bClickable = true;
		
		InitialiseItems();
		
		btnAccountPage.AddEventListener(gameObject, "onAccountPage", "onSelectionChanged");
		
		transform.SetParent(null);
	}
	
	private void onAccountPage() {
	}

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && bShowing) {
            this.HideSlider();
        }
    }
	
	/// <summary>
	/// Without a config asset no items are built. Each parsed entry must be a Hashtable, and its
	/// position in the list becomes the item index.
	/// </summary>
	protected void InitialiseItems() {
		if(txtConfig == null){
			return;
		}
		
		ArrayList list = PR_Extensions.toArrayList(txtConfig.text);
		
		int count = 0;
		
		foreach(Hashtable item in list) {
			AddItem(count, new MoreItemInfo(item));
			count++;
		}
	}
	
	/// <summary>
	/// In screen space, x and y are fractions scaled to a 1920 by 1080 layout, so (0.5, 0.5)
	/// becomes (960, 540). The anchored position tweens on an ease-out-quart curve, and
	/// onValueUpdate applies each step.
	/// </summary>
	void MoveUIObjectTo (Vector3 newPos, LeanTweenType tweenType, float transtitionTime, bool bScreenSpace = false){
		if(bScreenSpace){
			newPos.x = newPos.x*1920f;
			newPos.y *= 1080f;
        }
	    newPos.z = 0;
		
		LeanTween.value(rectTransform.gameObject, rectTransform.anchoredPosition, (Vector2)newPos, transtitionTime).setEase(LeanTweenType.easeOutQuart).setOnUpdateVector2(onValueUpdate);
	}
	
	void onValueUpdate(Vector2 val){
		rectTransform.anchoredPosition = val;
	}
	
	public void ModifyItem(int index, MoreItemInfo newData){
		if(moreItemList == null){
			moreItemList = new ArrayList();
		}
		
		// An empty list makes this a no-op; otherwise index has to lie within the list.
		if(moreItemList.Count <= 0){
			return;
		}
		
		MoreItem item = (MoreItem)moreItemList[index];
		item.Modify(newData);
	}
	
	public void AddItems(params object[] list) {
		ClearItems();
		
		for(int i = 0; i < list.Length; i++){
			AddItem(i, new MoreItemInfo(list[i].ToString(), IconType.Max, Color.white, "onClicked"));
		}
        this.SelectedIndex = 0;
	}
	
	public void AddItem(int index, string title, string callbackMessage, IconType iconType) {
		AddItem(index, new MoreItemInfo(title, iconType, Color.white, callbackMessage));
	}
	
	void AddItem(int index, MoreItemInfo data){
		MoreItem item = Instantiate(prefabMoreItem);
		
		item.itemInfo = data;
		item.Initialise(listener, index, data);
		item.transform.SetParent(uiGrid.transform);
		// SetParent keeps world scale by default, so local scale is reset to 1 under the grid.
		item.transform.localScale = new Vector3(1f, 1f, 1f);
		item.btnItem.moreItemInfo = data;
		// Item clicks come back to this slider's onClicked, which then forwards them to listener.
		item.btnItem.AddEventListener(gameObject, "onClicked", "onSelectionChanged");
		
		// The public AddItem overload can run before Started has created the list.
		if(moreItemList == null){
			moreItemList = new ArrayList();
		}
		
		moreItemList.Add(item);
	}
	
	public void ClearItems() {
		for(int i = moreItemList.Count - 1; i >= 0; i--) {
			((MoreItem)moreItemList[i]).DeSpawn();
		}
		moreItemList.Clear();
	}
	
	public void ShowSlider(float time = 0.5f) {

		if(!bClickable){
			return;
		}
		
		// Reattaching puts the panel back under parentTransform; HidePopupBox detaches it again
		// after a hide.
		transform.SetParent(parentTransform);
		GlobalVariables.bShowingPopupBox = true;
		
		if(!bShowing){
			MoveUIObjectTo(new Vector3(-125, 0, 0), LeanTweenType.easeOutQuart, 0.3f, false);
			bShowing = true;
			Show(time);
		}
		else{
			HideSlider(time);
		}
		
		// When PR_User.User is null, both labels get fixed text. Otherwise the name label shows
		// the user's name.
		if(AldaRex.PR_User.User == null){
			txtAccountName.SetText("သင့္အေကာင့္ မဝင္ ရေသးပါ။", false);
			txtAccountStatus.SetText("အေကာင့္ဝင္ရန္ ဤေနရာတြင္ ႏွိပ္ပါ။", false);
		}
		else{
			var user = AldaRex.PR_User.User;
			txtAccountName.SetText(user.name, false);
			txtAccountStatus.SetText("အေကာင့္ဝင္ရန္...", false);
		}
		
		// Further show calls are ignored until MakeClickable runs 0.1 seconds later.
		Invoke("MakeClickable", 0.1f);
		bClickable = false;
	}
	
	public void HideSlider(float time = 0.5f) {
		Hide(time);
		bShowing = false;
		// Slides off to x = -1200 over 0.2 seconds. The panel is detached and the popup flag
		// cleared just as that slide ends.
		MoveUIObjectTo(new Vector3(-1200, 0, 0), LeanTweenType.easeOutQuart, 0.2f);
		Invoke("MakeClickable", 0.1f);
		Invoke("HidePopupBox", 0.2f);
	}
	
	/// <summary>
	/// Hides first, then notifies listener by the item's message name and any OnSelectionChanged
	/// subscribers with the same item.
	/// </summary>
	void onClicked(MoreItemInfo moreItemInfo){
		HideSlider(0.5f);
		
		if(listener){
			listener.SendMessage(moreItemInfo.onClicked, SendMessageOptions.DontRequireReceiver);
		}
		if(OnSelectionChanged != null) {
			OnSelectionChanged(moreItemInfo);
		}
	}
	
	/// <summary>
	/// Subscribed only while enabled and removed on disable, so a disabled panel ignores screen
	/// cancels.
	/// </summary>
	void OnEnable () {
		Messenger<TouchInfo>.AddListener("CancelledOnScreen", CancelledOnScreen);
	}
	
	void OnDisable () {
		Messenger<TouchInfo>.RemoveListener("CancelledOnScreen", CancelledOnScreen);
	}
	
	void CancelledOnScreen(TouchInfo info){
		// A tap elsewhere closes the panel within 0.1 seconds, but not during the 0.1 second
		// lockout after a show.
		if(bClickable && bShowing){
			HideSlider(0.1f);
		}
	}
	
	void MakeClickable() {
        bClickable = true;
	}

    void HidePopupBox() {
        transform.SetParent(null);
        GlobalVariables.bShowingPopupBox = false;
    }
}
