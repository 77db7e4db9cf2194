/*
 * Holds one quiz question and five answers, each with an English ("en") and a "my" text, plus an
 * answer index. SetData copies these texts out of a parsed Hashtable into small per-field tables
 * keyed by language code. Each public text property first re-reads the current Localisation
 * language and then looks up its text, so the returned language follows language switches made
 * after construction. A table that was never built, or a missing code, yields an empty string.
 */
using UnityEngine;
using System.Collections;

public class PSC_Question
{
	Hashtable questionData;
	Hashtable answer01Data;
	Hashtable answer02Data;
	Hashtable answer03Data;
	Hashtable answer04Data;
	Hashtable answer05Data;
	/// <summary>
	/// Parsed from the "answer_index" key by SetData; stays 0 if SetData is never called.
	/// </summary>
	public int answer_index;

	public string strLang{get; set;}

	/// <summary>
	/// Sets only the language code; every text table stays null, so each text property returns an
	/// empty string until SetData runs.
	/// </summary>
	public PSC_Question()
	{
		if(Localisation.instance.Language == ELanguage.English)
		{
			strLang = "en";
		}
		else
		{
			strLang = "my";			
		}
	}

	public PSC_Question(Hashtable data)
	{
		if(Localisation.instance.Language == ELanguage.English)
		{
			strLang = "en";
		}
		else
		{
			strLang = "my";			
		}
		SetData (data);
	}

	public string question
	{
		get{ApplyLanguage (); return GetData (questionData, strLang);}
	}

	public string answer01 
	{
		get{ApplyLanguage (); return GetData (answer01Data, strLang);}
	}

	public string answer02 
	{
		get{ApplyLanguage(); return GetData (answer02Data, strLang);}
	}

	public string answer03 
	{
		get{ApplyLanguage(); return GetData (answer03Data, strLang);}
	}

	public string answer04 
	{
		get{ApplyLanguage(); return GetData (answer04Data, strLang);}
	}

	public string answer05 
	{
		get{ApplyLanguage(); return GetData (answer05Data, strLang);}
	}

	/// <summary>
	/// Every language other than English maps to "my", so any further ELanguage value shares the
	/// "my" texts.
	/// </summary>
	void ApplyLanguage()
	{
		if(Localisation.instance.Language == ELanguage.English)
		{
			strLang = "en";
		}
		else
		{
			strLang = "my";			
		}
	}

	/// <summary>
	/// Sets the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void SetData(Hashtable data)
	{
		// Each call builds fresh tables, so a second SetData replaces all texts rather than
		// merging; Add cannot hit a duplicate key because each table starts empty.
		questionData = new Hashtable ();
		questionData.Add ("en", AldaRex.PR_Utility.ParseString (data, "question_en"));
		questionData.Add ("my", AldaRex.PR_Utility.ParseString (data, "question_my"));

		answer01Data = new Hashtable ();
		answer01Data.Add ("en", AldaRex.PR_Utility.ParseString (data, "answer01_en"));
		answer01Data.Add ("my", AldaRex.PR_Utility.ParseString (data, "answer01_my"));
		
		answer02Data = new Hashtable ();
		answer02Data.Add ("en", AldaRex.PR_Utility.ParseString (data, "answer02_en"));
		answer02Data.Add ("my", AldaRex.PR_Utility.ParseString (data, "answer02_my"));
		
		answer03Data = new Hashtable ();
		answer03Data.Add ("en", AldaRex.PR_Utility.ParseString (data, "answer03_en"));
		answer03Data.Add ("my", AldaRex.PR_Utility.ParseString (data, "answer03_my"));
		
		answer04Data = new Hashtable ();
		answer04Data.Add ("en", AldaRex.PR_Utility.ParseString (data, "answer04_en"));
		answer04Data.Add ("my", AldaRex.PR_Utility.ParseString (data, "answer04_my"));
		
		answer05Data = new Hashtable ();
		answer05Data.Add ("en", AldaRex.PR_Utility.ParseString (data, "answer05_en"));
		answer05Data.Add ("my", AldaRex.PR_Utility.ParseString (data, "answer05_my"));

		answer_index = AldaRex.PR_Utility.ParseInt(data, "answer_index");
	}

	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="data">Data.</param>
	/// <param name="lang">Lang.</param>
	string GetData(Hashtable data, string lang)
	{
		// A null table means SetData was never called; both cases return empty rather than null.
		if(data == null || lang == string.Empty)
		{
			return string.Empty;
		}

		if (data.ContainsKey (lang)) 
		{
			return (string)data[lang];			
		} 
		else 
		{
			return string.Empty;
		}
	}

	public void PrintLogs()
	{
		// Logging goes through the text properties, so it prints the texts of whichever language
		// is active at call time.
		if(GlobalVariables.bShowDebug) 
		{
			Debug.Log ("Question : " + question);
			Debug.Log (answer01);
			Debug.Log (answer02);
			Debug.Log (answer03);
			Debug.Log (answer04);
			Debug.Log (answer05);
		}
	}
}
