using UnityEngine;

/// <summary>
/// Background object for the drawer.
/// </summary>
public class NavigationDrawerBackground : MonoBehaviour 
{
    // Use this for initialization
	void Start () 
    {
        
	}

    void onClickedNGUI(GameObject obj)
    {
    }
}
