using UnityEngine;

/// <summary>
/// Forwards a click as an "OnLevelSelected" message carrying lvlIndex, the level each button is
/// given in the scene.
/// </summary>
public class LevelSelectionButton : MonoBehaviour {
	private UI_Button	btnLevelSelect;
	public int			lvlIndex;

	void Start() {
		btnLevelSelect = GetComponent<UI_Button> ();
		
		btnLevelSelect.AddEventListener (gameObject, "onLevelSelect", "onSelectionChanged");
	}
	
	private void onLevelSelect() {
		Messenger<int>.Invoke("OnLevelSelected", lvlIndex);
	}
}
