using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class ToastBox : HUDBox 
{
    public FontSelector txtToast;

	private static ToastBox s_Instance = null;
	/// <summary>
	/// Looked up once and cached; returns null if the scene has no ToastBox.
	/// </summary>
	public static ToastBox instance {
		get {
            if (s_Instance == null) 
			{
                s_Instance = FindObjectOfType(typeof(ToastBox)) as ToastBox;
                if (s_Instance == null) 
				{
					Debug.Log ("Could not locate an ToastBox object. \n You have to have exactly one ToastBox in the scene.");
                }
            }
			return s_Instance;
		}
	}
	
	//Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}

	public void Show(string strText, bool bLocalise = false)
	{
        txtToast.SetText(strText, bLocalise, ELanguage.None);
		Show ();

        // Hide runs by name after 2 s; a second toast shown soon after gets its own 2 s.
        CancelInvoke("Hide");
        Invoke("Hide", 2f);
	}	
}
