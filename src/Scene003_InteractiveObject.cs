/*
 * Sends the player from scene three back to the alleyway when an ExitToAlleyway object is touched,
 * setting SceneIndex to 1 and returning character control three seconds later through Invoke.
 */
using UnityEngine;

public class Scene003_InteractiveObject : HUDBox {

	public Scene003ObjectType objectType;

	protected override void Started()
	{
		base.Started ();
	}
	
	protected override void onEnter()
	{
		base.onEnter();
		
		SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero);
		
		if (objectType == Scene003ObjectType.ExitToAlleyway) {
			
			SequenceManager.instance.PlaySequence(SequenceScene003Type.GoBackToAlleyway);
			PlayerProfile.SceneIndex = 1;
			Invoke("EnablePlayerControl", 3f);
			
			// A player who used the ladder is taken off it as the sequence starts.
			if(PlayerProfile.LadderUsed){
				StartCoroutine(PlayerController.instance.RemoveFromLadder(0.6f));
			}
		}
	}
	
	void EnablePlayerControl()
	{
		PlayerController.instance.SetCharacterControllable (true);
	}

}
