using UnityEngine;

/// <summary>
/// Payload of the 3D touch messages: the point touched.
/// </summary>
public class TouchInfo3D
{
	public Vector3 touchPos;
}
