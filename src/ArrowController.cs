/*
 * Moves, stretches and fades a single UI arrow image between two points. Show and Hide tween alpha
 * from curAlpha, and onValueUpdate updates curAlpha on every frame, so a fade that interrupts
 * another starts from the alpha on screen. While the component is enabled, a CancelledOnScreen3D
 * message hides the arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowController : MonoBehaviour {
	public Image imgArrow;

	private float curAlpha;

	#region ArrowController (Singleton)

	private static ArrowController s_Instance = null;
	
	// Here's our access point to this class's instance
	public static ArrowController instance {
		get {
			if ( s_Instance == null ) {
				s_Instance = FindObjectOfType( typeof( ArrowController ) ) as ArrowController;
				
				if ( s_Instance == null ) {
					Debug.Log( "Could not locate an ArrowController object. \n You have to have exactly one ArrowController in the scene." );
				}
			}
			
			return s_Instance;
		}
	}

	private void OnApplicationQuit() {
		s_Instance = null;
	}

	#endregion

	void Start()
	{
		curAlpha = 0;
		// curAlpha is 0 here, so this tween runs from 0 to 0 and only sets the image alpha to 0.
		Hide();

	}

	public void Show()
	{
		LeanTween.value(gameObject, curAlpha, 1, 0.2f).setOnUpdate(onValueUpdate);


	}

	public void Hide()
	{
		LeanTween.value(gameObject, curAlpha, 0, 0.2f).setOnUpdate(onValueUpdate);
	}

	public void SetPosition(Vector2 newPos)
	{
		imgArrow.rectTransform.anchoredPosition = newPos;
	}

	public void UpdateArrow(Vector2 startPos, Vector2 endPos)
	{
		// Example: start (0,0) and end (100,100) give a width of about 141.4 and an angle of 45
		// degrees. The 16-unit-tall image is stretched along its local x axis and turned about z
		// so that it joins the two points.
		float dist = Vector2.Distance(startPos, endPos);

		imgArrow.rectTransform.sizeDelta = new Vector2(dist, 16);

		Vector2 delta = endPos - startPos;

		float angle = Mathf.Atan2(delta.y, delta.x) * Mathf.Rad2Deg;

		imgArrow.rectTransform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
	}


	private void onValueUpdate(float val)
	{
	
		
		curAlpha = val;
		
		Color col = imgArrow.color;
		col.a = val;
		imgArrow.color = col;
	}
	
	void OnEnable()
	{
		Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", CancelledOnScreen3D);
	}
	
	void OnDisable()
	{
		Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", CancelledOnScreen3D);
	}
	
	private void CancelledOnScreen3D(TouchInfo3D info)
	{
		Hide ();
	}

}
