/*
 * Box that lists search results. Show rebuilds the rows from a list of Hashtables, then shows the
 * box through HUDBox. SetupList despawns the rows from the previous call, then wraps each
 * Hashtable in a PR_ESport and spawns a btnSessionResult row for it, numbering rows from 0 in list
 * order.
 */
using UnityEngine;
using System.Collections;
using AldaRex;
using UnityEngine.UI;

public class PR_SearchResultBox : HUDBox
{
    static PR_SearchResultBox s_Instance = null;
    public static PR_SearchResultBox instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(PR_SearchResultBox)) as PR_SearchResultBox;
                if (s_Instance == null)
                    Debug.Log("Could not locate an PR_SearchResultBox object. \n You have to have exactly one PR_SearchResultBox in the scene.");
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    //========================================================================================

    public void Show(ArrayList dataList)
    {
        SetupList(dataList);
        base.Show();
    }

    protected override void Started()
    {
        base.Started();

        // Detaching from its parent moves the box to the root of the scene.
        transform.SetParent(null);
    }

    private ArrayList itemList;
    void SetupList(ArrayList dataList)
    {
        if (itemList == null)
        {
            itemList = new ArrayList();
        }
        else
        {
            foreach (btnSessionResult item in itemList)
            {
                item.DeSpawn();
            }
            itemList.Clear();
        }

        int index = 0;
        // foreach casts each element to Hashtable, so any other type throws; an empty list leaves
        // the box with no rows.
        foreach (Hashtable item in dataList)
        {
            PR_ESport esport = new PR_ESport(item);
            btnSessionResult row = PR_SpawnManager.instance.SpawnbtnSessionResult(Vector3.zero);
            row.Initialise(index, esport);
            itemList.Add(row);
            index++;
        }
    }
}
