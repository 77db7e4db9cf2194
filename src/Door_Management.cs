/*
 * A trigger volume that opens every listed door when bOpen is set, or closes them otherwise,
 * whenever any collider enters. It then activates objCollider.
 */
using UnityEngine;

public class Door_Management : MonoBehaviour {

	public Door[] doors;

	public GameObject objCollider;

	public bool bOpen;

	void OnTriggerEnter(Collider collider)
	{
		if (bOpen)
		{
			foreach (Door door in doors)
			{
				door.Open();
			}
		}
		else
		{
			foreach (Door door in doors)
			{
				door.Close();
			}
		}

		if (GlobalVariables.bShowDebug)
			Debug.Log("Enabling the collision for " + objCollider.name);

		objCollider.SetActive(true);
	}
}
