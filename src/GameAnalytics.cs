using System.Collections;
using AldaRex;

/// <summary>
/// One entry of PlayerProfile.DetailedAnalytics, read from a table with keys named as the fields.
/// </summary>
public class GameAnalytics
{
	public bool correct;
	public int point;
	public string id_reason;
	public string id_explanation;
	public string item_type;

	public GameAnalytics(Hashtable data)
	{
		correct = PR_Utility.ParseBool(data, "correct");
		point = PR_Utility.ParseInt(data, "point");
		id_reason = PR_Utility.ParseString(data, "id_reason");
		id_explanation = PR_Utility.ParseString(data, "id_explanation");
		item_type = PR_Utility.ParseString(data, "item_type");
	}
}
