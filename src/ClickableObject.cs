/*
 * Describes a clickable object by scene, object type and index. ClickableObjectProperties carries
 * these as plain data, and the ClickableObject component exposes the same three values in the
 * inspector with an empty click handler.
 */
using UnityEngine;

public class ClickableObjectProperties
{
	public SceneType sceneType;
	public ClickableObjectType clickableObjectType;
	public int objectIndex;

	public ClickableObjectProperties()
	{
	}

	public ClickableObjectProperties(SceneType sceneType, ClickableObjectType clickableObjectType, int objectIndex)
	{
		this.sceneType = sceneType;
		this.clickableObjectType = clickableObjectType;
		this.objectIndex = objectIndex;
	}
}

public class ClickableObject : MonoBehaviour {

	public SceneType sceneType;
	public ClickableObjectType objectType;
	public int index;
	
	// Use this for initialization
	void Start () {
	}

	private void ClickedOnObject3D(TouchInfo3D touchInfo)
	{
	}
}
