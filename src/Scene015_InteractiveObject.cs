/*
 * Handles clicks on this scene's interactive objects: the door back to the alleyway, the gangway
 * stairs and the gangway net. The door blocks leaving while the mooring valve is untightened after
 * the oil is cleaned; the stairs need the spanner toolkit and are repaired once; the net is the
 * final check, which needs fixed stairs and an installed net, then penalises leftover rubbish or
 * kept items and, when everything is returned, loads the EndingMenu scene. Every click ends by
 * broadcasting OnIconChanged, and a GangwayFixed message hides the stairs object.
 */
using UnityEngine;
using AldaRex;

public class Scene015_InteractiveObject : HUDBox {
    public Scene015ObjectType objectType;

    protected override void Started () {
        base.Started ();
    }

    protected override void OnScriptEnable () {
        base.OnScriptEnable ();
        
        Messenger<bool>.AddListener ("GangwayFixed",  GangwayFixed);
    }

    protected override void OnScriptDisable () {
        base.OnScriptDisable ();
        
        Messenger<bool>.RemoveListener ("GangwayFixed",  GangwayFixed);
    }

    private void GangwayFixed(bool val) {
        // Only stairs objects react to GangwayFixed.
        if(objectType == Scene015ObjectType.GangwayStairs) {
            Hide ();
        }
    }

    protected override void onEnter () {
        base.onEnter ();
        SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero,  1f);
        
