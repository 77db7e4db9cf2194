using UnityEngine;

/// <summary>
/// Forwards a click as an "OnLevelSelected" message carrying lvlIndex, which is never assigned here
/// and so stays 0.
/// </summary>
public class LevelSelectionButton : MonoBehaviour {
	private UI_Button	btnLevelSelect;
	private int			lvlIndex;

	void Start() {
		btnLevelSelect = GetComponent<UI_Button> ();
		
		btnLevelSelect.AddEventListener (gameObject, "onLevelSelect", "onSelectionChanged");
	}
	
	private void onLevelSelect() {
		Messenger<int>.Invoke("OnLevelSelected", lvlIndex);
	}
}
