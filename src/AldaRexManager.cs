using UnityEngine;
using AldaRex;

public class AldaRexManager : MonoBehaviour
{

	/// <summary>
	/// Cached scene instance, found lazily on first access. If no AldaRexManager is found, this
	/// only logs, and callers get null.
	/// </summary>
	static AldaRexManager s_Instance = null;
	public static AldaRexManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AldaRexManager)) as AldaRexManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an AldaRexManager object. \n You have to have exactly one AldaRexManager in the scene.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	//==============================
	
	void Start ()
	{
		if (PR_StaticVariables.curESport != null)
		{
		}
	}
}
