/*
 * Pooled More-bar entry whose button calls the method named by message on the given listener.
 */
using UnityEngine;


using AldaRex;

public class btnMoreItem : PoolObject
{
    public FontSelector txtTitle;

    public UI_Button btnMore;

    public void Initialise(string icon, string title, string message, GameObject listener)
    {
        txtTitle.SetText(title);

        btnMore.AddEventListener(listener, message, "onSelectionChanged");
    }
}
