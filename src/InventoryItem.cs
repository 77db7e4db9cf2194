/*
 * Holds one inventory entry as a plain object: its type, scene index and used, equipped and
 * chemical flags. GetJSONData writes type, scene index, used and equipped to a JSON string through
 * a Hashtable. SetData reads these keys back and also reads IsChemical. Two entries count as the
 * same item in IsSame when type and scene index match; the flags do not take part.
 */
using UnityEngine;
using System.Collections;
using System;
using AldaRex;

public class InventoryItem 
{
	public InventoryType inventoryType;
	public int sceneIndex = 0;
    public bool hasUsed = false;
    public bool hasEquipped = false;
    public bool isChemical = false;

    public InventoryItem(){}
	public InventoryItem (InventoryType type, int sceneIndex = 0)
	{
		inventoryType = type;
		this.sceneIndex = sceneIndex;
	}	


    public InventoryItem(Hashtable data)
    {
        SetData(data);
    }


	public string GetJSONData()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("InventoryType", inventoryType.ToString());
		hashtable.Add("SceneIndex", sceneIndex.ToString());
        hashtable.Add("HasUsed", hasUsed.ToString());
        hashtable.Add("HasEquipped", hasEquipped.ToString());
		return hashtable.toJson();
	}


    public void SetData(Hashtable data)
    {
        // A missing or empty type string becomes InventoryType.None. Parsing ignores case, so
        // "helmet" yields Helmet, and a name that fails to parse also becomes None after an
        // optional debug log.
        if (string.IsNullOrEmpty(data.ParseString("InventoryType")))
        {
            this.inventoryType = InventoryType.None;
        }
        else
        {
            try
            {
                this.inventoryType = (InventoryType) System.Enum.Parse(typeof(InventoryType), data.ParseString("InventoryType"), true);
               
            }
            catch (Exception ex)
            {
                if (GlobalVariables.bShowDebug)
                    Debug.Log(ex.ToString() + " : " + data.ParseString("InventoryType"));
                this.inventoryType = InventoryType.None;
            }
        }
        this.sceneIndex = data.ParseInt("SceneIndex");
        this.hasUsed = data.ParseBool("HasUsed");
        this.hasEquipped = data.ParseBool("HasEquipped");
        this.isChemical = data.ParseBool("IsChemical");
    }

	/// <summary>
	/// Only type and scene index are compared, so a used and an unused copy of the same pickup
	/// match; item must not be null.
	/// </summary>
	public bool IsSame(InventoryItem item)
	{
		return (inventoryType == item.inventoryType && sceneIndex == item.sceneIndex);
	}
}