        if(objectType == Scene015ObjectType.DoorGoBackToAlleyway) {
            // Leaving is blocked, with 300 points lost per try, only when the oil is cleaned but
            // the valve is not; if the oil is not yet cleaned the door opens.
            if(PlayerProfile.LeakedOilCleaned && !PlayerProfile.MooringStationFixed) {
                string msg = Localisation.instance.GetText ("ID_ForgotTightenedValve");
                string[] msgs = new string[1] {msg};
                
                DialogBox_Cabin.instance.ShowWithTexts (msgs, 1, ExpressionType.Captain_Depress, false, null);
                
                ScoresManager.instance.UpdateScore (-300, "ID_DA_Wrong_ForgotValveTightened", "ID_DA_Wrong_ForgotValveTightened_Suggestion");
            }
            else {
                SequenceManager.instance.PlaySequence (SequenceScene015Type.GoBackToAlleyway);
                
                SoundManager.instance.PlaySFX (SFXType.SFX_DoorOpen_WaterTight, Vector3.zero, 1f);
            }
        }
        else if(objectType == Scene015ObjectType.GangwayStairs) {
            // Without the spanner toolkit the stairs cannot be fixed.
            if(!InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.SpannerToolkit, 15), false)) {
                string msg = Localisation.instance.GetText ("ID_NoToolkit");
                string[] msgs = new string[1] {msg};
                
                DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.ChiefEngineer_Talk, false, null);
            }
            else {
                if(!PlayerProfile.GangwayStairsFixed) {
                    // The flag guards the repair, so the score and FixGangway run once; a later
                    // click only hides the object.
                    PlayerProfile.GangwayStairsFixed = true;
                    ScoresManager.instance.ScoreFixGangway ();
                    PlayerController.instance.FixGangway ();
                    
                    string msg = Localisation.instance.GetText ("ID_GangwayStairs_Fixed");
                    string[] msgs = new string[1] {msg};
                    
                    DialogBox_Cabin.instance.ShowWithTexts (msgs, 4f, ExpressionType.Captain_Happy, false, null);
                                        
                    // Both the first repair and any later click hide the stairs object.
                    Hide ();
                }
                else {
                    Hide ();
                }
            }
            
            Messenger<bool>.Invoke ("OnIconChanged", true);
        }
        else if(objectType == Scene015ObjectType.GangwayNet) {
            // The net check needs fixed stairs first; until then only a message is shown and no
            // points are lost.
            if(!PlayerProfile.GangwayStairsFixed) {
                string msg = Localisation.instance.GetText ("ID_NeedGangwayStairs_Fixed");
                string[] msgs = new string[1] {msg};
                DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Happy, false, null);
                
            }
            else {
                if(PlayerProfile.GangwayNetFixed) {
                    // Rubbish is checked before returned items; while rubbish remains, the item
                    // check does not run on that click.
                    if(CheckRubbish ()) {
                        // Costs 400 points on each click while rubbish remains; the net stays
                        // clickable because nothing is hidden.
                        ScoresManager.instance.UpdateScore (-400, "ID_DA_Wrong_ForgotRubbishClean", "ID_DA_Wrong_ForgotRubbishClean_Suggestion", "", false);
                        string msg = Localisation.instance.GetText ("ID_RubbishNotCleaned");
                        string[] msgs = new string[1] {msg};
                        DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Depress, false, callBackPPEForgot);
                    }
                    else {
                        // Counts items still held: the first nine are checked with an
                        // InventoryItem built with 2, the last six by type alone, counting when
                        // the result is not null.
                        int numItemNotReturned = 0;
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.SafetyGlasses, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.SafetyShoes, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.Helmet, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.Glove, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.BoilerSuit, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.EarMuffs, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.SafetyHarness, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.WalkieTalkie, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (new InventoryItem (InventoryType.TorchLight, 2))) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.EntryPermitForm)!=null) {
                            numItemNotReturned ++;
                        }
                                                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.GasDetector)!=null) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.GasDetectorNotCalibrated)!=null) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.EPIRB)!=null) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.LifeJacket)!=null) {
                            numItemNotReturned ++;
                        }
                        
                        if(InventoryManager.instance.HasInInventory (InventoryType.SpannerToolkit)!=null) {
                            numItemNotReturned ++;
                        }
                        
                        if(numItemNotReturned > 0) {
                            // Each kept item costs 200 points; keeping the helmet and the gas
                            // detector, for example, costs 400.
                            ScoresManager.instance.UpdateScore (numItemNotReturned * -200, "ID_DA_Wrong_ForgotPPEItemsReturn", "ID_DA_Wrong_ForgotPPEItemsReturn_Suggestion", "", false);
                        
                            string msg = Localisation.instance.GetText ("ID_PPE_Items_Returned_Forgot");
                            string[] msgs = new string[1] {msg};                        
                            DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Happy, false, callBackPPEForgot);
                        }
                        else {
                            ScoresManager.instance.ScoreAllPPEReturned ();
                            
                            string msg = Localisation.instance.GetText ("ID_PPE_Items_Returned");
                            string[] msgs = new string[1] {msg};                        
                            // Only with nothing kept does the dialog's callback lead to the ending
                            // scene.
                            DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Happy, false, callBack_PPEReturned);
                        }
                    }
                }
                else {
                    string msg = Localisation.instance.GetText ("ID_NoGangwayNet");
                    string[] msgs = new string[1] {msg};
                    DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Depress, false, null);
                    
                    // Reaching the net check with fixed stairs but no installed net costs 300
                    // points.
                    ScoresManager.instance.UpdateScore (-300, "ID_DA_Wrong_NetNotInstalled", "ID_DA_Wrong_NetNotInstalled_Suggestion", "", false);
                }
            }
        }
        
        // Sent after every click, whatever object was clicked.
        Messenger<bool>.Invoke ("OnIconChanged", true);
    }
    
    private bool CheckRubbish() {
        // Returns true while rubbish remains: 7 thrown items gives true, 8 or more gives false.
        if(PlayerProfile.ThrownWasteItemCount >= 8) {
            return false;
        }
        
        return true;
    }
    
    private int callBack_PPEReturned(bool val) {
        GoToGirlfriendScene ();
        
        return 0;
    }
    
    /// <summary>
    /// Does nothing, so after a penalty dialog the player stays in the scene and may click the net
    /// again.
    /// </summary>
    private int callBackPPEForgot(bool val) {
        return 0;
    }
    
    private void GoToGirlfriendScene() {
        // Fades out first and loads the EndingMenu scene 0.5 s later, so the fade can play before
        // the scene changes.
        FadeManager.instance.FadeOut ();
        Invoke ("LoadEndingMenu", 0.5f);
    }
    
    private void LoadEndingMenu() {
        Application.LoadLevel ("EndingMenu");
    }
}
