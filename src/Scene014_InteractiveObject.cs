/*
 * Handles clicks on one scene's interactive objects, choosing behaviour from objectType in
 * onEnter: a leaked-oil message, the ballast tank opening and entry checks, closing the tank, the
 * waste-bin popup and the mooring-station valve. Progress lives in PlayerProfile flags that gate
 * each step of the ballast-tank chain: approval letter and orange pylon before opening, then
 * approval letter, freed gases and worn safety items before entering. Mistakes cost points through
 * negative ScoresManager.UpdateScore calls, and a LeakedOilCleaned message hides the leaked-oil
 * object.
 */
using UnityEngine;
using AldaRex;

public class Scene014_InteractiveObject : HUDBox {
    public Scene014ObjectType objectType;

    // For Door
    public Door BallastTankCover;

    protected override void Started () {
        base.Started ();
        
        
    }

    protected override void OnScriptEnable () {
        base.OnScriptEnable ();
        
        // Subscribed on enable and removed on disable, so a disabled object does not react to
        // LeakedOilCleaned.
        Messenger<bool>.AddListener ("LeakedOilCleaned",  LeakedOilCleaned);
    }

    protected override void OnScriptDisable () {
        base.OnScriptDisable ();
        
        Messenger<bool>.RemoveListener ("LeakedOilCleaned",  LeakedOilCleaned);
    }

    private void LeakedOilCleaned(bool val) {
        if(objectType == Scene014ObjectType.LeakedOil) {
            Hide();
        }
    }

