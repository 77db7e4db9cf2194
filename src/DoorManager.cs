using UnityEngine;

/// <summary>
/// Doors opened by the game's actions rather than by walking into them.
/// </summary>
public class DoorManager : MonoBehaviour
{
	public	Door	doorLvl01Cabin;


	#region Singleton
	private static DoorManager s_Instance = null;

	public static DoorManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (DoorManager)) as DoorManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an DoorManager object. \n You have to have exactly one DoorManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion

	/// <summary>
	/// Opens the player's cabin door and plays the walk out of the cabin.
	/// </summary>
	public void OpenLvl01CabinDoor()
	{
		doorLvl01Cabin.Open();
		SequenceManager.instance.PlaySequence(SequenceScene001Type.OpenCabinDoor);
	}
}
