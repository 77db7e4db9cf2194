/*
 * A HUD box that only exposes a cached scene instance, found with FindObjectOfType on first access
 * and cleared when the application quits.
 */
using UnityEngine;

public class ItemReceiverBox : HUDBox
{
#region Singleton
	static ItemReceiverBox s_Instance = null;
	public static ItemReceiverBox instance
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(ItemReceiverBox)) as ItemReceiverBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an ItemReceiverBox object. \n You have to have exactly one ItemReceiverBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
#endregion
 }
