/*
 * Holds one text in several languages, but SetData fills only English and Myanmar, from the EN and
 * MY entries.
 */
using UnityEngine;
using System.Collections;

public class LanguageText {
	public string English;
	public string Myanmar;
	public string Chinese;
	public string Japan;
	public string Korea;
	public string French;
	public string Russian;
	public string Spanish; 

	public void SetData(Hashtable data){
		English = AldaRex.PR_Utility.ParseString(data, "EN");
		Myanmar = AldaRex.PR_Utility.ParseString(data, "MY");
	}
}