    protected override void onEnter () {
        base.onEnter ();
        SoundManager.instance.PlaySFX (SFXType.SFX_Connect, Vector3.zero,  1f);
        
        // The leaked-oil object only shows a message; it goes away through the LeakedOilCleaned
        // listener.
        if(objectType == Scene014ObjectType.LeakedOil) {
            string msg = Localisation.instance.GetText ("ID_LeakOilMessage");
            string[] msgs = new string[1] {msg};
            DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Ricky_Depress, false, null);
        }
        else if(objectType == Scene014ObjectType.BallastTank_Open) {
            // If the ballastTank has not been opened yet
            if(!PlayerProfile.BallastTankOpened) {
                // Check whether the approval letter has been received
                if(!PlayerProfile.ApprovalLetterReceived) {
                    // Without the approval letter the tank cannot be opened, and no points are
                    // taken.
                    string msg = Localisation.instance.GetText ("ID_NoApprovalLetter");
                    string[] msgs = new string[1] {msg};
                    
                    DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Depress, false, null);
                }
                else {
                    // Check whether the orange pylon has been used at the ballast tank
                    if(!PlayerProfile.OrangePylonUsedBallastTank) {
                        // With the letter but no orange pylon placed at the tank, opening is
                        // refused and 200 points are lost on every such click.
                        string msg = Localisation.instance.GetText ("ID_BallastTank_NeedOrangePylon");
                        string[] msgs = new string[1] {msg};
                        
                        DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Depress, false, null);
                        
                        ScoresManager.instance.UpdateScore (-200, "ID_DA_Wrong_PylonBallastTank", "ID_DA_Wrong_PylonBallastTank_Suggestion");
                    }
                    else {
                        // Opening happens only once both the approval letter and the pylon are in
                        // place.
                        BallastTankController.instance.OpenBallastTank ();
                    }
                }
            }
            else {
                // Check whether the Approval letter has been received
                if(PlayerProfile.ApprovalLetterReceived) {
                    // Check whether the gases have been freed
                    if(!PlayerProfile.FreedAllGases) {
                        // Entering without freed gases still plays the walk to the tank; when the
                        // two-line dialog calls back, callbackGasNotFreed applies the penalty and
                        // kills the player.
                        SequenceManager.instance.PlaySequence (SequenceScene014Type.GoToBallastTank);
                        
                        string msg = Localisation.instance.GetText ("ID_GasesNotFreed_01");
                        string msg2 = Localisation.instance.GetText ("ID_GasesNotFreed_02");
                        string[] msgs = new string[2] {msg, msg2};
                        ExpressionType[] expressions = new ExpressionType[2] {ExpressionType.Ricky_Depress, ExpressionType.Captain_Depress};
                        bool[] lefts = new bool[8] { false, true, false, true, false, true, false, true};
                        
                        DialogBox_Cabin.instance.ShowWithTexts (msgs, 2f, expressions, lefts, callbackGasNotFreed);
                    }
                    else {
                        // Check Approval letter received
                        if(!PlayerProfile.ApprovalLetterReceived) {
                            string msg = Localisation.instance.GetText ("ID_NoApprovalLetter");
                            string[] msgs = new string[1] {msg};
                            
                            DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Happy, false, null);
                        }
                        else {
                            // Check whether player is wearing BallastTank items
                            // Torch, Walkie-Talkie, Safety Harness
                            int numValidPPEItem = 0;
                            // Counts the safety items not switched on, out of torch, walkie-talkie
                            // and harness.
                            if(!PlayerProfile.TorchLightOn) {
                                numValidPPEItem ++;
                            }
                            
                            if(!PlayerProfile.WalkieTalkieOn) {
                                numValidPPEItem ++;
                            }
                            
                            if(!PlayerProfile.SafetyHarnessOn) {
                                numValidPPEItem ++;
                            }
                            
                            if(numValidPPEItem > 0) {
                                // Each missing item costs 200 points, so a player with only the
                                // torch on loses 400, and entry is refused.
                                ScoresManager.instance.UpdateScore (-200 * numValidPPEItem, "ID_DA_Wrong_BalalstTankPPEItems", "ID_DA_Wrong_BalalstTankPPEItems_Suggestion");
                                
                                string msg = Localisation.instance.GetText ("ID_BallastTankForgotItems");
                                string[] msgs = new string[1] {msg};
                                DialogBox_Cabin.instance.ShowWithTexts (msgs, 0.5f, ExpressionType.Captain_Depress, false, null);
                            }
                            else {
                                // Entry is allowed only with all three items on, and it also earns
                                // the item-wearing score.
                                ScoresManager.instance.ScoreWearBallastTankItems ();
                                SequenceManager.instance.PlaySequence (SequenceScene014Type.GoToBallastTank);
                            }
                        }
                    }
                }
                else {
                    string msg = Localisation.instance.GetText ("ID_EntryPermit_NotSigned");
                    string[] msgs = new string[1] {msg};
                    
                    // With the tank open but no approval letter, entry is refused with the
                    // entry-permit message.
                    DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Depress, false, null);
                }
            }
            
            // Sent after every ballast-tank opening attempt, whichever branch ran.
            Messenger<bool>.Invoke ("OnIconChanged", true);
        }
        else if(objectType == Scene014ObjectType.BallastTank_Close) {
            // Closing has no preconditions.
            BallastTankController.instance.CloseBallastTank ();
            
            Messenger<bool>.Invoke ("OnIconChanged", true);
        }
        else if(objectType == Scene014ObjectType.WasteBin_Black ||
                objectType == Scene014ObjectType.WasteBin_Blue ||
                objectType == Scene014ObjectType.WasteBin_Red ||
                objectType == Scene014ObjectType.WasteBin_Yellow) {
            // All four bin colours open the same popup.
            PopupItemWasteBinBox.instance.Show ();
        }
        else if(objectType == Scene014ObjectType.MooringStation) {
            // Chooses between the first repair, which scores and sets the flag, and a repeat
            // click, which only shows a message.
            if(PlayerProfile.MooringStationFixed) {
                string msg = Localisation.instance.GetText ("ID_MooringStationAlreadyFixed");
                string[] msgs = new string[1] {msg};
                
                DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, ExpressionType.Captain_Happy, false, null);
            }
            else {
                string msg = Localisation.instance.GetText ("ID_MooringStationFixed01");
                string msg2 = Localisation.instance.GetText ("ID_MooringStationFixed02");
                string msg3 = Localisation.instance.GetText ("ID_MooringStationFixed03");
                string[] msgs = new string[3] {msg, msg2, msg3};
                ExpressionType[] expressions = new ExpressionType[3] {ExpressionType.Ricky_Talk, ExpressionType.Ricky_Happy, ExpressionType.Captain_Depress};
                bool[] lefts = new bool[8] { false, true, false, true, false, true, false, true};
                
                ScoresManager.instance.ScoreTightenedValve ();
                
                // Set together with the score award, so later clicks get the already-fixed message
                // and the valve score is given once.
                PlayerProfile.MooringStationFixed = true;
                
                DialogBox_Cabin.instance.ShowWithTexts (msgs, 0, expressions, lefts, null);
            }
        }
    }
    
    private int callbackGasNotFreed(bool val) {
        // Entering the tank with gases still present costs 500 points and ends with the player
        // dead.
        ScoresManager.instance.UpdateScore (-500, "ID_DA_Wrong_GasNotFreed", "ID_DA_Wrong_GasNotFreed_Suggestion");
        
        PlayerController.instance.MakePlayerDead ();
        return 0;
    }
}
