/*
 * Runs an in-game book viewer. SetupMenu opens the PDF for the book type held in GlobalVariables,
 * picks the matching MegaBookBuilder and resets it to page 0; each forward turn then renders a PDF
 * page to a 1024x1024 texture and hands it to the builder. In the safe working procedures book,
 * pages 2 and 3 show a Collect or Fill button that adds an entry permit form or opens the
 * near-miss form. In the magazine, checkboxes on pages 1 to 6 gate Next, and ticking the box the
 * code tests on a page closes the menu, on page 5 or later with a score outcome. SetupMenu must
 * run before onNext, which reads the open document and the renderer made in Started.
 */
using Paroxe.PdfRenderer;
using UnityEngine;

public class BookDetailsMenu : Menu
{
    public UI_Button btnCollect;
    public UI_Button btnPrevious;
    public UI_Button btnNext;
    public FontSelector txtPageStatus;
    /// <summary>
    /// Indexed by the integer value of GlobalVariables.bookType, so element order must follow the
    /// order of BookType.
    /// </summary>
    public MegaBookBuilder[] books;
    /// <summary>
    /// Two boxes for each magazine page from 1 to 5 and one for page 6;
    /// CheckPlayBoyMegazineBehaviors tests one box per page while CheckNextButton accepts either.
    /// </summary>
    public UI_ToggleButton pg01_chkBox_01;
    public UI_ToggleButton pg01_chkBox_02;
    public UI_ToggleButton pg02_chkBox_01;
    public UI_ToggleButton pg02_chkBox_02;
    public UI_ToggleButton pg03_chkBox_01;
    public UI_ToggleButton pg03_chkBox_02;
    public UI_ToggleButton pg04_chkBox_01;
    public UI_ToggleButton pg04_chkBox_02;
    public UI_ToggleButton pg05_chkBox_01;
    public UI_ToggleButton pg05_chkBox_02;
    public UI_ToggleButton pg06_chkBox_01;
    public MegaBookBuilder curBuilder;
    public TextAsset pdfSafeWorkingProcedures;
    public TextAsset pdfEnvironmentalProcedures;
    public TextAsset pdfCertificates;
    public TextAsset pdfPlayBunny;
    private BookType bookType;
    private int curPage = 1;
    private int numPages;
    /// <summary>
    /// Document of the book currently open; SetupMenu replaces it and onNext reads it.
    /// </summary>
    private PDFDocument pdfDocument;
    /// <summary>
    /// One renderer for every page turn, and the texture last rendered for each page number, which
    /// ShowPageTexture destroys when that page is rendered again.
    /// </summary>
    private PDFRenderer pdfRenderer;
    private System.Collections.Generic.Dictionary<int, Texture2D> pageTextures = new System.Collections.Generic.Dictionary<int, Texture2D>();

    /// <summary>
    /// Handlers are named here by strings matching the private methods below, so renaming one of
    /// those methods needs its string changed too.
    /// </summary>
    protected override void Started()
    {
        base.Started();
        curBuilder = books[(int)GlobalVariables.bookType];
        pdfRenderer = new PDFRenderer();
        btnCollect.AddEventListener(gameObject, "onCollect", "onSelectionChanged");
        btnPrevious.AddEventListener(gameObject, "onPrevious", "onSelectionChanged");
        btnNext.AddEventListener(gameObject, "onNext", "onSelectionChanged");
        pg01_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg01_chkBox_02.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg02_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg02_chkBox_02.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg03_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg03_chkBox_02.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg04_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg04_chkBox_02.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg05_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg05_chkBox_02.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        pg06_chkBox_01.AddEventListener(gameObject, "onToggleClicked", string.Empty);
        // Every box starts cleared, so the first page checks see no ticks.
        pg01_chkBox_01.ToggleOnOff(false);
        pg01_chkBox_02.ToggleOnOff(false);
        pg02_chkBox_01.ToggleOnOff(false);
        pg02_chkBox_02.ToggleOnOff(false);
        pg03_chkBox_01.ToggleOnOff(false);
        pg03_chkBox_02.ToggleOnOff(false);
        pg04_chkBox_01.ToggleOnOff(false);
        pg04_chkBox_02.ToggleOnOff(false);
        pg05_chkBox_01.ToggleOnOff(false);
        pg05_chkBox_02.ToggleOnOff(false);
        pg06_chkBox_01.ToggleOnOff(false);
        CheckCollectButton();
    }

