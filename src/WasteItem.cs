/*
 * Records one waste item by inventory type and scene index, plus whether it was thrown. It
 * converts to and from a JSON hashtable with keys InventoryType, SceneIndex and HasThrown, and
 * IsSame matches it against an inventory item.
 */
using UnityEngine;
using System.Collections;

public class WasteItem {
	public InventoryType inventoryType;
	public int sceneIndex;
	public bool hasThrown;

	public WasteItem(){}
	public WasteItem(InventoryType type, int sceneIndex = 0){
		this.inventoryType = type;
		this.sceneIndex = sceneIndex;
	}

	/// <summary>
	/// Used to rebuild an item from the hashtable that GetJSONData produces.
	/// </summary>
	public WasteItem(Hashtable data){
		SetData(data);
	}

	public string GetJSONData(){
		Hashtable data = new Hashtable();
		data.Add("InventoryType", inventoryType.ToString());
		data.Add("SceneIndex", sceneIndex.ToString());
		data.Add("HasThrown", hasThrown.ToString());

		return data.toJson();
	}
	public void SetData(Hashtable data){
		// A missing or empty type maps to None, and so does any name Enum.Parse rejects; parsing
		// ignores case, so "towel" gives Towel.
		if(string.IsNullOrEmpty(AldaRex.PR_Utility.ParseString(data,"InventoryType"))){
			this.inventoryType = InventoryType.None;
		}else{
			try{
				this.inventoryType = (InventoryType)System.Enum.Parse(typeof(InventoryType), AldaRex.PR_Utility.ParseString(data,"InventoryType"), true);
			}catch(System.Exception ex){
				if(GlobalVariables.bShowDebug)	Debug.Log(ex.ToString()+" : "+AldaRex.PR_Utility.ParseString(data,"InventoryType"));
				this.inventoryType = InventoryType.None;
			}
		}
		this.sceneIndex = AldaRex.PR_Utility.ParseInt(data, "SceneIndex");

		this.hasThrown = AldaRex.PR_Utility.ParseBool(data, "HasThrown");
	}

	/// <summary>
	/// Compares type and scene index only; hasThrown plays no part.
	/// </summary>
	public bool IsSame(InventoryItem item){
		if(this.inventoryType == item.inventoryType && this.sceneIndex == item.sceneIndex){
			return true;
		}
		return false;
	}
}
