/*
 * Pop-up bar that lists menu items read from JSON text assets, reached through a lazily found
 * scene singleton. Initialise despawns the previous buttons, chooses the asset for the given
 * MoreItemType, and spawns one btnMoreItem per array entry. Each button is wired to call its
 * message on the listener. A background click relayed from MoreBarBackground hides the bar.
 */
using UnityEngine;
using System.Collections;
using AldaRex;

public class MoreItemBar : HUDBox 
{
    public TextAsset txtGeneral;
    public TextAsset txtLogin;
    public TextAsset txtRankings;
    public TextAsset txtGifts;
    public TextAsset txtProfile;
    public TextAsset txtAbout;

    ArrayList itemList;

    /// <summary>
    /// Cached on first access through instance and cleared on quit; with no MoreItemBar in the
    /// scene, instance logs and returns null.
    /// </summary>
    private static MoreItemBar s_Instance = null;
	public static MoreItemBar instance {
		get {
            if (s_Instance == null) 
			{
                s_Instance = FindObjectOfType(typeof(MoreItemBar)) as MoreItemBar;
                if (s_Instance == null) 
				{
					Debug.Log ("Could not locate an MoreItemBar object. \n You have to have exactly one MoreItemBar in the scene.");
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

	public override void Show ()
	{
		base.Show ();
        Debug.Log("Showing more item bar");
	}

    public void Initialise(MoreItemType type, GameObject listener)
    {
        // The list is built once and reused; later calls return the old buttons to the pool first,
        // so entries from the previous type do not pile up.
        if (itemList == null)
        {
            itemList = new ArrayList();
        }
        else
        {
            // Only used when we need to update list data
            foreach (btnMoreItem item in itemList)
            {
                item.DeSpawn();
            }

            itemList.Clear();
        }

        // Sample json data --
        // [{icon: 'profile.png' title: 'Settings', message: 'onSettings'}, {...}, {...}]
        string jsonData = string.Empty;
        switch (type)
        {
            case MoreItemType.General: 
                jsonData = txtGeneral.text;
                break;
            case MoreItemType.Login:
                jsonData = txtLogin.text;
                break;
            case MoreItemType.Rankings:
                jsonData = txtRankings.text;
                break;
            case MoreItemType.Gifts:
                jsonData = txtGifts.text;
                break;
            case MoreItemType.Profile:
                jsonData = txtProfile.text;
                break;
            case MoreItemType.About:
                jsonData = txtAbout.text;
                break;
        }

        // Each entry is a JSON object whose icon, title and message strings become one button;
        // message names the method run on listener when that button is pressed.
        ArrayList jsonArray = (ArrayList)MiniJSON.jsonDecode(jsonData);        
        foreach (Hashtable hashData in jsonArray)
        {
            
            string icon = PR_Utility.ParseString(hashData, "icon");
            string title = PR_Utility.ParseString(hashData, "title");
            string message = PR_Utility.ParseString(hashData, "message");

            btnMoreItem btnItem = PR_SpawnManager.instance.SpawnbtnMoreItem(Vector3.zero);
            btnItem.Initialise(icon, title, message, listener);
            btnItem.transform.localScale = new Vector3(1f, 1f, 1f);
  
            itemList.Add(btnItem);
        }  
    }

    void OnMorebarBackgroundClicked()
    {
        Hide();
    }
}
