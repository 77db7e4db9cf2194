/*
 * Base component for scene objects that stand for an inventory item. Type, scene index and count
 * can be set in the inspector or from a Hashtable through SetData. GetJSONData writes the same
 * three keys. ToInventoryItem copies only type and scene index, so count is dropped and the flags
 * of the new item stay false.
 */
using UnityEngine;
using System.Collections;
using System;
using AldaRex;

public class InventoryItemObject : MonoBehaviour 
{
	public InventoryType inventoryType;
	public int sceneIndex = 0;
	public int count = 0;

	#region Json Data
	public string GetJSONData()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("InventoryType", inventoryType.ToString());
        hashtable.Add("SceneIndex", sceneIndex.ToString());
        hashtable.Add("Count", count.ToString());
        return hashtable.toJson();
	}

	public void SetData(Hashtable data)
	{
        // As in InventoryItem, a missing, empty or unparsable type ends up as InventoryType.None.
        if (string.IsNullOrEmpty(data.ParseString("InventoryType")))
        {
           inventoryType =InventoryType.None;
        }
        else
        {
            try
            {
                inventoryType = (InventoryType)System.Enum.Parse(typeof(InventoryType), data.ParseString("InventoryType"), true);

            }
            catch (Exception ex)
            {
                if (GlobalVariables.bShowDebug)
                    Debug.Log(ex.ToString() + " : " + data.ParseString("InventoryType"));
                inventoryType = InventoryType.None;
            }
        }


		sceneIndex = data.ParseInt("SceneIndex");
		count = data.ParseInt("Count");
	}
	#endregion


	public InventoryItem ToInventoryItem()
	{
		InventoryItem invItem = new InventoryItem()
		{
			inventoryType = this.inventoryType,
			sceneIndex = this.sceneIndex
		};

		return invItem;
	}
}
