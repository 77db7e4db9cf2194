/*
 * Relays a click on the background to OnMorebarBackgroundClicked on this object and its parents,
 * where MoreItemBar hides itself.
 */
using UnityEngine;

public class MoreBarBackground : MonoBehaviour 
{
    // Use this for initialization
	void Start () 
    {
        
	}

    void onClickedNGUI(GameObject obj)
    {
        SendMessageUpwards("OnMorebarBackgroundClicked");
    }
}
