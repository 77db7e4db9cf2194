/*
 * Forwards a Unity Toggle's value changes to a listener object by SendMessage. It sends one
 * message name when the toggle turns on and another when it turns off. Start finds the Toggle,
 * subscribes onClicked and then calls the Started hook for subclasses. Nothing is forwarded until
 * AddEventListener sets a listener. The hover and click clips play only when assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(UnityEngine.UI.Toggle))]
public class UI_ToggleButton : MonoBehaviour, IPointerDownHandler{

    public AudioClip audioHover;
    public AudioClip audioClicked;

    protected Toggle btnMain;
	private GameObject listener = null;
	private string message = string.Empty;
	private string deselectedMessage = string.Empty;
	
	bool bClickable = true;
	
	protected virtual void Started () {
	}

	void Start(){
		if(btnMain == null) {
			btnMain = GetComponent<Toggle>();
		}

		if(btnMain != null) {
			btnMain.onValueChanged.AddListener((val) => onClicked(val));
		}
		else if(GlobalVariables.bShowDebug) {
			Debug.Log("No Toggle component existed yet in the game object : " + name);
		}
		
		Started();
	}
	
	public void ToggleOnOff(bool val) {
		// A box can set the toggle before its Start has run (HUDBox.Start hides the children).
		if(btnMain == null) {
			btnMain = GetComponent<Toggle>();
		}
		if(btnMain){
			// Setting isOn fires onValueChanged when the value actually changes, so a set here
			// also forwards a message.
			btnMain.isOn = val;
		}
	}
	
	public bool IsOn() {
		if(btnMain) {
			return btnMain.isOn;
		}
		return false;
	}
	
	public void AddEventListener(GameObject listener, string message, string deselectedMessage = "") {
		this.listener = listener;
		this.message = message;
		this.deselectedMessage = deselectedMessage;
	}
	
    public void OnPointerDown(PointerEventData eventData) {
        if(audioHover != null) {
            SoundManager.instance.PlayAudioClip(audioHover, Vector3.zero, 1f);
        }
    }

	void onClicked(bool val){
		if(listener != null){
			// A change within 0.2 seconds of the last forwarded one still flips the toggle but
			// sends no message.
			if(bClickable){
				bClickable = false;
				Invoke("MakeClickable", 0.2f);

                if(audioClicked != null) {
                    SoundManager.instance.PlayAudioClip(audioClicked, Vector3.zero, 1f);
                }

                if(IsOn()){
					listener.SendMessage(message, val, SendMessageOptions.DontRequireReceiver);
				}else{
					listener.SendMessage(deselectedMessage, val, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		else if(GlobalVariables.bShowDebug){
			Debug.Log("Button require to add event listener : " + name);
		}
	}
	
	void MakeClickable() {
		bClickable = true;
	}
}
