/*
 * Singleton popup that flashes a correct or wrong icon. Show picks the sprite, then a coroutine
 * pops the icon up to full size with an elastic ease, holds it and shrinks it back to zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RightWrongBox : HUDBox 
{
	static RightWrongBox s_Instance = null;
	
	public static RightWrongBox instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(RightWrongBox)) as RightWrongBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an RightWrongBox object. \n You have to have exactly one RightWrongBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public Image imgIcon;
	public Sprite imgCorrect;
	public Sprite imgWrong;

	/// <summary>
	/// bWrong defaults to false, so a bare Show() displays the correct sprite.
	/// </summary>
	public void Show(bool bWrong = false)
	{
		base.Show ();

		if(bWrong)
			imgIcon.sprite = imgWrong;
		else
			imgIcon.sprite = imgCorrect;
		StartCoroutine(StartAnimation());
	}

	/// <summary>
	/// The shrink starts 1 s after the 0.5 s grow, so the icon stays at full size for about half a
	/// second.
	/// </summary>
	IEnumerator StartAnimation()
	{
		LeanTween.scale(imgIcon.gameObject, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeOutElastic);
		yield return new WaitForSeconds(1.0f);
		LeanTween.scale(imgIcon.gameObject, new Vector3(0, 0, 0), 0.5f).setEase(LeanTweenType.easeInQuart);
	}
}
