/*
 * Fills several FontSelector components from a parallel array of IDs, once in Awake and again on
 * every "OnLanguageChanged" message while enabled. Each pass sets every selector's font to the
 * current language, then resolves each ID through Localisation when bLocalise is true, converts it
 * to Zawgyi for Myanmar and hands it to the selector as literal text.
 */
using UnityEngine;


public class FontSelectors : MonoBehaviour
{

    #region Refs
    public FontSelector[] txtFontSelectors;
    /// <summary>
    /// Matched to txtFontSelectors by index, so it needs at least as many entries.
    /// </summary>
    public string[] txtIDs;
    #endregion

    #region Language Variables
    private ELanguage curLanguage;
    #endregion

    public bool bLocalise = true;

    // Use this for initialization
    void Awake()
    {
        curLanguage = Localisation.instance.Language;

        StartFontSelections();
    }

    void Start()
    {
    }

    void StartFontSelections()
    {
        // Check if it is Myanmar Language
        ActivateFonts(curLanguage);

        // Set texts
        SetTexts();
    }

    void SetTexts()
    {
        int index = 0;

        foreach (FontSelector curFontSel in txtFontSelectors)
        {
            if (curFontSel == null)
            {
                // A null entry ends the pass, leaving later selectors untouched.
                return;
            }

            string myText = string.Empty;
            if (bLocalise)
            {
                myText = Localisation.instance.GetText(txtIDs[index]);
            }
            else
            {
                myText = txtIDs[index];
            }

            if (curLanguage == ELanguage.Myanmar)
            {
                myText = GlobalVariables.ConvertToZawgyi(myText);
            }

            // Passing false keeps the selector from looking the string up again; for Myanmar the
            // selector's own conversion still runs when its bChangeFont is true.
            curFontSel.SetText(myText, false);
            index++;
        }
    }


    void ActivateFonts(ELanguage language)
    {
        foreach (FontSelector curFontSel in txtFontSelectors)
        {
            if (curFontSel != null)
            {
                curFontSel.ActivateFont(language);
            }
        }
    }

    void OnEnable()
    {
        Messenger<bool>.AddListener("OnLanguageChanged", OnLanguageChanged);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("OnLanguageChanged", OnLanguageChanged);

    }


    public void OnLanguageChanged(bool val)
    {
        curLanguage = Localisation.instance.Language;

        ActivateFonts(curLanguage);
        SetTexts();
    }
}
