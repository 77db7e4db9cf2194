using UnityEngine;

/// <summary>
/// Fades a full-screen black panel: FadeOut darkens the screen and FadeIn clears it, each over
/// fadeTime, so callers wait about half a second before loading or moving things.
/// </summary>
public class FadeManager : MonoBehaviour
{
	public	CanvasGroup		canvasGroup;
	public	float			fadeTime = 0.5f;


	#region Singleton
	private static FadeManager s_Instance = null;

	public static FadeManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (FadeManager)) as FadeManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an FadeManager object. \n You have to have exactly one FadeManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	public void FadeOut()
	{
		FadeTo(1f);
	}

	public void FadeIn()
	{
		FadeTo(0f);
	}

	/// <summary>
	/// Starts from the current alpha, so a fade started during another one does not jump; the dark
	/// panel takes the touches while it is up.
	/// </summary>
	void FadeTo(float alpha)
	{
		LeanTween.cancel(gameObject);

		canvasGroup.blocksRaycasts = alpha > 0f;
		LeanTween.value(gameObject, canvasGroup.alpha, alpha, fadeTime).setOnUpdate(onAlphaUpdate);
	}

	void onAlphaUpdate(float val)
	{
		canvasGroup.alpha = val;
	}
}
