/*
 * Keeps a UI Text component's font, size and string in line with the language reported by
 * Localisation. SetText first calls ActivateFont, which swaps between the Myanmar and Unicode
 * fonts held by UI_FontManager and scales the size from the value captured in Awake. It then
 * resolves the string through Localisation or takes it literally and, for Myanmar, converts it
 * with GlobalVariables.ConvertToZawgyi and optionally to the Windows Myanmar encoding. While
 * enabled the component listens for "OnLanguageChanged" and re-renders the last stored ID with the
 * last localise flag. Awake must run before ActivateFont so the base size is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontSelector : MonoBehaviour
{
    #region Variables refs
    /// <summary>
    /// Last ID or literal text passed to SetText; OnLanguageChanged re-renders it from here.
    /// </summary>
    public string strID = string.Empty;

    /// <summary>
    /// When false, ActivateFont returns at once and Start skips its font and text setup. The first
    /// SetText overload also skips encoding detection and Myanmar conversion.
    /// </summary>
    public bool bChangeFont = true;
    public bool bChangeAtStart = false;
    /// <summary>
    /// Only read by the first SetText overload, and only for literal text, to choose the font from
    /// the string's detected encoding.
    /// </summary>
    public bool bDetectFont = false;
    public bool bUseUnityFont = false;

    #endregion

    #region Language Variables
    private ELanguage curLanguage;
    #endregion


    #region Unity Font UI variables
    public Text txtFont;
    #endregion

    /// <summary>
    /// Localise flag from the last SetText, kept so a language change renders literal text as
    /// literal instead of treating it as an ID.
    /// </summary>
    private bool bLocalise = false;
    private bool bManualLanguage = false;

    private Color topColor;
    private Color bottomColor;
    private Color shadowColor;
    private Color outlineColor;

    /// <summary>
    /// Font size read once in Awake, before any resizing, so each language switch scales from the
    /// authored size rather than compounding: 20 becomes 14 for Myanmar and returns to 20 for other
    /// languages.
    /// </summary>
    private float originalFontSize;

    /// <summary>
    /// Hooks for subclasses: Awaked runs at the end of Awake, and Started at the end of Start on
    /// both of its paths.
    /// </summary>
    protected virtual void Awaked() {
    }

    protected virtual void Started() {	
	}

    void Awake()
    {
        // Find the unity font if it isn't aleady linked
        if (txtFont == null)
        {
            // Falls back to a Text on the same GameObject; if none exists, the text and font
            // methods return without effect.
            txtFont = GetComponent<Text> ();
        }

        if (txtFont != null)
        {
            originalFontSize = txtFont.fontSize;
        }

        bLocalise = true;

        Awaked();
    }

    void Start()
    {
        // The language is stored before the early exit below, so later SetText calls still see it.
        curLanguage = Localisation.instance.Language;

        // if no font changing required then exit
        if (!bChangeFont)
        {
            Started ();
            return;
        }

        ActivateFont(curLanguage);



        // Update texts
        if (strID != string.Empty && bChangeAtStart)
        {
            SetText(strID);
        }
        
        Started();
    }

    // Parameters
    public string Text
    {
        // Empty when no Text component was found.
        get
        {
            if (txtFont)
            {
                return txtFont.text;
            }
            else
            {
                return string.Empty;
            }
        }
        // Assigning stores the value as literal text with no Localisation lookup, and it becomes
        // the new strID.
        set
        {
            SetText(value, false);
        }
    }
        


    /// <summary>
    /// Font follows manualLanguage when given, otherwise curLanguage, but the Myanmar conversion
    /// below keys on curLanguage: with curLanguage English and manualLanguage Myanmar, the Myanmar
    /// font is applied to unconverted text.
    /// </summary>
    public void SetText(string strID, bool bLocalise = true, ELanguage manualLanguage = ELanguage.None)
    {
        if (txtFont == null)
        {
            return;
        }

        if (manualLanguage != ELanguage.None)
        {
            ActivateFont(manualLanguage);
        }
        else
        {
            ActivateFont(curLanguage);
        }
        

        // Only for literal text with detection on, and it overrides the font chosen above. Myanmar
        // Unicode text is converted to Zawgyi and shown in the Myanmar font, Zawgyi text is kept
        // as is, anything else gets the English font.
        if (bDetectFont && !bLocalise)
        {
            if (bChangeFont)
            {
                switch (JM_CodeConverter.DetectEncoding(strID))
                {
                    case JM_CodeConverter.MyanmarFontType.Unicode:
                        ActivateFont(ELanguage.Myanmar);
                        strID = JM_CodeConverter.ConvertUnicodeToZawgyi(strID);
                        break;
                    case JM_CodeConverter.MyanmarFontType.Zawgyi:
                        ActivateFont(ELanguage.Myanmar);
                        break;
                    default:
                        ActivateFont(ELanguage.English);
                        break;
                }
            }
        }

        // Stored after the detection step, so a converted string is what OnLanguageChanged later
        // re-renders.
        this.strID = strID;
        this.bLocalise = bLocalise;

        string localized = Localisation.instance.GetText(strID);
        // The lookup above runs on every call; for literal text its result is replaced by the
        // input.
        if (!bLocalise)
        {
            localized = strID;
        }

        // Conversion follows curLanguage, not whichever font was just activated, and is skipped
        // when bChangeFont is false.
        if (curLanguage == ELanguage.Myanmar)
        {
            if (bChangeFont)
            {
                localized = GlobalVariables.ConvertToZawgyi(localized);

                // if we need Windows Myanmar Font, then perform further conversion
                if (GlobalVariables.bUseWinMyanmarFont)
                {
                    // A result equal to "error" in any letter case is replaced by a fixed string
                    // instead of passing through the converter.
                    if(localized.ToLower() == "error")
                        localized = "r&Sdyg";
                    else
                        localized = JM_CodeConverter.ConvertZawgyiToWinMyanmar(localized);
                }
            }
        }

        if (txtFont)
        {
            txtFont.text = localized;
        }


    }

    /// <summary>
    /// Font follows the given language, but conversion still depends on curLanguage and, unlike the
    /// first overload, runs even when bChangeFont is false; no encoding detection is done.
    /// </summary>
    public void SetText(ELanguage language, string strID, bool bLocalise = true)
    {
        if (txtFont == null)
        {
            return;
        }

        ActivateFont(language);

        this.strID = strID;
        this.bLocalise = bLocalise;

        string localized = Localisation.instance.GetText(strID);
        if (!bLocalise)
        {
            localized = strID;
        }

        if (curLanguage == ELanguage.Myanmar)
        {
            localized = GlobalVariables.ConvertToZawgyi(localized);

            // if we need Windows Myanmar Font, then perform further conversion
            if (GlobalVariables.bUseWinMyanmarFont)
            {
                if(localized.ToLower() == "error")
                    localized = "r&Sdyg";
                else
                    localized = JM_CodeConverter.ConvertZawgyiToWinMyanmar(localized);
            }
        }

        if (txtFont)
        {
            txtFont.text = localized;
        }
    }

    public void SetSpacing(int spacingX, int spacingY)
    {
    }
        
    /// <summary>
    /// Myanmar gets the Myanmar font at 0.9 of the base size with the Windows Myanmar font, else
    /// 0.7, truncated to int: a base of 25 gives 22 or 17. Any other language restores the base
    /// size and the Unicode font.
    /// </summary>
    public void ActivateFont(ELanguage language)
    {
        if (txtFont == null || !bChangeFont)
        {
            return;
        }

        if(language == ELanguage.Myanmar)
        {
            if (txtFont)
            {
                txtFont.font = UI_FontManager.instance.unityFontMyanmar;
            }

            // reduce font size
            if (GlobalVariables.bUseWinMyanmarFont)
            {
                txtFont.fontSize = (int) (originalFontSize * 0.9f);
            }
            else
            {
                txtFont.fontSize = (int) (originalFontSize * 0.7f);
            }
        }
        else if (txtFont)
        {
            // always put back to original font size
            txtFont.fontSize = (int) originalFontSize;
            txtFont.font = UI_FontManager.instance.unityFontUnicode;
        }
    }

    public void SetColor(Color color)
    {
        if (txtFont != null)
        {
            txtFont.color = color;
        }
    }

    public void SetColor(Color colorTop, Color colorBottom)
    {
        if (txtFont != null)
        {
            txtFont.color = colorTop;
        }
    }

    /// <summary>
    /// Looks up a Shadow on the Text's GameObject; without one the call does nothing.
    /// </summary>
    public void SetShadowColor(Color color)
    {
        if (txtFont != null && txtFont.GetComponent<Shadow>() != null)
        {
            txtFont.GetComponent<Shadow>().effectColor = color;
        }
    }

    /// <summary>
    /// Same lookup as SetShadowColor, for an Outline.
    /// </summary>
    public void SetOutlineColor(Color color)
    {
        if (txtFont != null && txtFont.GetComponent<Outline>() != null)
        {
            txtFont.GetComponent<Outline>().effectColor = color;
        }
    }



    private void onValueUpdate(float val)
    {
        Color newColor = topColor;
        newColor.a = val;

        Color newColor2 = new Color(1, 1, 1, 1);
    }

    void OnEnable()
    {
        // Subscribed only while enabled; OnDisable removes it so a disabled or destroyed selector
        // is not called.
        Messenger<bool>.AddListener("OnLanguageChanged", OnLanguageChanged);

        // Each enable re-syncs the font with the current language, catching changes made while
        // disabled; the text waits for the next SetText or language message.
        if (Localisation.instance != null)
        {
            curLanguage = Localisation.instance.Language;
            ActivateFont(curLanguage);
        }
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("OnLanguageChanged", OnLanguageChanged);
    }

    /// <summary>
    /// The message's bool is not read. Does nothing while bManualLanguage is true; otherwise
    /// re-renders the stored strID with the stored bLocalise.
    /// </summary>
    void OnLanguageChanged(bool val)
    {
        if (bManualLanguage)
        {
            return;
        }

        curLanguage = Localisation.instance.Language;

        ActivateFont(curLanguage);
        SetText(strID, bLocalise);
    }
}
