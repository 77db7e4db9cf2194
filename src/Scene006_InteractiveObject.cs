/*
 * Scene-six objects either return to the alleyway of the floor the elevator is on or open the
 * elevator control box.
 */
using UnityEngine;

public class Scene006_InteractiveObject : HUDBox {
	public Scene006ObjectType objectType = Scene006ObjectType.ExitToAlleyway;

	protected override void Started()
	{
		base.Started ();
	}
	
	protected override void onEnter()
	{
		base.onEnter();
		
		if (objectType == Scene006ObjectType.ExitToAlleyway) {

			// Only levels 0, 1 and 2 have a return sequence; any other value makes the touch do
			// nothing.
			switch(GlobalVariables.curElevatorLevel)
			{
			case 0:
				SequenceManager.instance.PlaySequence(SequenceScene006Type.GoBackToAlleywayLvl00);
				break;
			case 1:
				SequenceManager.instance.PlaySequence(SequenceScene006Type.GoBackToAlleywayLvl01);
				break;
			case 2:
				SequenceManager.instance.PlaySequence(SequenceScene006Type.GoBackToAlleywayLvl02);
				break;
			}

			
		}
		else if(objectType == Scene006ObjectType.ElevatorPanel){
			
			
			if(GlobalVariables.bShowDebug){				
				Debug.Log ("Trying to show elevator control box");
			}
			

			ElevatorControlBox.instance.Show();
		}
	}
}
