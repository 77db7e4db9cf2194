using UnityEngine;

/// <summary>
/// The fonts FontSelector switches between: one for Myanmar text, one for all other languages.
/// </summary>
public class UI_FontManager : MonoBehaviour
{
	public	Font	unityFontMyanmar;
	public	Font	unityFontUnicode;


	#region Singleton
	private static UI_FontManager s_Instance = null;

	public static UI_FontManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (UI_FontManager)) as UI_FontManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an UI_FontManager object. \n You have to have exactly one UI_FontManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
}
