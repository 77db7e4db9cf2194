using UnityEngine;

public static class MathUtility
{
	/// <summary>
	/// 0 when pos lies to the left of the character, 1 otherwise. Walking left moves toward +X
	/// (PlayerController negates the horizontal axis).
	/// </summary>
	public static int CheckLeftOrRight(Transform transform, Vector3 pos)
	{
		if (pos.x > transform.position.x)
		{
			return 0;
		}
		return 1;
	}
}
