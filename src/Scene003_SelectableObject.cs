/*
 * Skips the base setup, so it never looks up its components or runs CheckItem, and on release it
 * only scales back and logs.
 */
using UnityEngine;

public class Scene003_SelectableObject : SelectableObject
{
    public Scene003ObjectType objectType;

    protected override void Started ()
    {
    }


    protected override void ExitOnObject3D()
    {
        LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.5f);

        if (GlobalVariables.bShowDebug)
            Debug.Log("Selected : " + objectType.ToString());
    }
}
