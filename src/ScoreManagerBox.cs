/*
 * Shows a floating score change. IncreaseScore and DecreaseScore tint the FontSelector green or
 * red, set its text, then run a coroutine that scales it in over 0.25 s, holds it, and fades and
 * shrinks it out. origCol keeps the chosen tint so onColorUpdate changes only its alpha.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreManagerBox : MonoBehaviour 
{
	static ScoreManagerBox s_Instance = null;

	public static ScoreManagerBox instance
	{ 
		get
		{ 
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ScoreManagerBox)) as ScoreManagerBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an ScoreManagerBox object. \n You have to have exactly one ScoreManagerBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{ 
		s_Instance = null;
	}

	public FontSelector txtScore;

	private Color origCol;

	public void IncreaseScore(int points)
	{
		txtScore.SetColor(Color.green);
		// The fade-out rebuilds the color from origCol on every update, so a later call made
		// before the fade ends changes the tint partway through.
		origCol = Color.green;

		// A plus sign is prefixed, so 10 shows "+10". DecreaseScore prints points as given, so an
		// argument of -5 shows "-5" and 5 shows "5".
		txtScore.SetText("+" + points, false, ELanguage.None);
		StartCoroutine(IncreaseAnimation());
	}

	public void DecreaseScore(int points)
	{
		txtScore.SetColor(Color.red);
		origCol = Color.red;

		txtScore.SetText(points.ToString(), false, ELanguage.None);
		StartCoroutine(DecreaseAnimation());
	}

	private IEnumerator IncreaseAnimation()
	{
		txtScore.transform.localScale = Vector3.zero;
		LeanTween.scale(txtScore.gameObject, new Vector3(1,1,1), 0.25f);
		LeanTween.value(txtScore.gameObject, 0, 1, 0.25f);

		// Timed from the start of the scale-in, so after its 0.25 s the text stays at full size
		// for about 0.25 s.
		yield return new WaitForSeconds(0.5f);

		LeanTween.value(txtScore.gameObject, 1, 0, 0.25f).setOnUpdate(onColorUpdate);
		LeanTween.scale(txtScore.gameObject, new Vector3(0, 0, 0), 0.25f);
	}

	private IEnumerator DecreaseAnimation()
	{
		txtScore.transform.localScale = Vector3.zero;
		LeanTween.scale(txtScore.gameObject, new Vector3(1,1,1), 0.25f);
		LeanTween.value(txtScore.gameObject, 0, 1, 0.25f);
		
		yield return new WaitForSeconds(0.5f);

		LeanTween.value(txtScore.gameObject, 1, 0, 0.25f).setOnUpdate(onColorUpdate);
		LeanTween.scale(txtScore.gameObject, new Vector3(0, 0, 0), 0.25f);
	}

	/// <summary>
	/// Driven by the 1-to-0 tween; val 0.5 gives the tint at half opacity.
	/// </summary>
	void onColorUpdate(float val)
	{
		origCol.a = val;
		txtScore.SetColor(origCol);
	}
}
