/*
 * Loads a table of localised strings from a JSON TextAsset and looks them up by ID in the current
 * language, which is kept in step with PlayerProfile.Language. Awake first picks the language from
 * the profile and then builds stringIDMap from LanguageConfig. Changing the language saves it to
 * the profile and broadcasts OnLanguageChanged through Messenger so listeners can refresh their
 * text.
 */
using UnityEngine;
using System.Collections;

public class Localisation: MonoBehaviour {

	
	/// <summary>
	/// Maps each row ID to its LanguageText; only the first row with a given ID is kept.
	/// </summary>
	protected System.Collections.Hashtable stringIDMap;
	protected ELanguage curLanguage;
	
	public TextAsset LanguageConfig;


	private static Localisation s_Instance = null;
	
	// Here's our access point to this class's instance
	public static Localisation instance {
		get {
			if ( s_Instance == null ) {
				s_Instance = FindObjectOfType( typeof( Localisation ) ) as Localisation;
			}
			
			return s_Instance;
		}
	}

	private void OnApplicationQuit() {
		s_Instance = null;
	}

    /// <summary>
    /// Wrapper for getting/setting the current language.
    /// </summary>
    /// <returns>The language.</returns>
    public ELanguage Language
    {
        get
        {
            return curLanguage;
        }
        set
        {
            curLanguage = value;
        }
    }

	void Awake()
	{
        SetLanguage();
        stringIDMap = new Hashtable();
        SetupLanguages();
	}


    /// <summary>
    /// Sets the language.
    /// </summary>
    public void SetLanguage()
    {
        // An empty stored language selects English and saves it. A name that matches none of the
        // cases below leaves Language unchanged.
        if (PlayerProfile.Language == string.Empty)
        {
            Language = ELanguage.English;
            PlayerProfile.Language = ELanguage.English.ToString();
        }
        else
        {
            switch (PlayerProfile.Language)
            {
                case "English":
                    Language = ELanguage.English;
                    break;
                case "Myanmar":
                    Language = ELanguage.Myanmar;
                    break;
				case "Chinese":
					Language = ELanguage.Chinese;
					break;
				case "Japanese":
					Language = ELanguage.Japanese;
					break;
				case "Korean":
					Language = ELanguage.Korean;
					break;
				case "French":
					Language = ELanguage.French;
					break;
				case "Russian":
					Language = ELanguage.Russian;
					break;
				case "Spanish":
					Language = ELanguage.Spanish;
					break;
            }
        }

        // Invoke runs ChangeLanguageAgain 0.2 seconds later, after Awake has built stringIDMap,
        // and that call broadcasts the chosen language as a change.
        Invoke("ChangeLanguageAgain", 0.2f);
    }

    private void ChangeLanguageAgain()
    {
        ChangeLanguage(Language);
    }

    private void SetLocalLanguage()
    {
        if (AldaRex.PR_Config.instance.bMyanmarMarket)
        {
            Language = ELanguage.Myanmar;
            PlayerProfile.Language = ELanguage.Myanmar.ToString();
        }
        else
        {
            Language = ELanguage.English;
            PlayerProfile.Language = ELanguage.English.ToString();
        }
    }

    public string GetText(string textID)
    {
        return GetLocalisedText(textID.ToString());
    }

	public void ChangeLanguage(ELanguage language)
	{
		Language = language;
		PlayerProfile.Language = language.ToString();

		Messenger<bool>.Invoke("OnLanguageChanged", true);
	}

	public void SetupLanguages ( )
	{
		// Clearing first means this can be called again to reload the table without duplicate
		// warnings.
		stringIDMap.Clear();
		SetupLanguage(LanguageConfig);
	}
	
	//loop through each array in our data and put it all into the hash.
	private void SetupLanguage ( TextAsset languageConfig )
	{
		if(languageConfig == null)
		{
			Debug.LogWarning("TextAsset Doesn't exist");  
			return;          
		}
		
		// The JSON must be an object whose Sheet1Row array holds row objects that each have an ID;
		// other shapes make these casts throw.
		Hashtable languageData = (Hashtable)MiniJSON.jsonDecode(languageConfig.text);
		ArrayList rows = (ArrayList)languageData["Sheet1Row"];
		
		foreach(Hashtable row in rows)
		{
			string ID = row["ID"].ToString();

			LanguageText lt = new LanguageText();
			lt.SetData(row);
			// LanguageText.SetData has already run at this point, but a duplicate entry is dropped
			// and the first one stays.
			if(stringIDMap.Contains(ID))
			{
				Debug.LogWarning(ID + " already in the list");
				continue;
			}
			else
			{
				stringIDMap.Add(ID , lt);
			}
			
		}
	}

	//we need to get the correct string for the currently selected language
	private string GetLocalisedText ( string key )
	{
		LanguageText displayText = null;
		// "Error" is returned when the map is missing, the key is unknown or its entry is null.
		string text = "Error";
		
		if(stringIDMap == null)
		{
			Debug.LogWarning("StringID Map is null");
			return text;
		}
		
		if(stringIDMap.ContainsKey(key))
		{
			displayText = (LanguageText)stringIDMap[key];
		}
		else
		{
			return text;
		}
		
		if(displayText == null)
		{
			return text;
		}
		
		
		// Only English and Myanmar pick a field here; for any other language the result stays
		// "Error".
		switch(Language)
		{
		case ELanguage.English:
			text = displayText.English;
			break;
		case ELanguage.Myanmar:
			text = displayText.Myanmar;
			break;
		}
		
		return text;
		
	}
}
