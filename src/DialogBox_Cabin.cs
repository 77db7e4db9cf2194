/*
 * Shows a sequence of dialogue lines in a box with a speaker portrait, one line per press of the
 * skip button. ShowWithTexts stores the lines, sides and expressions, starts PrepareDialog for the
 * first line and schedules Show. Each onSkip advances curTextIndex and prepares the next line
 * until the lines run out. Then the box hides, player control returns outside scene 2, the index
 * resets to 0 and the optional callback receives true. The instance property finds the box in the
 * scene on first use and caches it until the application quits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class DialogBox_Cabin : HUDBox
{
    public FontSelector txtDetails;
    public FontSelector txtNext;
    public Image imgIcon01;
    public Image imgIcon02;
    public Sprite[] expressionSprites;
    public UI_Button btnSkip;

    public string[] strDialogTexts;

    private int curTextIndex = 0;

    private Func<bool, int> callbackFunction;
    
    private ExpressionType[] expressionTypes;
    private bool[] bSides;
    
    bool bPlayerCanWalkAfterDialog = true;

    private static DialogBox_Cabin s_Instance = null;
    
    public static DialogBox_Cabin instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DialogBox_Cabin)) as DialogBox_Cabin;
                if (s_Instance == null)
                    Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
            }
            return s_Instance;
        }
    }
    
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    protected override void Started()
    {
        base.Started();

        btnSkip.AddEventListener(gameObject, "onSkip", "onSelectionChanged");
    }
    
    /// <summary>
    /// Brings back the skip button that PrepareDialog hides.
    /// </summary>
    void OnAnimationFinished(bool val){
        btnSkip.gameObject.SetActive(true);
    }

    /// <summary>
    /// Single-speaker form: one side and one expression apply to every line. The one-element arrays
    /// hold them, and onSkip prepares each later line with them.
    /// </summary>
    public void ShowWithTexts(string[] strDialogTexts, float Delay = 0f, ExpressionType expressionType = ExpressionType.Ricky_Happy, bool bRightSide = false, Func<bool, int> callbackFunction = null, bool bPlayerCanWalkAfterDialog = true)
    {
        this.callbackFunction = callbackFunction;
        this.strDialogTexts = strDialogTexts;
        
        bSides = new bool[] { bRightSide };
        expressionTypes = new ExpressionType[] { expressionType };
        this.bPlayerCanWalkAfterDialog = bPlayerCanWalkAfterDialog;
        // PrepareDialog waits its delay plus 0.2 seconds. With Delay 1, the box shows at 1.0 s and
        // the line, portrait and voice arrive at 1.1 s. The skip button it hides at once comes
        // back when Show runs.
        StartCoroutine(PrepareDialog(bRightSide, expressionType, Delay - 0.1f));
        Invoke("Show", Delay);
    }
    

    /// <summary>
    /// Multi-speaker form: bSides and expressionTypes give a side and an expression for each line.
    /// When both hold more than one entry, each needs at least as many entries as strDialogTexts.
    /// The first line uses the entry at curTextIndex, which is 0 unless a dialog is still in
    /// progress.
    /// </summary>
    public void ShowWithTexts(string[] strDialogTexts, float Delay, ExpressionType[] expressionTypes , bool[] bSides, Func<bool, int> callbackFunction = null, bool bPlayerCanWalkAfterDialog = true)
    {
        this.callbackFunction = callbackFunction;
        this.strDialogTexts = strDialogTexts;
        
        this.expressionTypes = expressionTypes;
        this.bSides = bSides;
        
        this.bPlayerCanWalkAfterDialog = bPlayerCanWalkAfterDialog;
        
        StartCoroutine(PrepareDialog(bSides[curTextIndex], expressionTypes[curTextIndex], Delay-0.1f));
        Invoke("Show", Delay);
    }

    /// <summary>
    /// Sets up one line. It hides the skip button and sets the Close label on the last line. After
    /// delay + 0.2 seconds it writes the text, shows the portrait on the chosen side and plays that
    /// speaker's voice sound. The part before the yield runs inside the StartCoroutine call itself.
    /// </summary>
    IEnumerator PrepareDialog(bool bRightSide, ExpressionType expressionType, float delay = 0f) {
        
        btnSkip.gameObject.SetActive(false);

        // On the last line the next-label turns to Close; with three lines this happens when
        // curTextIndex reaches 2.
        if(curTextIndex >= strDialogTexts.Length - 1) {
            txtNext.SetText("ID_Close", true);
        }

        yield return new WaitForSeconds(delay+0.2f);

        txtDetails.SetText(strDialogTexts[curTextIndex], false);
        
        if (bRightSide) {
            imgIcon01.gameObject.SetActive(false);
            imgIcon02.gameObject.SetActive(true);

            // expressionSprites is indexed by the enum's integer value, so it needs a sprite at
            // the position of each ExpressionType used, in enum order.
            imgIcon02.sprite = expressionSprites[(int)expressionType];
            imgIcon02.SetNativeSize();
            // With the speaker on the right, the skip button is pinned to the bottom-left corner,
            // 110 units in and 53 up. The other branch mirrors this to the bottom-right.
            btnSkip.GetComponent<RectTransform>().anchorMin = new Vector2(0f,0f);
            btnSkip.GetComponent<RectTransform>().anchorMax = new Vector2(0f,0f);
            btnSkip.GetComponent<RectTransform>().anchoredPosition = new Vector2(110f,53f);
        }
        else {
            imgIcon01.gameObject.SetActive(true);
            imgIcon02.gameObject.SetActive(false);
            
            imgIcon01.sprite = expressionSprites[(int)expressionType];
            imgIcon01.SetNativeSize();
            btnSkip.GetComponent<RectTransform>().anchorMin = new Vector2(1f,0f);
            btnSkip.GetComponent<RectTransform>().anchorMax = new Vector2(1f,0f);
            btnSkip.GetComponent<RectTransform>().anchoredPosition = new Vector2(-110f,53f);
        }

        // Each speaker group has its own grunt sound, and some have a separate negative variant.
        // Expressions not listed here play no sound.
        if(expressionType == ExpressionType.Girlfriend_Happy) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkFemale, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.Girlfriend_Sad) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkFemale_Negative, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.Captain_Happy || expressionType == ExpressionType.Captain_Talk) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_Captain, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.Captain_Depress) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_Captain_Negative, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.ChiefEngineer_Depress || expressionType == ExpressionType.ChiefEngineer_Happy || expressionType == ExpressionType.ChiefEngineer_Talk) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_CE, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.Electrical_Engineer_Talk01 || expressionType == ExpressionType.Electrical_Engineer_Talk02) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_Electrician, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.Ricky_Depress || expressionType == ExpressionType.Ricky_Happy || expressionType == ExpressionType.Ricky_Talk) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_Ricky, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.PSC_Happy) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_PSC, Vector3.zero, 1f);
        }
        else if(expressionType == ExpressionType.PSC_Depress) {
            SoundManager.instance.PlaySFX(SFXType.SFX_GruntTalkMale_PSC_Negative, Vector3.zero, 1f);
        }
    }

    public override void Show(){
        base.Show ();

        // The current line appears as soon as the box opens. PrepareDialog writes the same line
        // again when its wait ends.
        txtDetails.Text = string.Empty;
        txtDetails.SetText(strDialogTexts[curTextIndex], false);
        
        // The label starts as Next for multi-line dialogs, and PrepareDialog switches it to Close
        // on the last line.
        if(strDialogTexts.Length > 1){
            txtNext.SetText("ID_Next", true);
        }else{
            txtNext.SetText("ID_Close", true);
        }
        
        btnSkip.gameObject.SetActive(true);

		// The magazine camera is disabled only when one exists in the scene.
		if(Camera_MegazineController.instance) {
			Camera_MegazineController.instance.DisableCamera(0f);
		}
    }

    void onSkip(){
        curTextIndex++;

        if(GlobalVariables.bShowDebug) {
            Debug.Log(curTextIndex + " : " + bSides.Length + " : " + expressionTypes.Length);
        }

        if (curTextIndex < strDialogTexts.Length) {
            int speakerIndex = (bSides.Length > 1 && expressionTypes.Length > 1) ? curTextIndex : 0;
            StartCoroutine(PrepareDialog(bSides[speakerIndex], expressionTypes[speakerIndex]));
        }

		// Past the last line the dialog ends: with two lines, the second press makes curTextIndex
		// 2 and lands here.
		if(curTextIndex >= strDialogTexts.Length) {
			
			Hide();

			// Scene index 2 gets no control back here. Elsewhere the global flag is set, and the
			// player controller is enabled only if bPlayerCanWalkAfterDialog allows it.
			if(PlayerProfile.SceneIndex != 2) {
				GlobalVariables.bCharacterControllable = true;

				if(PlayerController.instance && bPlayerCanWalkAfterDialog) {
					PlayerController.instance.SetCharacterControllable(true);
				}
			}

			// Reset before the callback runs, so a dialog started from inside the callback begins
			// at its first line.
			curTextIndex = 0;
			
			if(callbackFunction != null) {
				callbackFunction(true);
			}
		}
		
		// PrepareDialog has already hidden the button inside the StartCoroutine call above, so
		// this shows it again straight away. The button stays visible through the wait before the
		// new line appears.
		btnSkip.gameObject.SetActive(true);
	}
}
