/*
 * Scene-eight objects lead back down the stair, into the master cabin, or start a once-per-profile
 * conversation with the inspector that ends in a question box.
 */
using UnityEngine;

public class Scene008_InteractiveObject : HUDBox {
	public Scene008ObjectType objectType;
	
	protected override void Started()
	{
		base.Started ();

		// An inspector already talked to is hidden as soon as the scene starts.
		if(objectType == Scene008ObjectType.Inspector && PlayerProfile.TalkedToInspector){
			Hide();
		}
	}
	
	protected override void onEnter()
	{
		base.onEnter();
			
		switch (objectType) {
		case Scene008ObjectType.Stair:
			SequenceManager.instance.PlaySequence(SequenceScene008Type.GoBacktoLvl02);
			break;
		case Scene008ObjectType.Inspector:

			if(!PlayerProfile.TalkedToInspector){
				PlayerController.instance.SetCharacterControllable(false);

				string text01 =  Localisation.instance.GetText ("ID_PSCDialog_01" );
				string text02 =  Localisation.instance.GetText ("ID_PSCDialog_02" );
				string text03 =  Localisation.instance.GetText ("ID_PSCDialog_03" );
				string text04 =  Localisation.instance.GetText ("ID_PSCDialog_04" );
				string text05 =  Localisation.instance.GetText ("ID_PSCDialog_05" );

				// Five lines alternate between the two speakers; the expression, talker and text
				// arrays must keep the same length and order.
				ExpressionType[] expressionTypes = {ExpressionType.PSC_Happy, ExpressionType.Ricky_Happy, ExpressionType.PSC_Depress, ExpressionType.Ricky_Happy, ExpressionType.PSC_Happy};
				bool[] talkers = {false, true, false, true, false};

				string[] talkTexts = {text01, text02, text03, text04, text05};
				// Hide runs right after the dialog opens, so the inspector cannot be touched again
				// while it plays.
				DialogBox_Cabin.instance.ShowWithTexts(talkTexts, 0, expressionTypes, talkers, callbackDialogDone);

				Hide();
			}
			else{
				Hide();
			}

			break;
		case Scene008ObjectType.MasterDoor:
			SequenceManager.instance.PlaySequence(SequenceScene008Type.GoToMasterCabin);
			break;
		}
	}

	/// <summary>
	/// When the dialog closes, the HUD is hidden, the question box opens, and character control is
	/// kept off.
	/// </summary>
	int callbackDialogDone(bool val)
	{

		IngameHUDMenu.instance.Hide ();

		UI_PSC_QuestionBox.instance.Show ();

		Hide ();

		PlayerController.instance.SetCharacterControllable (false);

		return 0;
	}


}
