/*
 * Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class ObjectSequencer : MonoBehaviour 
{
	void Start () 
	{
	}

	void Update () 
	{
	
	}
}
