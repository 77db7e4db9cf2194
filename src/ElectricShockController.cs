/*
 * Plays a short electric-shock effect. The real character is hidden and two sprites are shown; the
 * background sprite pops to its stored scale and shrinks back to zero. After 1.3 seconds
 * everything is restored. Start stores the background's scale and zeroes it, so every shock grows
 * from nothing.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class ElectricShockController : MonoBehaviour {

	public GameObject objRealCharacter;
	public Animation animation;

	public SpriteRenderer spriteElectricShockBack;
	public SpriteRenderer spriteElectricShockMan;

	float curAlpha;
	Vector3 origScale;

	static ElectricShockController s_Instance = null;
	public static ElectricShockController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof(ElectricShockController)) as ElectricShockController;
				if (s_Instance == null ) {
					Debug.Log ("Could not locate an ElectricShockController object. \n You have to have exactly one ElectricShockController in the scene.");
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	void Start() {
		spriteElectricShockBack.gameObject.SetActive (false);
		spriteElectricShockMan.gameObject.SetActive (false);

		origScale = spriteElectricShockBack.transform.localScale;

		spriteElectricShockBack.transform.localScale = Vector3.zero;
	}

	public void StartElectricShock() {
		StartCoroutine (StartShockAnimation());
	}

	IEnumerator StartShockAnimation() {

		objRealCharacter.gameObject.SetActive (false);

		spriteElectricShockBack.gameObject.SetActive (true);
		spriteElectricShockMan.gameObject.SetActive (true);

		// The grow tween runs 0 to 0.5 s and the shrink runs 1.0 to 1.3 s. That lines up with the
		// 1.3 s wait below, so the sprites are hidden just as they reach zero scale.
		LeanTween.scale (spriteElectricShockBack.gameObject, origScale, 0.5f).setEase (LeanTweenType.easeOutElastic);
		LeanTween.scale (spriteElectricShockBack.gameObject, Vector3.zero, 0.3f).setEase (LeanTweenType.easeOutElastic).setDelay (1f);

		animation.Play ();
		yield return new WaitForSeconds (1.3f);

		objRealCharacter.gameObject.SetActive (true);

		spriteElectricShockBack.gameObject.SetActive (false);
		spriteElectricShockMan.gameObject.SetActive (false);
	}

	/// <summary>
	/// Float update callback that sets only the alpha of the man sprite and keeps its RGB.
	/// </summary>
	void onAlphaUpdate( float val ) {
		curAlpha = val;

		Color tempCol = spriteElectricShockMan.color;
		tempCol.a = curAlpha;
		spriteElectricShockMan.color = tempCol;
	}
}
