using UnityEngine;

public class GlobalSceneSetter : MonoBehaviour {
	public bool bMenu = false;

	// Use this for initialization
	void Start () {
		// Each scene marks itself. A true bMenu marks a menu scene rather than a game scene.
		GlobalVariables.bIsGameScene = !bMenu;
	}
}
