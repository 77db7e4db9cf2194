using UnityEngine;
using UnityEngine.UI;

public class Canvas_Shared : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps the shared canvas alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
	

}
