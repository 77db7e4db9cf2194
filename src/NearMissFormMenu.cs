/*
 * Near-miss report form: Submit reads the names of the active toggles in the "what" and "where"
 * groups and accepts only one combination. A correct report shows a happy dialog, saves the form
 * as filled and scores it; the dialog's callback returns to the book details menu. Any other
 * choice shows a sad dialog that closes with no action and deducts 100 points.
 */
using UnityEngine;
using UnityEngine.UI;

public class NearMissFormMenu : Menu 
{
	public UI_Button btnSubmit;

	public ToggleGroup groupWhat;
	public ToggleGroup groupWhere;

	protected override void Started()
	{
		base.Started();

		btnSubmit.AddEventListener(gameObject, "onSubmit", "onSelectionChanged");
	}

	protected override void onBack()
	{
		CreatePreviousMenu(IngameMenuType.BookDetailsMenu);
	}

	void onSubmit()
	{
		//string parse based on what chosen
		string choosenWhat = ToggleGroupExtension.GetActive(groupWhat).name;
		string choosenWhere = ToggleGroupExtension.GetActive(groupWhere).name;
		if(GlobalVariables.bShowDebug) Debug.Log(choosenWhat+" : "+choosenWhere);
		// The check compares GameObject names, so renaming either toggle in the scene changes
		// which answer is accepted.
		if(choosenWhat=="ToggleSpill" && choosenWhere=="ToggleAftDeck")
		{
			string reportFilled = Localisation.instance.GetText("ID_NearMissReport_Filled");
			string[] content = {reportFilled};
			DialogBox_Cabin.instance.ShowWithTexts(content, 0f, ExpressionType.Captain_Happy, true, callbackReportFilled, true);
			PlayerProfile.NearMissReportFormFilled 	= true;
			ScoresManager.instance.ScoreNearMissFormSubmitted();
		}
		else
		{
			string reportWrong = Localisation.instance.GetText("ID_NearMissReport_Wrong");
			string[] content = {reportWrong};
			DialogBox_Cabin.instance.ShowWithTexts(content, 0f, ExpressionType.Captain_Depress, true, callbackReportWrong, true);

			ScoresManager.instance.UpdateScore(-100, "ID_DA_Wrong_NearMissForm", "ID_DA_Wrong_NearMissForm_Suggestion", string.Empty, false);
		}

	}

	int callbackReportWrong(bool val)
	{
		//do nothing
		return 0;
	}

	int callbackReportFilled(bool val)
	{
		onBack();
		return 0;
	}
}
