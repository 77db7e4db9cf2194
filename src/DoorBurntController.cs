/*
 * Sets the referenced door's texture to normal or burnt according to the saved SmokeDrillCompleted
 * flag. Start applies the stored state. MakeDoorBurnt sets the flag and shows the burnt texture.
 * RemoveDoorBurnt only restores the normal texture and leaves the flag unchanged, so if the flag
 * is true the next Start shows the door burnt again.
 */
using UnityEngine;

public class DoorBurntController : MonoBehaviour {

	public Texture2D texNormal;
	public Texture2D texBurnt;
	public Door door;

	// Singleton Management
	private static DoorBurntController s_Instance = null;
	public static DoorBurntController instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(DoorBurntController)) as DoorBurntController;
				if (s_Instance == null)
					Debug.Log("Could not locate an DoorBurntController object. \n You have to have exactly one DoorBurntController in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit(){
		s_Instance = null;
	}
	// ================================

	void Start () {
		if (PlayerProfile.SmokeDrillCompleted)
		{
			door.GetComponent<Renderer>().material.mainTexture = texBurnt;
		}
		else
		{
			door.GetComponent<Renderer>().material.mainTexture = texNormal;
		}
	}

	public void MakeDoorBurnt()
	{
		PlayerProfile.SmokeDrillCompleted = true;
		door.GetComponent<Renderer>().material.mainTexture = texBurnt;
	}

	public void RemoveDoorBurnt()
	{
		door.GetComponent<Renderer>().material.mainTexture = texNormal;
	}
}