    /// <summary>
    /// Removes the box, turns the magazine camera off at once and deactivates; onNext also calls
    /// this to end the magazine.
    /// </summary>
    protected override void onBack()
    {
        IngameMenuManager.instance.DestroyBox();

        Camera_MegazineController.instance.DisableCamera(0f);
        Deactivate();
    }

    /// <summary>
    /// Only the safe working procedures book reacts. Page 2 tries to add an entry permit form; page
    /// 3 opens the near-miss form only once the oil is cleaned and the form is not yet filled. The
    /// dialogs get callbackReportWrong, which turns the camera back on when they close.
    /// </summary>
    private void onCollect()
    {
        if (GlobalVariables.bookType == BookType.SafeWorkingProcedures)
        {
            if (curBuilder.page == 2)
            {
                if (InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.EntryPermitForm, 0), false))
                {
                    DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_EntryPermitFormCollected") }, 0f, ExpressionType.Captain_Talk, true, callbackReportWrong, true);
                }
                else
                {
                    DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_InventoryFull") }, 0f, ExpressionType.Captain_Talk, true, callbackReportWrong, true);
                }
            }
            else if (curBuilder.page == 3)
            {
                if (!PlayerProfile.LeakedOilCleaned)
                {
                    DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_NearMissReport_WrongPlace") }, 0f, ExpressionType.Captain_Depress, true, callbackReportWrong, true);
                }
                else if (PlayerProfile.NearMissReportFormFilled)
                {
                    DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_NearMissReport_AlreadyFilled") }, 0f, ExpressionType.Captain_Talk, true, callbackReportWrong, true);
                }
                else
                {
                    // The camera is turned off before the near-miss form menu takes over the view.
                    Camera_MegazineController.instance.DisableCamera(0f);
                    CreateNextMenu(IngameMenuType.NearMissFormMenu);
                }
            }
            else
            {
                // On any other page the button is only made non-interactive.
                btnCollect.SetInteractable(false);
            }
            // Sets the button again from the inventory: after a successful add on page 2 the form
            // is held, so Collect becomes non-interactive.
            CheckCollectButton();
        }
    }

    /// <summary>
    /// Any checkbox click enables Next for the magazine, lifting the disable CheckNextButton sets
    /// after a page turn.
    /// </summary>
    private void onToggleClicked()
    {
        if (GlobalVariables.bookType == BookType.PlayboyMegazine)
        {
            btnNext.SetInteractable(true);
        }
    }

    private int callbackReportWrong(bool val)
    {
        Camera_MegazineController.instance.EnableCamera();
        return 0;
    }

    private void onMoreBooks()
    {
        CreateNextMenu(IngameMenuType.BookShelfMenu);
        Deactivate();
    }

    private void onPrevious()
    {
        if (GlobalVariables.bookType == BookType.PlayboyMegazine)
        {
            btnNext.SetInteractable(true);
            curBuilder.PrevPage();
            
            // Pages 1 to 6 show contents at page minus one, e.g. going back to page 3 shows
            // contents 2; page 0, or 7 and beyond, hides contents 0.
            if ((int)curBuilder.page < 7 && (int)curBuilder.page != 0)
            {
                PlayboyMegazineManager.instance.ShowPageContents((int)curBuilder.page - 1);
            }
            else
            {
                PlayboyMegazineManager.instance.HidePageContents(0);
            }

            txtPageStatus.SetText(curBuilder.page + "/ " + curBuilder.NumPages, false);

            if (GlobalVariables.bShowDebug) Debug.Log("CurPage : " + curBuilder.page);

            // Called for its side effect of clearing the boxes on the page just reached; the
            // returned flag is discarded.
            CheckPlayBoyMegazineBehaviors();
        }
        else
        {
            // Going back renders nothing; ShowPageTexture is only called from onNext.
            curBuilder.PrevPage();
            CheckCollectButton();
            txtPageStatus.SetText(curBuilder.page + "/ " + curBuilder.NumPages, false);
            if (GlobalVariables.bShowDebug) Debug.Log("CurPage : " + curBuilder.page);
        }
    }

    private void onNext()
    {
        if (GlobalVariables.bookType == BookType.PlayboyMegazine)
        {
            // Asks whether the current page may be left; this call also clears that page's boxes.
            if (CheckPlayBoyMegazineBehaviors())
            {
                // Contents are indexed by the page being left, e.g. leaving page 2 shows contents
                // 2, the same index onPrevious uses for page 3.
                if ((int)curBuilder.page < 7)
                {
                    PlayboyMegazineManager.instance.ShowPageContents((int)curBuilder.page);
                }
                else
                {
                    PlayboyMegazineManager.instance.HidePageContents(6);
                }

                curBuilder.NextPage();

                // After NextPage the PDF index is one less than the page number, e.g. page 3
                // renders index 2; page numbers past the document's end render nothing.
                if (curBuilder.GetCurrentPage() - 1 < pdfDocument.GetPageCount())
                {
                    ShowPageTexture(pdfRenderer.RenderPageToTexture(pdfDocument.GetPage(curBuilder.GetCurrentPage() - 1), 1024, 1024));
                }

                txtPageStatus.SetText(curBuilder.page + "/ " + curBuilder.NumPages, false);
                // This second call clears the boxes on the new page, so CheckNextButton finds none
                // ticked and disables Next on pages 1 to 6 until a box is clicked; on page 0 Next
                // stays enabled.
                CheckPlayBoyMegazineBehaviors();
                CheckNextButton((int)curBuilder.page);
                return;
            }
            else
            {
                // The tested box was ticked. On page 5 this counts as a report; on page 6 or later
                // it costs 300 score and, once the dialog closes, 3 reputation points; pages 1 to
                // 4 close with no outcome.
                if ((int)curBuilder.page == 5)
                {
                    PlayerProfile.PornReportedToCaptain = true;
                    ScoresManager.instance.ScorePornReport();
                    PlaybunnyBookController.instance.Check();
                    DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_PornReported") }, 0.5f, ExpressionType.Captain_Happy, false, null, true);
                }
                else
                {
                    if ((int)curBuilder.page >= 5)
                    {
                        DialogBox_Cabin.instance.ShowWithTexts(new string[] { Localisation.instance.GetText("ID_PornNotReported") }, 1f, ExpressionType.Captain_Happy, true, callbackPornNotReported, true);
                        ScoresManager.instance.UpdateScore(-300, "ID_DA_Wrong_PornNotReported", "ID_DA_Wrong_PornNotReported_Suggestion");
                    }
                }
                
                // Contents for the page are hidden before the menu closes.
                PlayboyMegazineManager.instance.HidePageContents((int)curBuilder.page - 1);
                onBack();
                return;
            }
        }

        // Books other than the magazine turn without any checkbox gate.
        curBuilder.NextPage();

        if (GlobalVariables.bookType == BookType.ShipCertificates)
        {
            // Certificates use the page number itself as the PDF index, so turning to page 3 draws
            // index 3 where the other books draw index 2.
            if (curBuilder.GetCurrentPage() < pdfDocument.GetPageCount())
            {
                ShowPageTexture(pdfRenderer.RenderPageToTexture(pdfDocument.GetPage(curBuilder.GetCurrentPage()), 1024, 1024));
            }

            // From page 12 on, holding either gas detector item calls ScoreCheckCalibrationRecords
            // on every further forward turn.
            if (curBuilder.GetCurrentPage() >= 12)
            {
                if (InventoryManager.instance.HasInInventory(InventoryType.GasDetector) != null || InventoryManager.instance.HasInInventory(InventoryType.GasDetectorNotCalibrated) != null)
                {
                    ScoresManager.instance.ScoreCheckCalibrationRecords();
                }
            }
        }
        else if (curBuilder.GetCurrentPage() - 1 < pdfDocument.GetPageCount())
        {
            ShowPageTexture(pdfRenderer.RenderPageToTexture(pdfDocument.GetPage(curBuilder.GetCurrentPage() - 1), 1024, 1024));
        }

        CheckCollectButton();
        txtPageStatus.SetText(curBuilder.page + "/ " + curBuilder.NumPages, false);
        if (GlobalVariables.bShowDebug) Debug.Log("CurPage : " + curBuilder.page);
    }

    /// <summary>
    /// Both the dictionary key and the target page come from GetCurrentPage at call time, so this
    /// must run after NextPage. Keys are page numbers shared by all books and SetupMenu does not
    /// clear them, so a texture kept for page 4 of one book is destroyed when page 4 of the next
    /// book is rendered.
    /// </summary>
    private void ShowPageTexture(Texture2D pageTexture)
    {
        Texture2D oldTexture;
        if (pageTextures.TryGetValue(curBuilder.GetCurrentPage(), out oldTexture)) Destroy(oldTexture);
        pageTextures[curBuilder.GetCurrentPage()] = pageTexture;
        curBuilder.SetPageTexture(pageTexture, curBuilder.GetCurrentPage());
    }

    /// <summary>
    /// Prepares the viewer for the book in GlobalVariables: page 0, a status of "0/ N" where N is
    /// NumPages, and a hidden Collect button since page 0 is neither 2 nor 3.
    /// </summary>
    public override void SetupMenu()
    {
        base.SetupMenu();

        // The document of the previous opening is released before the chosen book's is opened.
        if (pdfDocument != null)
            pdfDocument.Dispose();

        switch (GlobalVariables.bookType)
        {
            case BookType.SafeWorkingProcedures:
                pdfDocument = new PDFDocument(pdfSafeWorkingProcedures.bytes);
                break;
            case BookType.EnvironmentalProcedures:
                pdfDocument = new PDFDocument(pdfEnvironmentalProcedures.bytes);
                break;
            case BookType.ShipCertificates:
                pdfDocument = new PDFDocument(pdfCertificates.bytes);
                break;
            case BookType.PlayboyMegazine:
                pdfDocument = new PDFDocument(pdfPlayBunny.bytes);
                break;
        }

        Camera_MegazineController.instance.ApplyCameraPosition(0.2f);

        if (GlobalVariables.bShowDebug) Debug.Log("Assigning current book builder");

        // Started picks a builder too; this one follows the book type chosen for this opening.
        curBuilder = books[(int)GlobalVariables.bookType];
        curBuilder.page = 0;

        txtPageStatus.SetText(curBuilder.page + "/ " + curBuilder.NumPages, false);
        
        if (GlobalVariables.bShowDebug) Debug.Log("CurPage : " + curBuilder.page);

        CheckCollectButton();
    }

    /// <summary>
    /// Runs when the porn-not-reported dialog closes and takes 3 reputation points.
    /// </summary>
    private int callbackPornNotReported(bool val)
    {
        ReputationManager.instance.ReducePoint(3);
        return 0;
    }

    /// <summary>
    /// Returns true when the current page may be left: always on page 0, and on pages 1 to 6 only
    /// while the tested box is unticked (box 01 on pages 1, 5 and 6, box 02 on pages 2 to 4).
    /// Example: page 2 with box 01 ticked and box 02 not returns true. Page numbers above 6 return
    /// false. Every case clears that page's boxes before returning, so a second call on the same
    /// page returns true.
    /// </summary>
    private bool CheckPlayBoyMegazineBehaviors()
    {
        if ((int)curBuilder.page == 0)
            return true;

        bool returnVal = false;

        switch ((int)curBuilder.page)
        {
            case 1:
                if (pg01_chkBox_01.IsOn() == false) returnVal = true;
                pg01_chkBox_01.ToggleOnOff(false);
                pg01_chkBox_02.ToggleOnOff(false);
                break;

            case 2:
                if (pg02_chkBox_02.IsOn() == false) returnVal = true;
                pg02_chkBox_01.ToggleOnOff(false);
                pg02_chkBox_02.ToggleOnOff(false);
                break;

            case 3:
                if (pg03_chkBox_02.IsOn() == false) returnVal = true;
                pg03_chkBox_01.ToggleOnOff(false);
                pg03_chkBox_02.ToggleOnOff(false);
                break;

            case 4:
                if (pg04_chkBox_02.IsOn() == false) returnVal = true;
                pg04_chkBox_01.ToggleOnOff(false);
                pg04_chkBox_02.ToggleOnOff(false);
                break;

            case 5:
                if (pg05_chkBox_01.IsOn() == false) returnVal = true;
                pg05_chkBox_01.ToggleOnOff(false);
                pg05_chkBox_02.ToggleOnOff(false);

                break;

            case 6:
                if (pg06_chkBox_01.IsOn() == true)
                    returnVal = false;
                else
                    returnVal = true;
                pg06_chkBox_01.ToggleOnOff(false);
                break;
        }
        return returnVal;
    }

    /// <summary>
    /// Collect shows only in the safe working procedures book on pages 2 and 3, labelled through a
    /// localisation ID, and is interactive only while the matching form is not held.
    /// </summary>
    private void CheckCollectButton()
    {
        if (GlobalVariables.bookType == BookType.SafeWorkingProcedures)
        {
            if (curBuilder.page == 2)
            {
                btnCollect.gameObject.SetActive(true);
                btnCollect.SetInteractable(!InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.EntryPermitForm, 0), false));
                btnCollect.SetText("ID_Collect");
            }
            else if (curBuilder.page == 3)
            {
                btnCollect.gameObject.SetActive(true);
                btnCollect.SetInteractable(!InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.NearMissReportForm, 0), false));
                btnCollect.SetText("ID_Fill");
            }
            else
            {
                btnCollect.gameObject.SetActive(false);
            }
        }
        else
        {
            btnCollect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Page 0 always enables Next, pages 1 to 5 need either box, page 6 needs its single box, and
    /// any other page number disables Next.
    /// </summary>
    private void CheckNextButton(int pageNo)
    {
        bool buttonVal = false;
        switch (pageNo)
        {
            case 0:
                buttonVal = true;
                break;
            
            case 1:
                buttonVal = (pg01_chkBox_01.IsOn() || pg01_chkBox_02.IsOn());
                break;
            
            case 2:
                buttonVal = (pg02_chkBox_01.IsOn() || pg02_chkBox_02.IsOn());
                break;
            
            case 3:
                buttonVal = (pg03_chkBox_01.IsOn() || pg03_chkBox_02.IsOn());
                break;
            
            case 4:
                buttonVal = (pg04_chkBox_01.IsOn() || pg04_chkBox_02.IsOn());
                break;

            case 5:
                buttonVal = (pg05_chkBox_01.IsOn() || pg05_chkBox_02.IsOn());
                break;

            case 6:
                buttonVal = (pg06_chkBox_01.IsOn());
                break;
        }

        btnNext.SetInteractable(buttonVal);
        
    }
}
