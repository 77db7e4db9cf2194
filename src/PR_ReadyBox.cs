/*
 * Countdown box that, once shown, counts down three seconds in Update and writes the remaining
 * whole seconds to txtCountdown. It then hides itself and starts the game through GameTapTap.
 */
using UnityEngine;
using UnityEngine.UI;


public class PR_ReadyBox : HUDBox {

	static PR_ReadyBox s_Instance = null;
	
	public static PR_ReadyBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof (PR_ReadyBox)) as PR_ReadyBox;
				if (s_Instance == null)
					Debug.Log ("Could not locate an PR_ReadyBox object. \n You have to have exactly one PR_ReadyBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// release reference on exit
		s_Instance = null;
	}

	public Text txtCountdown;

	bool bStartCount = false;

	/// <summary>
	/// Seconds left. It is reset to 3 when the count ends, so the next Show starts a full
	/// countdown.
	/// </summary>
	float elapsedTime = 3;
	
	protected override void Started ()
	{
		base.Started ();
	
	}

	public override void Show ()
	{	
		base.Show ();

		bStartCount = true;
	
	}

	void Update()
	{
		if (bStartCount == false)
			return;

		elapsedTime -= Time.deltaTime;

		if (elapsedTime <= 0) {
			elapsedTime = 3; 
			bStartCount = false;

			Hide ();
			GameTapTap.instance.StartGame ();
		}

		// Rounded up, so 2.4 seconds shows 3 and the label reads 3, 2, 1.
		txtCountdown.text = Mathf.CeilToInt (elapsedTime).ToString ();
	}
}
