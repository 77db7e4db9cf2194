/*
 * Rotates this object to OpeningRotation or ClosingRotation over the set time, using the easing
 * chosen in the inspector. Unlike Door, it keeps no open state, so every call starts a new tween.
 */
using UnityEngine;

public class GaudgeBar : MonoBehaviour {

	public LeanTweenType tweenType;

	public float openingTime = 0.5f;
	public float closingTime = 0.5f;

	public Vector3 OpeningRotation = Vector3.zero;
	public Vector3 ClosingRotation = Vector3.zero;

	// Use this for initialization
	void Start () {
	}

	public void Open()
	{
		LeanTween.rotateLocal(gameObject, OpeningRotation, openingTime).setEase(tweenType);

	}

	public void Close()
	{
		LeanTween.rotateLocal(gameObject, ClosingRotation, closingTime).setEase(tweenType);
	}
}
