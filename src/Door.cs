/*
 * Animates a door open or closed with LeanTween and plays a sound chosen by its door type. A door
 * rotates when OpeningRotation is non-zero and otherwise slides between positions, both with a
 * linear tween. Elevator doors also open themselves on the ElevatorReached message when its index
 * matches ElevatorIndex. bOpening makes Close ignore a door whose Open has not been called since
 * the last close.
 */
using UnityEngine;

public class Door : MonoBehaviour {

	private Animator animator;

	public DoorType doorType;

	public int ElevatorIndex;

	/// <summary>
	/// Open sets this and Close clears it. A door that starts closed, or is already closed, returns
	/// from Close at once with no tween and no sound.
	/// </summary>
	private bool bOpening;

	public float openingTime = 0.5f;
	public float closingTime = 0.5f;
	public Vector3 OpeningPosition = Vector3.zero;
	public Vector3 ClosingPosition = Vector3.zero;

	public Vector3 OpeningRotation = Vector3.zero;
	public Vector3 ClosingRotation = Vector3.zero;

	public bool bPlayOpeningSound = true;
	public bool bPlayClosingSound = true;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}

	public void Open()
	{
		bOpening = true;

		// A zero OpeningRotation marks a sliding door. For example, with OpeningRotation (0,90,0)
		// the door turns to 90 degrees about Y over openingTime seconds and OpeningPosition is
		// ignored.
		if (OpeningRotation != Vector3.zero)
		{
			LeanTween.rotateLocal(gameObject, OpeningRotation, openingTime).setEase(LeanTweenType.linear);
		}
		else
		{
			LeanTween.moveLocal(gameObject, OpeningPosition, openingTime).setEase(LeanTweenType.linear);
		}

		// Any door type not listed in the switch keeps this accommodation sound.
		SFXType sfxType = SFXType.SFX_DoorOpen_Accomadation;
		switch(doorType)
		{
		case DoorType.AccomadationDoor:
			sfxType = SFXType.SFX_DoorOpen_Accomadation;
			break;
		case DoorType.ElevatorDoor:
			sfxType = SFXType.SFX_Elevator_Open;
			break;
		case DoorType.FireDoor:
			sfxType = SFXType.SFX_DoorOpen_FireExit;
			break;
		case DoorType.StorageDoor:
			sfxType = SFXType.SFX_DoorOpen_StorageRoom;
			break;
		case DoorType.WaterTightDoor:
			sfxType = SFXType.SFX_DoorOpen_WaterTight;
			break;
		case DoorType.FreezerDoor:
			sfxType = SFXType.SFX_DoorOpen_Freezer;
			break;
		}
		if (bPlayOpeningSound)
		{
			SoundManager.instance.PlaySFX(sfxType, Vector3.zero);
		}
	}

	/// <summary>
	/// The door subscribes only while enabled, so a disabled door misses arrivals.
	/// </summary>
	void OnEnable() {
        Messenger<int>.AddListener("ElevatorReached", onElevatorReached);
    }

    void OnDisable() {
        Messenger<int>.RemoveListener("ElevatorReached", onElevatorReached);
    }

    /// <summary>
    /// Only the elevator door of the level the car reached opens.
    /// </summary>
    private void onElevatorReached(int index)
    {
    	if (doorType == DoorType.ElevatorDoor && index == ElevatorIndex)
    	{
    		Open();
    	}
    }

	public void Close()
	{
		if (!bOpening)
			return;

		bOpening = false;

		// The same test as Open, so a door closes the way it opened.
		if (OpeningRotation != Vector3.zero)
		{
			LeanTween.rotateLocal(gameObject, ClosingRotation, closingTime).setEase(LeanTweenType.linear);
		}
		else
		{
			LeanTween.moveLocal(gameObject, ClosingPosition, closingTime).setEase(LeanTweenType.linear);
		}

		SFXType sfxType = SFXType.SFX_DoorClose_Accomadation;
		
		switch(doorType)
		{
		case DoorType.AccomadationDoor:
			sfxType = SFXType.SFX_DoorClose_Accomadation;
			break;
		case DoorType.ElevatorDoor:
			sfxType = SFXType.SFX_Elevator_Close02;
			break;
		case DoorType.FireDoor:
			sfxType = SFXType.SFX_DoorClose_FireExit;
			break;
		case DoorType.StorageDoor:
			sfxType = SFXType.SFX_DoorClose_StorageRoom;
			break;
		case DoorType.WaterTightDoor:
			sfxType = SFXType.SFX_DoorClose_WaterTight;
			break;
		case DoorType.FreezerDoor:
			sfxType = SFXType.SFX_DoorClose_Freezer;
			break;
		}

		if (bPlayClosingSound)
		{
			SoundManager.instance.PlaySFX(sfxType, Vector3.zero);
		}
	}
}
