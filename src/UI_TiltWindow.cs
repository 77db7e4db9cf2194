using UnityEngine;
/// <summary>
/// Simple Tilt Window utility.
/// Tilts the menu to left and right
/// depending on the position of the mouse.
///</summary>
public class UI_TiltWindow : MonoBehaviour
{
	public Vector2 range = new Vector2(5f,3f);
	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void	Start(){
		mTrans	= transform;
		mStart	= mTrans.localRotation;
	}

	void	Update () {
		Vector3 mPos = Input.mousePosition;
		
		var halfW = Screen.width*0.5f;
		var halfH = Screen.height*0.5f;

		// Mouse offset from screen centre, clamped to -1..1. A pointer at three quarters of the
		// width gives x = 0.5.
		float x = Mathf.Clamp( (mPos.x - halfW) / halfW, -1.0f, 1.0f );
		float y = Mathf.Clamp( (mPos.y - halfH) / halfH, -1.0f, 1.0f );
		// Eases toward the target at rate 5 per second instead of snapping.
		mRot	= Vector2.Lerp( mRot, new Vector2(x,y), Time.deltaTime * 5f );
		// Applied on top of the starting rotation, at most range degrees each way.
		mTrans.localRotation	= mStart * Quaternion.Euler( -mRot.y * range.y, mRot.x * range.x, 0f );
	}
}
