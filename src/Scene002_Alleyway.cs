/*
 * Alleyway scene component whose click handler and lifecycle callbacks have empty bodies;
 * MakeClickable only resets bClickable.
 */
using UnityEngine;

public class Scene002_Alleyway : MonoBehaviour 
{
	private bool bClickable = true;

	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable() 
	{ 
	} 
	
	void OnDisable() 
	{ 
	}
	
	void OnSceneObjectClicked(ClickableObjectType val)
	{
	}

	void MakeClickable()
	{
		bClickable = true;
	}
}
