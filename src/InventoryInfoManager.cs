/*
 * Shows a short info popup at a given anchored position. ShowInfo opens the box, moves it, makes
 * sure the text object is active and stores the text. The text is written into animatedText 0.1
 * seconds later through Invoke. Hide closes the box and clears the showing flag. The instance
 * property finds the manager in the scene on first use and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryInfoManager : HUDBox
{
	public Text animatedText;

    private bool bShowingInfo = false;
    private string strTextToShow = string.Empty;

    private static InventoryInfoManager s_Instance = null;
    public static InventoryInfoManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(InventoryInfoManager)) as InventoryInfoManager;
                if (s_Instance == null)
                    Debug.Log("Could not locate an InventoryInfoManager object. \n You have to have exactly one InventoryInfoManager in the scene.");
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }
	
	public void ShowInfo(Vector2 position, string strTextToShow) {
		Show();
		
		rectTransform.anchoredPosition = position;
		
		if(!animatedText.gameObject.activeSelf) {
			animatedText.gameObject.SetActive(true);
		}

        this.strTextToShow = strTextToShow;
		// SetText reads strTextToShow when it runs, so if ShowInfo is called twice within 0.1
		// seconds, both pending calls write the later string.
		Invoke("SetText", 0.1f);
        bShowingInfo = true;
        Debug.Log("Showing info : " + strTextToShow);
    }

    private void SetText() {
        animatedText.text = strTextToShow;
    }

    public override void Hide() {
        base.Hide();

        bShowingInfo = false;
    }
}
