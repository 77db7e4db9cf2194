using UnityEngine;

/// <summary>
/// Animator parameter and state hashes, on the object tagged "GameController".
/// </summary>
public class DoneHashIDs : MonoBehaviour
{
	public int speedFloat;
	public int angryLevelFloat;
	public int locomotionState;

	void Awake()
	{
		speedFloat = Animator.StringToHash("Speed");
		angryLevelFloat = Animator.StringToHash("AngryLevel");
		locomotionState = Animator.StringToHash("Base Layer.Locomotion");
	}
}
