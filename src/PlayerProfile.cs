/*
 * Stores one player's game state as static properties, each tied to a key string and read or
 * written through BaseProfile's typed helpers on every access, so no value is kept in a field.
 * Per-book and per-InventoryType progress is held in stored bool arrays. Each array position is
 * either a book number or an enum value cast to int, and it is updated by reading the whole array,
 * changing one element and writing it back. Inventory and waste items are string arrays of
 * serialized entries in which a null or empty string marks a free slot, and the list methods scan,
 * clear and refill those slots. ClearSavedData wipes preferences, writes starting defaults and
 * fresh 35-slot arrays, and puts back a few lifetime values. ResetLevelData wraps it to keep the
 * nickname as well.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every member is static and no field caches a value. Each getter calls a BaseProfile read and
/// each setter a BaseProfile write every time it runs, so a value written through one property is
/// what any later read of that property returns.
/// </summary>
public class PlayerProfile : BaseProfile
{
    /// <summary>
    /// Each pref-prefixed string is the storage key for the property that follows it. Saved data is
    /// found by this string, not by the property name, so editing the string leaves values stored
    /// under the old text unread.
    /// </summary>
    private static string prefLifeStartTime = "LifeStartTime";
    /// <summary>
    /// The value is plain text. ClearSavedData fills it with DateTime.UtcNow.ToString(), whose
    /// format follows the current culture, so code that parses it back must use a matching culture.
    /// </summary>
    public static string LifeStartTime
    {
        set
        {
            SetStringValue(prefLifeStartTime, value);
        }

        get
        {
            return GetStringValue(prefLifeStartTime);
        }
    }

    private static string prefFirstTimePlayed = "FirstTimePlayed";
    /// <summary>
    /// A plain bool flag that ClearSavedData does not set, so after a wipe it reads whatever
    /// GetBoolValue returns for a key that is not stored.
    /// </summary>
    public static bool FirstTimePlayed
    {
        set
        {
            SetBoolValue(prefFirstTimePlayed, value);
        }

        get
        {
            return GetBoolValue(prefFirstTimePlayed); 
        }
    }

    private static string prefDialogShowed_Cabin = "DialogShowed_Cabin";
    /// <summary>
    /// A one-key dialog flag. It is independent of the Scene02 door dialog flags and of
    /// DialogShowed_Tutorials further down, which use their own keys.
    /// </summary>
    public static bool DialogShowed_Cabin
    {
        set
        {
            SetBoolValue(prefDialogShowed_Cabin, value);
        }

        get
        {
            return GetBoolValue(prefDialogShowed_Cabin);
        }
    }

    private static string prefLanguage = "Language";
    /// <summary>
    /// Stored as free text. Nothing in this class checks the string against a list of languages, so
    /// any value a caller sets is written as given.
    /// </summary>
    public static string Language
    {
        set
        {
            SetStringValue(prefLanguage, value);
        }

        get
        {
            return GetStringValue(prefLanguage);
        }
    }

    private static string prefTotalScore = "TotalScore";
    /// <summary>
    /// An int written directly. None of the Score_ flag setters below adds to it, so callers must
    /// update the total and the individual flags as separate steps.
    /// </summary>
    public static int TotalScore
    {
        set
        {
            SetIntValue(prefTotalScore, value);
        }

        get
        {
            return GetIntValue(prefTotalScore);
        }
    }

    private static string prefLifePoints = "LifePoints";
    /// <summary>
    /// Kept under its own key, apart from HealthPoints. ClearSavedData sets HealthPoints to 5 but
    /// writes no starting value here.
    /// </summary>
    public static int LifePoints
    {
        set
        {
            SetIntValue(prefLifePoints, value);
        }

        get
        {
            return GetIntValue(prefLifePoints);
        }
    }

    private static string prefSceneIndex = "SceneIndex";
    /// <summary>
    /// SceneIndex and LastSceneIndex are independent keys. Setting SceneIndex does not copy the old
    /// value into LastSceneIndex, so a caller that needs the previous scene must write
    /// LastSceneIndex itself, before it overwrites SceneIndex.
    /// </summary>
    public static int SceneIndex
    {
        set
        {
            SetIntValue(prefSceneIndex, value);
        }

        get
        {
            return GetIntValue(prefSceneIndex);
        }
    }

    private static string prefLastSceneIndex = "LastSceneIndex";
    public static int LastSceneIndex
    {
        set
        {
            SetIntValue(prefLastSceneIndex, value);
        }

        get
        {
            return GetIntValue(prefLastSceneIndex);
        }
    }

    private static string prefCurElevatorIndex = "CurElevatorIndex";
    /// <summary>
    /// ClearSavedData writes 1 here right after the wipe, so a fresh profile starts with 1 rather
    /// than an unset value.
    /// </summary>
    public static int CurElevatorIndex
    {
        set
        {
            SetIntValue(prefCurElevatorIndex, value);
        }

        get
        {
            return GetIntValue(prefCurElevatorIndex);
        }
    }

    private static string prefNumElectricShock = "NumElectricShock";
    /// <summary>
    /// A counter with no increment method. A caller doing NumElectricShock = NumElectricShock + 1
    /// makes one storage read and one storage write. ResetWires does not clear it, so it survives
    /// panel resets until a full wipe.
    /// </summary>
    public static int NumElectricShock
    {
        set
        {
            SetIntValue(prefNumElectricShock, value);
        }

        get
        {
            return GetIntValue(prefNumElectricShock);
        }
    }

    private static string prefHealthElapsedTime = "HealthElapsedTime";
    /// <summary>
    /// An int written as given. Nothing here adds elapsed time to it; callers compute the new value
    /// and store it.
    /// </summary>
    public static int HealthElapsedTime
    {
        set
        {
            SetIntValue(prefHealthElapsedTime, value);
        }

        get
        {
            return GetIntValue(prefHealthElapsedTime);
        }
    }

    private static string prefCurWaterBottleUsage = "CurWaterBottleUsage";
    /// <summary>
    /// A stored int with no range check in this class. A negative or oversized value is saved
    /// exactly as passed.
    /// </summary>
    public static int CurWaterBottleUsage
    {
        set
        {
            SetIntValue(prefCurWaterBottleUsage, value);
        }

        get
        {
            return GetIntValue(prefCurWaterBottleUsage);
        }
    }

    private static string prefNumNearMissReportWarning = "NumNearMissReportWarning";
    /// <summary>
    /// Another caller-maintained counter. It is unrelated to Score_NearMissFormSubmitted and
    /// NearMissReportFormFilled, which are separate bool keys that it does not update.
    /// </summary>
    public static int NumNearMissReportWarning
    {
        set
        {
            SetIntValue(prefNumNearMissReportWarning, value);
        }

        get
        {
            return GetIntValue(prefNumNearMissReportWarning);
        }
    }

    #region Score
    // Achievements
    private static string prefScore_CheckTelephoneList = "Score_CheckTelephoneList";
    /// <summary>
    /// Each Score_ property is a single independent bool key. Setting one never changes another or
    /// TotalScore, and nothing in this class sets them back except the full wipe in ClearSavedData.
    /// </summary>
    public static bool Score_CheckTelephoneList
    {
        set
        {
            SetBoolValue(prefScore_CheckTelephoneList, value);
        }

        get
        {
            return GetBoolValue(prefScore_CheckTelephoneList);
        }
    }

    private static string prefScore_MainDeckCheckList = "Score_MainDeckCheckList";
    public static bool Score_MainDeckCheckList
    {
        set
        {
            SetBoolValue(prefScore_MainDeckCheckList, value);
        }

        get
        {
            return GetBoolValue(prefScore_MainDeckCheckList);
        }
    }

    private static string prefScore_GetKeys = "Score_GetKeys";
    public static bool Score_GetKeys
    {
        set
        {
            SetBoolValue(prefScore_GetKeys, value);
        }

        get
        {
            return GetBoolValue(prefScore_GetKeys);
        }
    }
    private static string prefScore_EnterBookShelf = "Score_EnterBookShelf";
    public static bool Score_EnterBookShelf
    {
        set
        {
            SetBoolValue(prefScore_EnterBookShelf, value);
        }

        get
        {
            return GetBoolValue(prefScore_EnterBookShelf);
        }
    }

    private static string prefScore_CallElectrician = "Score_CallElectrician";
    public static bool Score_CallElectrician
    {
        set
        {
            SetBoolValue(prefScore_CallElectrician, value);
        }

        get
        {
            return GetBoolValue(prefScore_CallElectrician);
        }
    }

    private static string prefScore_CheckCalibrationRecords = "Score_CheckCalibrationRecords";
    public static bool Score_CheckCalibrationRecords
    {
        set
        {
            SetBoolValue(prefScore_CheckCalibrationRecords, value);
        }

        get
        {
            return GetBoolValue(prefScore_CheckCalibrationRecords);
        }
    }

    private static string prefScore_PornReport = "Score_PornReport";
    /// <summary>
    /// Stored under a different key from PornReportedToCaptain in the Story region, so setting
    /// either one leaves the other as it was.
    /// </summary>
    public static bool Score_PornReport
    {
        set
        {
            SetBoolValue(prefScore_PornReport, value);
        }

        get
        {
            return GetBoolValue(prefScore_PornReport);
        }
    }

    private static string prefScore_NearMissFormSubmitted = "Score_NearMissFormSubmitted";
    /// <summary>
    /// Separate from the NearMissReportFormFilled progress flag further down; marking the form
    /// filled does not award this flag.
    /// </summary>
    public static bool Score_NearMissFormSubmitted
    {
        set
        {
            SetBoolValue(prefScore_NearMissFormSubmitted, value);
        }

        get
        {
            return GetBoolValue(prefScore_NearMissFormSubmitted);
        }
    }

    // Books
    // bool[] Score_ReadBooks
    private static string prefScore_ReadBooks = "Score_ReadBooks";

    /// <summary>
    /// Reads one element of the stored bool array through GetBoolArrayIndex. The index is a raw
    /// array position, so it must be the same number that was passed to SetBookRead.
    /// </summary>
    public static bool IsBookRead(int index)
    {
        return GetBoolArrayIndex(prefScore_ReadBooks, index);
    }

    /// <summary>
    /// Reads the full stored array, sets one element to true and writes the whole array back.
    /// Nothing here resizes the array, so index has to fall inside the stored length. A repeat call
    /// for the same index rewrites true and changes nothing. This class offers no way to set an
    /// element back to false.
    /// </summary>
    public static void SetBookRead(int index) 
    {
        // The read goes through PlayerPrefsX directly and the write through
        // BaseProfile.SetBoolArrayValue, so the two must agree on the key and the array format for
        // the round trip to keep the other elements intact.
        bool[] arr = PlayerPrefsX.GetBoolArray(prefScore_ReadBooks);

        arr[index] = true;
        SetBoolArrayValue(prefScore_ReadBooks, arr);
    }

    // Inventories
    // bool[] Score_InventoryCollected
    private static string prefScore_InventoryCollected = "Score_InventoryCollected";

    /// <summary>
    /// The enum value cast to int is the array position. For example, a type whose underlying value
    /// is 3 reads element 3. Reordering or renumbering InventoryType therefore changes which saved
    /// flag each type maps to.
    /// </summary>
    public static bool IsInventoryCollected(InventoryType type)
    {
        int index = (int)type;
        return GetBoolArrayIndex(prefScore_InventoryCollected, index);
    }

    /// <summary>
    /// Uses the same read, change one element, write back sequence as SetBookRead, indexed by the
    /// enum value. If another write to this key happens between the read and the write, that write
    /// is lost, because the whole array is written from this copy.
    /// </summary>
    public static void SetInventoryCollected(InventoryType type)
    {
        int index = (int)type;

        bool[] arr = PlayerPrefsX.GetBoolArray(prefScore_InventoryCollected);

        arr[index] = true;
        SetBoolArrayValue(prefScore_InventoryCollected, arr);
    }

    // bool[] Score_RubbishCorrectBinThrown
    private static string prefScore_RubbishCorrectBinThrown = "Score_RubbishCorrectBinThrown";

    /// <summary>
    /// A separate array from the collected flags but with the same InventoryType-to-position
    /// mapping, so both arrays need to be long enough for the largest enum value used with them.
    /// </summary>
    public static bool IsRubbishCorrectBinThrown(InventoryType type)
    {
        int index = (int)type;
        return GetBoolArrayIndex(prefScore_RubbishCorrectBinThrown, index);
    }

    /// <summary>
    /// Only ever sets an element to true, so a correct throw recorded once stays recorded until a
    /// wipe.
    /// </summary>
    public static void SetRubbishCorrectBinThrown(InventoryType type)
    {
        int index = (int)type;

        bool[] arr = PlayerPrefsX.GetBoolArray(prefScore_RubbishCorrectBinThrown);

        arr[index] = true;
        SetBoolArrayValue(prefScore_RubbishCorrectBinThrown, arr);
    }

    // bool Score_PPEItemsWorn, and the per-type flags under their own key
    private static string prefScore_PPEItemsWorn = "Score_PPEItemsWorn";
    private static string prefScore_PPEItemsWornTypes = "Score_PPEItemsWornTypes";
    /// <summary>
    /// The overall flag is a single bool under one key, while IsPPEItemsWorn and SetPPEItemsWorn
    /// work on the per-type array under the other key. Setting per-type flags never updates this
    /// overall flag, so callers decide when to set it.
    /// </summary>
    public static bool Score_PPEItemsWorn
    {
        set
        {
            SetBoolValue(prefScore_PPEItemsWorn, value);
        }

        get
        {
            return GetBoolValue(prefScore_PPEItemsWorn);
        }
    }

    /// <summary>
    /// Looks up one element of the per-type array, using the enum value cast to int as its
    /// position.
    /// </summary>
    public static bool IsPPEItemsWorn(InventoryType type)
    {
        int index = (int)type;
        return GetBoolArrayIndex(prefScore_PPEItemsWornTypes, index);
    }

    /// <summary>
    /// Read, set one element to true, write back, on the per-type key only, so Score_PPEItemsWorn
    /// is untouched.
    /// </summary>
    public static void SetPPEItemsWorn(InventoryType type)
    {
        int index = (int)type;

        bool[] arr = PlayerPrefsX.GetBoolArray(prefScore_PPEItemsWornTypes);

        arr[index] = true;
        SetBoolArrayValue(prefScore_PPEItemsWornTypes, arr);
    }

    // bool[] Score_InventoryReturned
    private static string prefScore_InventoryReturned = "Score_InventoryReturned";

    /// <summary>
    /// The returned flags use their own array and the same enum-to-position mapping as the
    /// collected flags, so a type can be collected without being returned, and the reverse.
    /// </summary>
    public static bool IsInventoryReturned(InventoryType type)
    {
        int index = (int)type;
        return GetBoolArrayIndex(prefScore_InventoryReturned, index);
    }

    /// <summary>
    /// Marks one type returned. The aggregate Score_AllPPEReturned is a separate bool that this
    /// method does not update.
    /// </summary>
    public static void SetInventoryReturned(InventoryType type)
    {
        int index = (int)type;

        bool[] arr = PlayerPrefsX.GetBoolArray(prefScore_InventoryReturned);

        arr[index] = true;
        SetBoolArrayValue(prefScore_InventoryReturned, arr);
    }

    private static string prefScore_GoToStorageRoom = "Score_GoToStorageRoom";
    public static bool Score_GoToStorageRoom
    {
        set
        {
            SetBoolValue(prefScore_GoToStorageRoom, value);
        }

        get
        {
            return GetBoolValue(prefScore_GoToStorageRoom);
        }
    }

    private static string prefScore_LockStorageRoom = "Score_LockStorageRoom";
    public static bool Score_LockStorageRoom
    {
        set
        {
            SetBoolValue(prefScore_LockStorageRoom, value);
        }

        get
        {
            return GetBoolValue(prefScore_LockStorageRoom);
        }
    }

    private static string prefScore_PutLadder = "Score_PutLadder";
    public static bool Score_PutLadder
    {
        set
        {
            SetBoolValue(prefScore_PutLadder, value);
        }

        get
        {
            return GetBoolValue(prefScore_PutLadder);
        }
    }

    private static string prefScore_PushAlarm = "Score_PushAlarm";
    public static bool Score_PushAlarm
    {
        set
        {
            SetBoolValue(prefScore_PushAlarm, value);
        }

        get
        {
            return GetBoolValue(prefScore_PushAlarm);
        }
    }

    private static string prefScore_MusterPanel = "Score_MusterPanel";
    public static bool Score_MusterPanel
    {
        set
        {
            SetBoolValue(prefScore_MusterPanel, value);
        }

        get
        {
            return GetBoolValue(prefScore_MusterPanel);
        }
    }

    private static string prefScore_LifeboatDrill = "Score_LIfeboatDrill";
    public static bool Score_LifeboatDrill
    {
        set
        {
            SetBoolValue(prefScore_LifeboatDrill, value);
        }

        get
        {
            return GetBoolValue(prefScore_LifeboatDrill);
        }
    }

    private static string prefScore_LifeJacket = "Score_LifeJacket";
    public static bool Score_LifeJacket
    {
        set
        {
            SetBoolValue(prefScore_LifeJacket, value);
        }

        get
        {
            return GetBoolValue(prefScore_LifeJacket);
        }
    }

    private static string prefScore_EPIRB = "Score_EPIRB";
    public static bool Score_EPIRB
    {
        set
        {
            SetBoolValue(prefScore_EPIRB, value);
        }

        get
        {
            return GetBoolValue(prefScore_EPIRB);
        }
    }

    private static string prefScore_LifeJacketReturn = "Score_LifeJacketReturn";
    public static bool Score_LifeJacketReturn
    {
        set
        {
            SetBoolValue(prefScore_LifeJacketReturn, value);
        }

        get
        {
            return GetBoolValue(prefScore_LifeJacketReturn);
        }
    }

    private static string prefScore_EPIRBReturn = "Score_EPIRBReturn";
    public static bool Score_EPIRBReturn
    {
        set
        {
            SetBoolValue(prefScore_EPIRBReturn, value);
        }

        get
        {
            return GetBoolValue(prefScore_EPIRBReturn);
        }
    }

    private static string prefScore_UseEmergencyStairs = "Score_UseEmergencyStairs";
    public static bool Score_UseEmergencyStairs
    {
        set
        {
            SetBoolValue(prefScore_UseEmergencyStairs, value);
        }

        get
        {
            return GetBoolValue(prefScore_UseEmergencyStairs);
        }
    }

    private static string prefScore_PassedPSC = "Score_PassedPSC";
    public static bool Score_PassedPSC
    {
        set
        {
            SetBoolValue(prefScore_PassedPSC, value);
        }

        get
        {
            return GetBoolValue(prefScore_PassedPSC);
        }
    }

    private static string prefScore_SwapAlcoholBottle = "Score_SwapAlcoholBottle";
    public static bool Score_SwapAlcoholBottle
    {
        set
        {
            SetBoolValue(prefScore_SwapAlcoholBottle, value);
        }

        get
        {
            return GetBoolValue(prefScore_SwapAlcoholBottle);
        }
    }

    private static string prefScore_EntryPermitSigned = "Score_EntryPermitSigned";
    public static bool Score_EntryPermitSigned
    {
        set
        {
            SetBoolValue(prefScore_EntryPermitSigned, value);
        }

        get
        {
            return GetBoolValue(prefScore_EntryPermitSigned);
        }
    }

    private static string prefScore_FreezerAlarmOn = "Score_FreezerAlarmOn";
    public static bool Score_FreezerAlarmOn
    {
        set
        {
            SetBoolValue(prefScore_FreezerAlarmOn, value);
        }

        get
        {
            return GetBoolValue(prefScore_FreezerAlarmOn);
        }
    }

    private static string prefScore_FreezerWearJacket = "Score_FreezerWearJacket";
    public static bool Score_FreezerWearJacket
    {
        set
        {
            SetBoolValue(prefScore_FreezerWearJacket, value);
        }

        get
        {
            return GetBoolValue(prefScore_FreezerWearJacket);
        }
    }

    private static string prefScore_SmellWater = "Score_SmellWater";
    public static bool Score_SmellWater
    {
        set
        {
            SetBoolValue(prefScore_SmellWater, value);
        }

        get
        {
            return GetBoolValue(prefScore_SmellWater);
        }
    }

    private static string prefScore_SmellChemical = "Score_SmellChemical";
    public static bool Score_SmellChemical
    {
        set
        {
            SetBoolValue(prefScore_SmellChemical, value);
        }

        get
        {
            return GetBoolValue(prefScore_SmellChemical);
        }
    }

    private static string prefScore_DisposeChemical = "Score_DisposeChemical";
    public static bool Score_DisposeChemical
    {
        set
        {
            SetBoolValue(prefScore_DisposeChemical, value);
        }

        get
        {
            return GetBoolValue(prefScore_DisposeChemical);
        }
    }

    private static string prefScore_MainDeckPPE = "Score_MainDeckPPE";
    public static bool Score_MainDeckPPE
    {
        set
        {
            SetBoolValue(prefScore_MainDeckPPE, value);
        }

        get
        {
            return GetBoolValue(prefScore_MainDeckPPE);
        }
    }

    private static string prefScore_ConvinceCE = "Score_ConvinceCE";
    public static bool Score_ConvinceCE
    {
        set
        {
            SetBoolValue(prefScore_ConvinceCE, value);
        }

        get
        {
            return GetBoolValue(prefScore_ConvinceCE);
        }
    }

    private static string prefScore_SwitchedOnFirePump = "Score_SwitchedOnFirePump";
    public static bool Score_SwitchedOnFirePump
    {
        set
        {
            SetBoolValue(prefScore_SwitchedOnFirePump, value);
        }

        get
        {
            return GetBoolValue(prefScore_SwitchedOnFirePump);
        }
    }

    private static string prefScore_PutOrangePylon = "Score_PutOrangePylon";
    public static bool Score_PutOrangePylon
    {
        set
        {
            SetBoolValue(prefScore_PutOrangePylon, value);
        }

        get
        {
            return GetBoolValue(prefScore_PutOrangePylon);
        }
    }

    private static string prefScore_PutOrangePylonBallastTank = "Score_PutOrangePylonBallastTank";
    public static bool Score_PutOrangePylonBallastTank
    {
        set
        {
            SetBoolValue(prefScore_PutOrangePylonBallastTank, value);
        }

        get
        {
            return GetBoolValue(prefScore_PutOrangePylonBallastTank);
        }
    }

    private static string prefScore_CleanLeakedOil = "Score_CleanLeakedOil";
    public static bool Score_CleanLeakedOil
    {
        set
        {
            SetBoolValue(prefScore_CleanLeakedOil, value);
        }

        get
        {
            return GetBoolValue(prefScore_CleanLeakedOil);
        }
    }

    private static string prefScore_TightenedValve = "Score_TightenedValve";
    public static bool Score_TightenedValve
    {
        set
        {
            SetBoolValue(prefScore_TightenedValve, value);
        }

        get
        {
            return GetBoolValue(prefScore_TightenedValve);
        }
    }

    private static string prefScore_HatchClose = "Score_HatchClose";
    public static bool Score_HatchClose
    {
        set
        {
            SetBoolValue(prefScore_HatchClose, value);
        }

        get
        {
            return GetBoolValue(prefScore_HatchClose);
        }
    }

    private static string prefScore_UseDetectorTop = "Score_UseDetectorTop";
    public static bool Score_UseDetectorTop
    {
        set
        {
            SetBoolValue(prefScore_UseDetectorTop, value);
        }

        get
        {
            return GetBoolValue(prefScore_UseDetectorTop);
        }
    }

    private static string prefScore_UseDetectorBottom = "Score_UseDetectorBottom";
    public static bool Score_UseDetectorBottom
    {
        set
        {
            SetBoolValue(prefScore_UseDetectorBottom, value);
        }

        get
        {
            return GetBoolValue(prefScore_UseDetectorBottom);
        }
    }

    private static string prefScore_UseGasFreeingFan = "Score_UseGasFreeingFan";
    public static bool Score_UseGasFreeingFan
    {
        set
        {
            SetBoolValue(prefScore_UseGasFreeingFan, value);
        }

        get
        {
            return GetBoolValue(prefScore_UseGasFreeingFan);
        }
    }

    private static string prefScore_SwitchFirepumpOn = "Score_SwitchFirepumpOn";
    public static bool Score_SwitchFirepumpOn
    {
        set
        {
            SetBoolValue(prefScore_SwitchFirepumpOn, value);
        }

        get
        {
            return GetBoolValue(prefScore_SwitchFirepumpOn);
        }
    }

    private static string prefScore_SwitchFirepumpOff = "Score_SwitchFirepumpOff";
    public static bool Score_SwitchFirepumpOff
    {
        set
        {
            SetBoolValue(prefScore_SwitchFirepumpOff, value);
        }

        get
        {
            return GetBoolValue(prefScore_SwitchFirepumpOff);
        }
    }

    private static string prefScore_UseFirehose = "Score_UseFirehose";
    public static bool Score_UseFirehose
    {
        set
        {
            SetBoolValue(prefScore_UseFirehose, value);
        }

        get
        {
            return GetBoolValue(prefScore_UseFirehose);
        }
    }

    private static string prefScore_WearBallastTankItems = "Score_WearBallastTankItems";
    public static bool Score_WearBallastTankItems
    {
        set
        {
            SetBoolValue(prefScore_WearBallastTankItems, value);
        }

        get
        {
            return GetBoolValue(prefScore_WearBallastTankItems);
        }
    }

    private static string prefScore_CollectToolkit = "Score_CollectToolkit";
    public static bool Score_CollectToolkit
    {
        set
        {
            SetBoolValue(prefScore_CollectToolkit, value);
        }

        get
        {
            return GetBoolValue(prefScore_CollectToolkit);
        }
    }

    private static string prefScore_FixGangway = "Score_FixGangway";
    public static bool Score_FixGangway
    {
        set
        {
            SetBoolValue(prefScore_FixGangway, value);
        }

        get
        {
            return GetBoolValue(prefScore_FixGangway);
        }
    }

    private static string prefScore_FixNet = "Score_FixNet";
    public static bool Score_FixNet
    {
        set
        {
            SetBoolValue(prefScore_FixNet, value);
        }

        get
        {
            return GetBoolValue(prefScore_FixNet);
        }
    }

    private static string prefScore_AllPPEReturned = "Score_AllPPEReturned";
    public static bool Score_AllPPEReturned
    {
        set
        {
            SetBoolValue(prefScore_AllPPEReturned, value);
        }

        get
        {
            return GetBoolValue(prefScore_AllPPEReturned);
        }
    }


    private static string prefScore_CollectCondom = "Score_CollectCondom";
    public static bool Score_CollectCondom
    {
        set
        {
            SetBoolValue(prefScore_CollectCondom, value);
        }

        get
        {
            return GetBoolValue(prefScore_CollectCondom);
        }
    }

    private static string prefScore_EmergencyMusterStationSigned = "Score_EmergencyMusterStationSigned";
    public static bool Score_EmergencyMusterStationSigned
    {
        set
        {
            SetBoolValue(prefScore_EmergencyMusterStationSigned, value);
        }

        get
        {
            return GetBoolValue(prefScore_EmergencyMusterStationSigned);
        }
    }

    private static string prefScore_EmergencyLifeJacket = "Score_EmergencyLifeJacket";
    public static bool Score_EmergencyLifeJacket
    {
        set
        {
            SetBoolValue(prefScore_EmergencyLifeJacket, value);
        }

        get
        {
            return GetBoolValue(prefScore_EmergencyLifeJacket);
        }
    }

    private static string prefScore_EmergencyEPIRB = "Score_EmergencyEPIRB";
    public static bool Score_EmergencyEPIRB
    {
        set
        {
            SetBoolValue(prefScore_EmergencyEPIRB, value);
        }

        get
        {
            return GetBoolValue(prefScore_EmergencyEPIRB);
        }
    }

    private static string prefScore_EmergencyLifeJacketReturn = "Score_EmergencyLifeJacketReturn";
    public static bool Score_EmergencyLifeJacketReturn
    {
        set
        {
            SetBoolValue(prefScore_EmergencyLifeJacketReturn, value);
        }

        get
        {
            return GetBoolValue(prefScore_EmergencyLifeJacketReturn);
        }
    }

    private static string prefScore_EmergencyEPIRBReturn = "Score_EmergencyEPIRBReturn";
    public static bool Score_EmergencyEPIRBReturn
    {
        set
        {
            SetBoolValue(prefScore_EmergencyEPIRBReturn, value);
        }

        get
        {
            return GetBoolValue(prefScore_EmergencyEPIRBReturn);
        }
    }

    private static string prefScore_ProtectionBrought = "Score_ProtectionBrought";
    public static bool Score_ProtectionBrought
    {
        set
        {
            SetBoolValue(prefScore_ProtectionBrought, value);
        }

        get
        {
            return GetBoolValue(prefScore_ProtectionBrought);
        }
    }
    #endregion

    #region CampaignFlags
    private static string prefGameFinished = "GameFinished";
    /// <summary>
    /// A bool of its own. It is independent of CampaignCompleted, which is stored under a different
    /// key, and it is not written by ClearSavedData, so after a wipe it reads as an unstored key.
    /// </summary>
    public static bool GameFinished
    {
        set
        {
            SetBoolValue(prefGameFinished, value);
        }

        get
        {
            return GetBoolValue(prefGameFinished);
        }
    }

    private static string prefScene02_DialogShowed_Door01 = "Scene02_DialogShowed_Door01";
    /// <summary>
    /// The Scene02 door dialog flags are one key per door, so showing one door's dialog does not
    /// mark the other door's dialog.
    /// </summary>
    public static bool Scene02_DialogShowed_Door01
    {
        set
        {
            SetBoolValue(prefScene02_DialogShowed_Door01, value);
        }

        get
        {
            return GetBoolValue(prefScene02_DialogShowed_Door01);
        }
    }

    private static string prefScene02_DialogShowed_Door02 = "Scene02_DialogShowed_Door02";
    public static bool Scene02_DialogShowed_Door02
    {
        set
        {
            SetBoolValue(prefScene02_DialogShowed_Door02, value);
        }

        get
        {
            return GetBoolValue(prefScene02_DialogShowed_Door02);
        }
    }

    private static string prefDialogShowed_Tutorials = "DialogShowed_Tutorials";
    /// <summary>
    /// Lost on every ClearSavedData, so tutorial dialogs gated on this flag are treated as not
    /// shown after a wipe.
    /// </summary>
    public static bool DialogShowed_Tutorials
    {
        set
        {
            SetBoolValue(prefDialogShowed_Tutorials, value);
        }

        get
        {
            return GetBoolValue(prefDialogShowed_Tutorials);
        }
    }
    #endregion

    #region Settings
    private static string prefMuteMusic = " MuteMusic";
    /// <summary>
    /// The mute flags and volumes are independent keys. Muting does not change the stored volume,
    /// and ClearSavedData writes the volumes but not the mute flags.
    /// </summary>
    public static bool MuteMusic
    {
        set
        {
            SetBoolValue(prefMuteMusic, value);
        }

        get
        {
            return GetBoolValue(prefMuteMusic);
        }
    }

    private static string prefMuteSFX = " MuteSFX";
    public static bool MuteSFX
    {
        set
        {
            SetBoolValue(prefMuteSFX, value);
        }

        get
        {
            return GetBoolValue(prefMuteSFX);
        }
    }

    private static string prefVolumeSFX = " VolumeSFX";
    /// <summary>
    /// The float is stored as passed, with no clamping in this class. ClearSavedData starts it at
    /// 1.0.
    /// </summary>
    public static float VolumeSFX
    {
        set
        {
            SetFloatValue(prefVolumeSFX, value);
        }

        get
        {
            return GetFloatValue(prefVolumeSFX);
        }
    }


    private static string prefVolumeMusic = " VolumeMusic";
    /// <summary>
    /// ClearSavedData starts this at 0.5, half of the SFX starting value.
    /// </summary>
    public static float VolumeMusic
    {
        set
        {
            SetFloatValue(prefVolumeMusic, value);
        }

        get
        {
            return GetFloatValue(prefVolumeMusic);
        }
    }
    #endregion

    #region Player & TotalGameData
    /// <summary>
    /// The key for the serialized inventory array. ResetInventoryItems gives it 35 slots, and a
    /// null or empty slot means free.
    /// </summary>
    private static string prefInventoryItems = "InventoryItems";
    private static string prefCurInventoryNum = "CurInventoryNum";
    /// <summary>
    /// Kept apart from the inventory array. AddToInventory, RemoveFromInventory and the other list
    /// methods neither read nor change it, so callers keep it in step themselves.
    /// </summary>
    public static int CurInventoryNum
    {
        set
        {
            SetIntValue(prefCurInventoryNum, value);
        }

        get
        {
            return GetIntValue(prefCurInventoryNum);
        }
    }

    /// <summary>
    /// The key for the waste item array. It uses the same layout as the inventory, 35 slots from
    /// ResetWasteItems with empty meaning free.
    /// </summary>
    private static string prefWasteItems = "WasteItems";
    private static string prefNumTimesTalkedToCE = "NumTimesTalkedToCE";
    /// <summary>
    /// A caller-maintained counter. Talking state flags such as SeenCE and Score_ConvinceCE are
    /// separate keys that it does not update.
    /// </summary>
    public static int NumTimesTalkedToCE
    {
        set
        {
            SetIntValue(prefNumTimesTalkedToCE, value);
        }

        get
        {
            return GetIntValue(prefNumTimesTalkedToCE);
        }
    }

    #region Facebook
    /// <summary>
    /// ClearSavedData wipes the Facebook fields and does not restore them, unlike the AldaRex
    /// account.
    /// </summary>
    private static string prefFacebookID = "FacebookID";
    public static string FacebookID
    {
        set
        {
            SetStringValue(prefFacebookID, value);
        }

        get
        {
            return GetStringValue(prefFacebookID);
        }
    }

    private static string prefFBLoggedIn = " FBLoggedIn";
    /// <summary>
    /// A bool stored apart from the token strings. Setting it false does not clear FacebookID or
    /// any access token.
    /// </summary>
    public static bool FBLoggedIn
    {
        set
        {
            SetBoolValue(prefFBLoggedIn, value);
        }

        get
        {
            return GetBoolValue(prefFBLoggedIn);
        }
    }

    private static string prefAccessTokenPublishExpiresAt = "AccessTokenPublishExpiresAt";
    /// <summary>
    /// The expiry values are stored as strings. Nothing in this class parses or compares them with
    /// the current time, so expiry checks happen in the caller.
    /// </summary>
    public static string AccessTokenPublishExpiresAt
    {
        set
        {
            SetStringValue(prefAccessTokenPublishExpiresAt, value);
        }

        get
        {
            return GetStringValue(prefAccessTokenPublishExpiresAt);
        }
    }

    private static string prefAccessTokenExpiresAt = "AccessTokenExpiresAt";
    public static string AccessTokenExpiresAt
    {
        set
        {
            SetStringValue(prefAccessTokenExpiresAt, value);
        }

        get
        {
            return GetStringValue(prefAccessTokenExpiresAt);
        }
    }

    private static string prefAccessTokenPublish = "AccessTokenPublish";
    /// <summary>
    /// The publish token and the plain AccessToken below are separate keys, each overwritten whole
    /// on set.
    /// </summary>
    public static string AccessTokenPublish
    {
        set
        {
            SetStringValue(prefAccessTokenPublish, value);
        }

        get
        {
            return GetStringValue(prefAccessTokenPublish);
        }
    }

    private static string prefAccessToken = "AccessToken";
    public static string AccessToken
    {
        set
        {
            SetStringValue(prefAccessToken, value);
        }

        get
        {
            return GetStringValue(prefAccessToken);
        }
    }

    private static string prefFBInviteFriends = "FBInviteFriends";
    /// <summary>
    /// A bool with no starting value written by ClearSavedData, unlike FBAutoPost, which the wipe
    /// sets to true.
    /// </summary>
    public static bool FBInviteFriends
    {
        set
        {
            SetBoolValue(prefFBInviteFriends, value);
        }

        get
        {
            return GetBoolValue(prefFBInviteFriends);
        }
    }

    private static string prefFBAutoPost = "FBAutoPost";
    /// <summary>
    /// Set to true by ClearSavedData, so a fresh profile starts with auto-posting on until a caller
    /// turns it off.
    /// </summary>
    public static bool FBAutoPost
    {
        set
        {
            SetBoolValue(prefFBAutoPost, value);
        }

        get
        {
            return GetBoolValue(prefFBAutoPost);
        }
    }

    #endregion

    private static string prefTotalTimePlayed = "TotalTimePlayed";
    /// <summary>
    /// A float total that the wipe keeps: ClearSavedData reads it before DeleteAll and writes it
    /// back afterwards. Adding play time is up to the caller.
    /// </summary>
    public static float TotalTimePlayed
    {
        set
        {
            SetFloatValue(prefTotalTimePlayed, value);
        }

        get
        {
            return GetFloatValue(prefTotalTimePlayed);
        }
    }

    private static string prefTotalTimeTaken = "TotalTimeTaken";
    /// <summary>
    /// Unlike TotalTimePlayed, this total is not saved across ClearSavedData and is lost on every
    /// wipe.
    /// </summary>
    public static float TotalTimeTaken
    {
        set
        {
            SetFloatValue(prefTotalTimeTaken, value);
        }

        get
        {
            return GetFloatValue(prefTotalTimeTaken);
        }
    }

    private static string prefNumTimeWon = "NumTimeWon";
    /// <summary>
    /// Kept by ClearSavedData and written back again by ResetLevelData, so it is the one counter
    /// here that survives both reset paths twice over.
    /// </summary>
    public static int NumTimeWon
    {
        set
        {
            SetIntValue(prefNumTimeWon, value);
        }

        get
        {
            return GetIntValue(prefNumTimeWon);
        }
    }

    private static string prefNumTimeDeath = "NumTimeDeath";
    /// <summary>
    /// The death count and the two failure counts below are lost on a wipe. Nothing here increments
    /// them, and callers compute and set new values.
    /// </summary>
    public static int NumTimeDeath
    {
        set
        {
            SetIntValue(prefNumTimeDeath, value);
        }

        get
        {
            return GetIntValue(prefNumTimeDeath);
        }
    }

    private static string prefNumTimeComplianceFailed = "NumTimeComplianceFailed";
    /// <summary>
    /// A counter of its own. Setting CompliancePoints to any value, including zero, does not change
    /// this count.
    /// </summary>
    public static int NumTimeComplianceFailed
    {
        set
        {
            SetIntValue(prefNumTimeComplianceFailed, value);
        }

        get
        {
            return GetIntValue(prefNumTimeComplianceFailed);
        }
    }

    private static string prefNumTimeReputationFailed = "NumTimeReputationFailed";
    /// <summary>
    /// Kept apart from ReputationPoints in the same way, and updated only by explicit calls to its
    /// setter.
    /// </summary>
    public static int NumTimeReputationFailed
    {
        set
        {
            SetIntValue(prefNumTimeReputationFailed, value);
        }

        get
        {
            return GetIntValue(prefNumTimeReputationFailed);
        }
    }

    /// <summary>
    /// This key is declared apart from its HealthLow property further down, and both use this same
    /// string.
    /// </summary>
    private static string prefHealthLow = "HealthLow";

    private static string prefHealthPoints = "HealthPoints";
    /// <summary>
    /// ClearSavedData starts this at 5. The setter stores any int without clamping, so the range is
    /// kept by callers.
    /// </summary>
    public static int HealthPoints
    {
        set
        {
            SetIntValue(prefHealthPoints, value);
        }

        get
        {
            return GetIntValue(prefHealthPoints);
        }
    }

    private static string prefIsNewLevel = "IsNewLevel";
    /// <summary>
    /// ClearSavedData sets this to true, so the first level load after a wipe sees a new level.
    /// </summary>
    public static bool IsNewLevel
    {
        set
        {
            SetBoolValue(prefIsNewLevel, value);
        }

        get
        {
            return GetBoolValue(prefIsNewLevel);
        }
    }

    /// <summary>
    /// A bool of its own, not computed from HealthPoints. Dropping HealthPoints to a low number
    /// does not set it, and callers must keep the two consistent.
    /// </summary>
    public static bool HealthLow
    {
        set
        {
            SetBoolValue(prefHealthLow, value);
        }

        get
        {
            return GetBoolValue(prefHealthLow);
        }
    }

    private static string prefCompliancePoints = "CompliancePoints";
    /// <summary>
    /// Starts at 5 after ClearSavedData, the same as ReputationPoints and HealthPoints. Values are
    /// stored as given.
    /// </summary>
    public static int CompliancePoints
    {
        set
        {
            SetIntValue(prefCompliancePoints, value);
        }

        get
        {
            return GetIntValue(prefCompliancePoints);
        }
    }

    private static string prefReputationPoints = "ReputationPoints";
    /// <summary>
    /// Starts at 5 after a wipe. There is no lower or upper bound in this class.
    /// </summary>
    public static int ReputationPoints
    {
        set
        {
            SetIntValue(prefReputationPoints, value);
        }

        get
        {
            return GetIntValue(prefReputationPoints);
        }
    }
    #endregion

    #region Story
    private static string prefTalkedToInspector = "TalkedToInspector";
    /// <summary>
    /// The Story flags are one-key bools that are lost on a wipe. None of them sets a matching
    /// Score_ flag.
    /// </summary>
    public static bool TalkedToInspector
    {
        set
        {
            SetBoolValue(prefTalkedToInspector, value);
        }

        get
        {
            return GetBoolValue(prefTalkedToInspector);
        }
    }

    private static string prefPSCExamPassed = "PSCExamPassed";
    /// <summary>
    /// Independent of Score_PassedPSC and of InspectorPassed, each of which uses its own key.
    /// </summary>
    public static bool PSCExamPassed
    {
        set
        {
            SetBoolValue(prefPSCExamPassed, value);
        }

        get
        {
            return GetBoolValue(prefPSCExamPassed);
        }
    }

    private static string prefAlcoholSwapped = "AlcoholSwapped";
    /// <summary>
    /// A story-state key that is separate from Score_SwapAlcoholBottle and from AlcoholThrown, so
    /// each must be set where it applies.
    /// </summary>
    public static bool AlcoholSwapped
    {
        set
        {
            SetBoolValue(prefAlcoholSwapped, value);
        }

        get
        {
            return GetBoolValue(prefAlcoholSwapped);
        }
    }

    private static string prefCaptainWokeup = "CaptainWokeup";
    public static bool CaptainWokeup
    {
        set
        {
            SetBoolValue(prefCaptainWokeup, value);
        }

        get
        {
            return GetBoolValue(prefCaptainWokeup);
        }
    }

    private static string prefApprovalLetterReceived = "ApprovalLetterReceived";
    /// <summary>
    /// A plain bool with no related counter. It stays set until ClearSavedData wipes it.
    /// </summary>
    public static bool ApprovalLetterReceived
    {
        set
        {
            SetBoolValue(prefApprovalLetterReceived, value);
        }

        get
        {
            return GetBoolValue(prefApprovalLetterReceived);
        }
    }

    private static string prefPornReportedToCaptain = "PornReportedToCaptain";
    public static bool PornReportedToCaptain
    {
        set
        {
            SetBoolValue(prefPornReportedToCaptain, value);
        }

        get
        {
            return GetBoolValue(prefPornReportedToCaptain);
        }
    }
    #endregion

    // Ingame Boolean flags
    #region In-game Flags
    private static string prefCEBoilerSuitOn = "CEBoilerSuitOn";
    /// <summary>
    /// The in-game flags record what is worn, used or seen in the current run. Each is a separate
    /// key, and all are cleared by ClearSavedData's DeleteAll without being given defaults.
    /// </summary>
    public static bool CEBoilerSuitOn
    {
        set
        {
            SetBoolValue(prefCEBoilerSuitOn, value);
        }

        get
        {
            return GetBoolValue(prefCEBoilerSuitOn);
        }
    }

    private static string prefBoilerSuitOn = "BoilerSuitOn";
    /// <summary>
    /// Distinct from CEBoilerSuitOn above, which uses another key, so the two can hold different
    /// values.
    /// </summary>
    public static bool BoilerSuitOn
    {
        set
        {
            SetBoolValue(prefBoilerSuitOn, value);
        }

        get
        {
            return GetBoolValue(prefBoilerSuitOn);
        }
    }

    private static string prefLifejacketOn = "LifejacketOn";
    /// <summary>
    /// Independent of Score_LifeJacket and Score_EmergencyLifeJacket. Wearing the jacket does not
    /// by itself award either score flag.
    /// </summary>
    public static bool LifejacketOn
    {
        set
        {
            SetBoolValue(prefLifejacketOn, value);
        }

        get
        {
            return GetBoolValue(prefLifejacketOn);
        }
    }

    private static string prefFreezerWearOn = "FreezerWearOn";
    public static bool FreezerWearOn
    {
        set
        {
            SetBoolValue(prefFreezerWearOn, value);
        }

        get
        {
            return GetBoolValue(prefFreezerWearOn);
        }
    }

    private static string prefGlovesOn = "GlovesOn";
    public static bool GlovesOn
    {
        set
        {
            SetBoolValue(prefGlovesOn, value);
        }

        get
        {
            return GetBoolValue(prefGlovesOn);
        }
    }

    private static string prefSafetyHatOn = "SafetyHatOn";
    public static bool SafetyHatOn
    {
        set
        {
            SetBoolValue(prefSafetyHatOn, value);
        }

        get
        {
            return GetBoolValue(prefSafetyHatOn);
        }
    }

    private static string prefSafetyGlassesOn = "SafetyGlassesOn";
    public static bool SafetyGlassesOn
    {
        set
        {
            SetBoolValue(prefSafetyGlassesOn, value);
        }

        get
        {
            return GetBoolValue(prefSafetyGlassesOn);
        }
    }

    private static string prefSafetyShoesOn = "SafetyShoesOn";
    public static bool SafetyShoesOn
    {
        set
        {
            SetBoolValue(prefSafetyShoesOn, value);
        }

        get
        {
            return GetBoolValue(prefSafetyShoesOn);
        }
    }

    private static string prefSafetyHarnessOn = "SafetyHarnessOn";
    public static bool SafetyHarnessOn
    {
        set
        {
            SetBoolValue(prefSafetyHarnessOn, value);
        }

        get
        {
            return GetBoolValue(prefSafetyHarnessOn);
        }
    }

    private static string prefEarMuffsOn = "EarMuffsOn";
    public static bool EarMuffsOn
    {
        set
        {
            SetBoolValue(prefEarMuffsOn, value);
        }

        get
        {
            return GetBoolValue(prefEarMuffsOn);
        }
    }

    private static string prefTorchLightOn = "TorchLightOn";
    /// <summary>
    /// Equipment on/off flags like this one are written as given. Nothing here enforces that an
    /// item was collected before it is switched on.
    /// </summary>
    public static bool TorchLightOn
    {
        set
        {
            SetBoolValue(prefTorchLightOn, value);
        }

        get
        {
            return GetBoolValue(prefTorchLightOn);
        }
    }

    private static string prefWalkieTalkieOn = "WalkieTalkieOn";
    public static bool WalkieTalkieOn
    {
        set
        {
            SetBoolValue(prefWalkieTalkieOn, value);
        }

        get
        {
            return GetBoolValue(prefWalkieTalkieOn);
        }
    }

    private static string prefSeenBallastTank = "SeenBallastTank";
    /// <summary>
    /// A seen-flag that only goes false again through a wipe, since no reset method here touches
    /// it.
    /// </summary>
    public static bool SeenBallastTank
    {
        set
        {
            SetBoolValue(prefSeenBallastTank, value);
        }

        get
        {
            return GetBoolValue(prefSeenBallastTank);
        }
    }

    private static string prefSeenCE = "SeenCE";
    public static bool SeenCE
    {
        set
        {
            SetBoolValue(prefSeenCE, value);
        }

        get
        {
            return GetBoolValue(prefSeenCE);
        }
    }

    private static string prefTalkedToCaptain = "TalkedToCaptain";
    public static bool TalkedToCaptain
    {
        set
        {
            SetBoolValue(prefTalkedToCaptain, value);
        }

        get
        {
            return GetBoolValue(prefTalkedToCaptain);
        }
    }

    private static string prefEngineControlOn = "EngineControlOn";
    /// <summary>
    /// Separate from PumpOn below. Neither setter changes the other flag.
    /// </summary>
    public static bool EngineControlOn
    {
        set
        {
            SetBoolValue(prefEngineControlOn, value);
        }

        get
        {
            return GetBoolValue(prefEngineControlOn);
        }
    }

    private static string prefPumpOn = "PumpOn";
    public static bool PumpOn
    {
        set
        {
            SetBoolValue(prefPumpOn, value);
        }

        get
        {
            return GetBoolValue(prefPumpOn);
        }
    }

    private static string prefOrangePylonUsed = "OrangePylonUsed";
    /// <summary>
    /// The general pylon flag and the ballast tank pylon flag below are separate keys, each paired
    /// with its own Score_ flag that must be set on its own.
    /// </summary>
    public static bool OrangePylonUsed
    {
        set
        {
            SetBoolValue(prefOrangePylonUsed, value);
        }

        get
        {
            return GetBoolValue(prefOrangePylonUsed);
        }
    }

    private static string prefOrangePylonUsedBallastTank = "OrangePylonUsedBallastTank";
    public static bool OrangePylonUsedBallastTank
    {
        set
        {
            SetBoolValue(prefOrangePylonUsedBallastTank, value);
        }

        get
        {
            return GetBoolValue(prefOrangePylonUsedBallastTank);
        }
    }

    private static string prefTowelUsed = "TowelUsed";
    public static bool TowelUsed
    {
        set
        {
            SetBoolValue(prefTowelUsed, value);
        }

        get
        {
            return GetBoolValue(prefTowelUsed);
        }
    }

    private static string prefFirstTimeLadderUsed = "FirstTimeLadderUsed";
    /// <summary>
    /// The first-use flag and LadderUsed are separate keys, so a caller can tell a first use from
    /// later ones by reading this flag before it sets it.
    /// </summary>
    public static bool FirstTimeLadderUsed
    {
        set
        {
            SetBoolValue(prefFirstTimeLadderUsed, value);
        }

        get
        {
            return GetBoolValue(prefFirstTimeLadderUsed);
        }
    }

    private static string prefLadderUsed = "LadderUsed";
    public static bool LadderUsed
    {
        set
        {
            SetBoolValue(prefLadderUsed, value);
        }

        get
        {
            return GetBoolValue(prefLadderUsed);
        }
    }

    private static string prefFirehoseUsed = "FirehoseUsed";
    public static bool FirehoseUsed
    {
        set
        {
            SetBoolValue(prefFirehoseUsed, value);
        }

        get
        {
            return GetBoolValue(prefFirehoseUsed);
        }
    }

    private static string prefGasDetectorUsed = "GasDetectorUsed";
    public static bool GasDetectorUsed
    {
        set
        {
            SetBoolValue(prefGasDetectorUsed, value);
        }

        get
        {
            return GetBoolValue(prefGasDetectorUsed);
        }
    }

    private static string prefGasDetectorFreeTested = "GasDetectorFreeTested";
    /// <summary>
    /// Separate from GasDetectorUsed above and from FreedAllGases below, so each stage of the gas
    /// check is recorded on its own.
    /// </summary>
    public static bool GasDetectorFreeTested
    {
        set
        {
            SetBoolValue(prefGasDetectorFreeTested, value);
        }

        get
        {
            return GetBoolValue(prefGasDetectorFreeTested);
        }
    }


    private static string prefGasFreeingPanUsed = "GasFreeingPanUsed";
    public static bool GasFreeingPanUsed
    {
        set
        {
            SetBoolValue(prefGasFreeingPanUsed, value);
        }

        get
        {
            return GetBoolValue(prefGasFreeingPanUsed);
        }
    }

    private static string prefBallastTankOpened = "BallastTankOpened";
    /// <summary>
    /// A stored bool with no link to HatchClose or Score_HatchClose. Opening and closing are
    /// tracked under different keys.
    /// </summary>
    public static bool BallastTankOpened
    {
        set
        {
            SetBoolValue(prefBallastTankOpened, value);
        }

        get
        {
            return GetBoolValue(prefBallastTankOpened);
        }
    }

    private static string prefMooringStationFixed = "MooringStationFixed";
    public static bool MooringStationFixed
    {
        set
        {
            SetBoolValue(prefMooringStationFixed, value);
        }

        get
        {
            return GetBoolValue(prefMooringStationFixed);
        }
    }

    private static string prefLeakedOilCleaned = "LeakedOilCleaned";
    public static bool LeakedOilCleaned
    {
        set
        {
            SetBoolValue(prefLeakedOilCleaned, value);
        }

        get
        {
            return GetBoolValue(prefLeakedOilCleaned);
        }
    }

    private static string prefFreedAllGases = "FreedAllGases";
    public static bool FreedAllGases
    {
        set
        {
            SetBoolValue(prefFreedAllGases, value);
        }

        get
        {
            return GetBoolValue(prefFreedAllGases);
        }
    }

    private static string prefCampaignCompleted = "CampaignCompleted";
    /// <summary>
    /// Independent of GameFinished. Setting either one leaves the other unchanged.
    /// </summary>
    public static bool CampaignCompleted
    {
        set
        {
            SetBoolValue(prefCampaignCompleted, value);
        }

        get
        {
            return GetBoolValue(prefCampaignCompleted);
        }
    }

    private static string prefHintGiven = "HintGiven";
    public static bool HintGiven
    {
        set
        {
            SetBoolValue(prefHintGiven, value);
        }

        get
        {
            return GetBoolValue(prefHintGiven);
        }
    }

    private static string prefFeedbackGiven = "FeedbackGiven";
    /// <summary>
    /// A run flag wiped by ClearSavedData along with the others.
    /// </summary>
    public static bool FeedbackGiven
    {
        set
        {
            SetBoolValue(prefFeedbackGiven, value);
        }

        get
        {
            return GetBoolValue(prefFeedbackGiven);
        }
    }

    private static string prefDetailedAnalytics = "DetailedAnalytics";
    /// <summary>
    /// Stored as one string that is replaced whole on each set. Appending has to be done by the
    /// caller reading the old value first.
    /// </summary>
    public static string DetailedAnalytics
    {
        set
        {
            SetStringValue(prefDetailedAnalytics, value);
        }

        get
        {
            return GetStringValue(prefDetailedAnalytics);
        }
    }

    #region New
    private static string prefNickname = "Nickname";
    /// <summary>
    /// ResetLevelData reads this before the wipe and writes it back after, so it survives a level
    /// reset but not a direct ClearSavedData call.
    /// </summary>
    public static string Nickname
    {
        set
        {
            SetStringValue(prefNickname, value);
        }

        get
        {
            return GetStringValue(prefNickname);
        }
    }

    private static string prefNicknameEntered = "NicknameEntered";
    /// <summary>
    /// Not set by the Nickname setter. Callers mark entry explicitly, and ResetLevelData does not
    /// preserve this flag.
    /// </summary>
    public static bool NicknameEntered
    {
        set
        {
            SetBoolValue(prefNicknameEntered, value);
        }

        get
        {
            return GetBoolValue(prefNicknameEntered);
        }
    }

    private static string prefMusterPanelWrongNameEntered = "MusterPanelWrongNameEntered";
    /// <summary>
    /// The wrong-name and registered flags are separate keys, so a caller can record a wrong entry
    /// and a later successful registration side by side.
    /// </summary>
    public static bool MusterPanelWrongNameEntered
    {
        set
        {
            SetBoolValue(prefMusterPanelWrongNameEntered, value);
        }

        get
        {
            return GetBoolValue(prefMusterPanelWrongNameEntered);
        }
    }

    private static string prefMusterPanelRegistered = "MusterPanelRegistered";
    public static bool MusterPanelRegistered
    {
        set
        {
            SetBoolValue(prefMusterPanelRegistered, value);
        }

        get
        {
            return GetBoolValue(prefMusterPanelRegistered);
        }
    }

    private static string prefSmokeDrillCompleted = "SmokeDrillCompleted";
    /// <summary>
    /// Kept apart from SmokeActivated further down. Activating the smoke does not mark the drill
    /// completed.
    /// </summary>
    public static bool SmokeDrillCompleted
    {
        set
        {
            SetBoolValue(prefSmokeDrillCompleted, value);
        }

        get
        {
            return GetBoolValue(prefSmokeDrillCompleted);
        }
    }

    private static string prefLifeboatDrillFinished = "LifeboatDrillFinished";
    public static bool LifeboatDrillFinished
    {
        set
        {
            SetBoolValue(prefLifeboatDrillFinished, value);
        }

        get
        {
            return GetBoolValue(prefLifeboatDrillFinished);
        }
    }

    private static string prefElevatorFixed = "ElevatorFixed";
    /// <summary>
    /// A one-key bool that stays set until a wipe. CurElevatorIndex is a separate value with its
    /// own default of 1.
    /// </summary>
    public static bool ElevatorFixed
    {
        set
        {
            SetBoolValue(prefElevatorFixed, value);
        }

        get
        {
            return GetBoolValue(prefElevatorFixed);
        }
    }

    private static string prefFirstTimeShock = "FirstTimeShock";
    /// <summary>
    /// Separate from the NumElectricShock counter. The first shock does not increment the count
    /// here.
    /// </summary>
    public static bool FirstTimeShock
    {
        set
        {
            SetBoolValue(prefFirstTimeShock, value);
        }

        get
        {
            return GetBoolValue(prefFirstTimeShock);
        }
    }

    #region ElectricPanel
    private static string prefElectricPanelFixed = "ElectricPanelFixed";
    /// <summary>
    /// ResetWires sets this back to false together with the breakers and fuses, so a fixed panel
    /// can be redone.
    /// </summary>
    public static bool ElectricPanelFixed
    {
        set
        {
            SetBoolValue(prefElectricPanelFixed, value);
        }

        get
        {
            return GetBoolValue(prefElectricPanelFixed);
        }
    }

    #region ParticleLight
    private static string prefElectricPanelSeen = "ElectricPanelSeen";
    /// <summary>
    /// ResetWires does not touch this flag, so a panel that was seen stays seen after the wires are
    /// reset.
    /// </summary>
    public static bool ElectricPanelSeen
    {
        set
        {
            SetBoolValue(prefElectricPanelSeen, value);
        }

        get
        {
            return GetBoolValue(prefElectricPanelSeen);
        }
    }

    private static string prefBreakerBlueOn = "BreakerBlueOn";
    /// <summary>
    /// The three breakers and three fuses are all switched off by ResetWires and are not given
    /// values by ClearSavedData.
    /// </summary>
    public static bool BreakerBlueOn
    {
        set
        {
            SetBoolValue(prefBreakerBlueOn, value);
        }

        get
        {
            return GetBoolValue(prefBreakerBlueOn);
        }
    }

    private static string prefBreakerBrownOn = "BreakerBrownOn";
    public static bool BreakerBrownOn
    {
        set
        {
            SetBoolValue(prefBreakerBrownOn, value);
        }

        get
        {
            return GetBoolValue(prefBreakerBrownOn);
        }
    }

    private static string prefBreakerOrangeOn = "BreakerOrangeOn";
    public static bool BreakerOrangeOn
    {
        set
        {
            SetBoolValue(prefBreakerOrangeOn, value);
        }

        get
        {
            return GetBoolValue(prefBreakerOrangeOn);
        }
    }

    private static string prefFuseSmallOn = "FuseSmallOn";
    public static bool FuseSmallOn
    {
        set
        {
            SetBoolValue(prefFuseSmallOn, value);
        }

        get
        {
            return GetBoolValue(prefFuseSmallOn);
        }
    }

    private static string prefFuseBig01On = "FuseBig01On";
    public static bool FuseBig01On
    {
        set
        {
            SetBoolValue(prefFuseBig01On, value);
        }

        get
        {
            return GetBoolValue(prefFuseBig01On);
        }
    }

    private static string prefFuseBig02On = "FuseBig02On";
    public static bool FuseBig02On
    {
        set
        {
            SetBoolValue(prefFuseBig02On, value);
        }

        get
        {
            return GetBoolValue(prefFuseBig02On);
        }
    }

    private static string prefWireBlue = "WireBlue";
    /// <summary>
    /// The four wire flags are set to true by both ClearSavedData and ResetWires, so a fresh or
    /// reset panel starts with all four true.
    /// </summary>
    public static bool WireBlue
    {
        set
        {
            SetBoolValue(prefWireBlue, value);
        }

        get
        {
            return GetBoolValue(prefWireBlue);
        }
    }

    private static string prefWireGreen = "WireGreen";
    public static bool WireGreen
    {
        set
        {
            SetBoolValue(prefWireGreen, value);
        }

        get
        {
            return GetBoolValue(prefWireGreen);
        }
    }

    private static string prefWireYellow = "WireYellow";
    public static bool WireYellow
    {
        set
        {
            SetBoolValue(prefWireYellow, value);
        }

        get
        {
            return GetBoolValue(prefWireYellow);
        }
    }

    private static string prefWireRed = "WireRed";
    public static bool WireRed
    {
        set
        {
            SetBoolValue(prefWireRed, value);
        }

        get
        {
            return GetBoolValue(prefWireRed);
        }
    }
    #endregion

    #endregion

    private static string prefEntryPermitFormCollected = "EntryPermitFormCollected";
    private static string prefNearMissReportFormCollected = "NearMissReportFormCollected";

    private static string prefEntryPermitFormFilled = "EntryPermitFormFilled";
    /// <summary>
    /// Separate from Score_EntryPermitSigned. Filling the form and being scored for it are recorded
    /// as two writes.
    /// </summary>
    public static bool EntryPermitFormFilled
    {
        set
        {
            SetBoolValue(prefEntryPermitFormFilled, value);
        }

        get
        {
            return GetBoolValue(prefEntryPermitFormFilled);
        }
    }

    private static string prefNearMissReportFormFilled = "NearMissReportFormFilled";
    /// <summary>
    /// Kept apart from Score_NearMissFormSubmitted and NumNearMissReportWarning, each of which uses
    /// its own key.
    /// </summary>
    public static bool NearMissReportFormFilled
    {
        set
        {
            SetBoolValue(prefNearMissReportFormFilled, value);
        }

        get
        {
            return GetBoolValue(prefNearMissReportFormFilled);
        }
    }

    private static string prefStairUnlocked = "StairUnlocked";
    /// <summary>
    /// A stored bool with no default written by the wipe.
    /// </summary>
    public static bool StairUnlocked
    {
        set
        {
            SetBoolValue(prefStairUnlocked, value);
        }

        get
        {
            return GetBoolValue(prefStairUnlocked);
        }
    }

    private static string prefSmokeActivated = "SmokeActivated";
    public static bool SmokeActivated
    {
        set
        {
            SetBoolValue(prefSmokeActivated, value);
        }

        get
        {
            return GetBoolValue(prefSmokeActivated);
        }
    }

    private static string prefInspectorPassed = "InspectorPassed";
    /// <summary>
    /// Independent of PSCExamPassed and Score_PassedPSC, each of which is its own key.
    /// </summary>
    public static bool InspectorPassed
    {
        set
        {
            SetBoolValue(prefInspectorPassed, value);
        }

        get
        {
            return GetBoolValue(prefInspectorPassed);
        }
    }

    private static string prefToolkitCollected = "ToolkitCollected";
    /// <summary>
    /// Separate from Score_CollectToolkit. Collecting the toolkit does not set the score flag.
    /// </summary>
    public static bool ToolkitCollected
    {
        set
        {
            SetBoolValue(prefToolkitCollected, value);
        }

        get
        {
            return GetBoolValue(prefToolkitCollected);
        }
    }

    private static string prefGangwayStairsFixed = "GangwayStairsFixed";
    public static bool GangwayStairsFixed
    {
        set
        {
            SetBoolValue(prefGangwayStairsFixed, value);
        }

        get
        {
            return GetBoolValue(prefGangwayStairsFixed);
        }
    }

    private static string prefGangwayNetFixed = "GangwayNetFixed";
    public static bool GangwayNetFixed
    {
        set
        {
            SetBoolValue(prefGangwayNetFixed, value);
        }

        get
        {
            return GetBoolValue(prefGangwayNetFixed);
        }
    }

    private static string prefRandomDrillCompleted = "RandomDrillCompleted";
    /// <summary>
    /// The drill and its dialog are tracked under two keys, so the dialog can be marked done before
    /// or after the drill itself.
    /// </summary>
    public static bool RandomDrillCompleted
    {
        set
        {
            SetBoolValue(prefRandomDrillCompleted, value);
        }

        get
        {
            return GetBoolValue(prefRandomDrillCompleted);
        }
    }

    private static string prefRandomDrillDialogCompleted = "RandomDrillDialogCompleted";
    public static bool RandomDrillDialogCompleted
    {
        set
        {
            SetBoolValue(prefRandomDrillDialogCompleted, value);
        }

        get
        {
            return GetBoolValue(prefRandomDrillDialogCompleted);
        }
    }

    #region Utilities
    private static string prefTowelThrown = "TowelThrown";
    /// <summary>
    /// The per-item thrown flags are separate from the waste item array. ThrowWasteItem neither
    /// sets them nor changes ThrownWasteItemCount.
    /// </summary>
    public static bool TowelThrown
    {
        set
        {
            SetBoolValue(prefTowelThrown, value);
        }

        get
        {
            return GetBoolValue(prefTowelThrown);
        }
    }

    private static string prefAlcoholThrown = "AlcoholThrown";
    public static bool AlcoholThrown
    {
        set
        {
            SetBoolValue(prefAlcoholThrown, value);
        }

        get
        {
            return GetBoolValue(prefAlcoholThrown);
        }
    }

    private static string prefWasteCan01Thrown = "WasteCan01Thrown";
    public static bool WasteCan01Thrown
    {
        set
        {
            SetBoolValue(prefWasteCan01Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWasteCan01Thrown);
        }
    }

    private static string prefWasteCan02Thrown = "WasteCan02Thrown";
    public static bool WasteCan02Thrown
    {
        set
        {
            SetBoolValue(prefWasteCan02Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWasteCan02Thrown);
        }
    }

    private static string prefWastePlastic01Thrown = "WastePlastic01Thrown";
    public static bool WastePlastic01Thrown
    {
        set
        {
            SetBoolValue(prefWastePlastic01Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWastePlastic01Thrown);
        }
    }

    private static string prefWastePlastic02Thrown = "WastePlastic02Thrown";
    public static bool WastePlastic02Thrown
    {
        set
        {
            SetBoolValue(prefWastePlastic02Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWastePlastic02Thrown);
        }
    }

    private static string prefWasteWoods01Thrown = "WasteWoods01Thrown";
    public static bool WasteWoods01Thrown
    {
        set
        {
            SetBoolValue(prefWasteWoods01Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWasteWoods01Thrown);
        }
    }

    private static string prefWasteWoods02Thrown = "WasteWoods02Thrown";
    public static bool WasteWoods02Thrown
    {
        set
        {
            SetBoolValue(prefWasteWoods02Thrown, value);
        }

        get
        {
            return GetBoolValue(prefWasteWoods02Thrown);
        }
    }

    private static string prefThrownWasteItemCount = "ThrownWasteItemCount";
    /// <summary>
    /// A caller-maintained count. AddToWasteItems and ThrowWasteItem do not change it.
    /// </summary>
    public static int ThrownWasteItemCount
    {
        set
        {
            SetIntValue(prefThrownWasteItemCount, value);
        }

        get
        {
            return GetIntValue(prefThrownWasteItemCount);
        }
    }
    #endregion

    /// <summary>
    /// Returns one inventory slot parsed into a Hashtable by the toHashtable extension. For a free
    /// slot the stored string is empty, and the result depends on toHashtable. GetInventoryArray
    /// instead maps free slots to null.
    /// </summary>
    public static Hashtable GetInventory(int index)
    {
        string data = BaseProfile.GetStringArrayIndex(prefInventoryItems, index);

        return data.toHashtable();
    }

    /// <summary>
    /// Returns false without writing anything when bInventoryFull reports 12 filled slots among
    /// indices 0 to 11. Otherwise it writes data into the first free slot and returns true. For
    /// example, with slots 0 to 4 filled and slot 5 empty, the new entry lands at index 5.
    /// </summary>
    public static bool AddToInventory(string data)
    {
        if (bInventoryFull())
            return false;

        // The gap search below reads storage again. Nothing is written between the two reads, so
        // both see the same array and the index matches arr.
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        int index = GetGapInventoryIndex();

        arr[index] = data;
        PlayerPrefsX.SetStringArray(prefInventoryItems, arr);

        return true;
    }

    /// <summary>
    /// Moves a matching entry out of its slot and stores it again with hasUsed set, in the highest
    /// free slot. It returns true whether or not a match was found.
    /// </summary>
    public static bool UseInventory(InventoryItem item)
    {
        #region Use Inventory
        // Use Inventory Item
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
            }
            else
            {
                // Each non-empty slot is parsed into a temporary InventoryItem only so IsSame can
                // compare it. The parsed copy is discarded.
                InventoryItem temp = new InventoryItem(d.toHashtable());
                if (item.IsSame(temp))
                {
                    // RemoveFromInventory reads storage again and clears the first slot that
                    // matches. Both scans start at index 0 and use the same test on the same data,
                    // so this is the slot this loop just found.
                    RemoveFromInventory(item);
                    // Set after removal and before serializing, so the JSON written below carries
                    // hasUsed as true.
                    item.hasUsed = true;
                    // Searching from the end puts the used item in the highest free slot. For
                    // example, with 35 slots and 0 to 3 filled, using the item in slot 1 clears
                    // slot 1, finds 34, and writes the item there, leaving slot 1 free for
                    // AddToInventory.
                    int gap = GetGapInventoryIndexFromTheLast();

                    // The array must be read again because arr still holds the entry
                    // RemoveFromInventory just cleared. Writing the old copy would restore that
                    // entry, and the item would then be stored twice.
                    arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
                    arr[gap] = item.GetJSONData();
                    PlayerPrefsX.SetStringArray(prefInventoryItems, arr);
                    return true;
                }
            }
            index++;
        }
        #endregion

        // Also reached when no slot matched, so callers cannot tell a match from a miss by the
        // return value.
        return true;
    }

    /// <summary>
    /// Has no capacity check, unlike AddToInventory. It writes into the first free waste slot and
    /// returns true. When no slot is free, GetGapWasteItemsIndex returns the array length.
    /// </summary>
    public static bool AddToWasteItems(string data)
    {
        string[] arr = PlayerPrefsX.GetStringArray(prefWasteItems);
        int index = GetGapWasteItemsIndex();

        arr[index] = data;
        PlayerPrefsX.SetStringArray(prefWasteItems, arr);

        return true;
    }

    /// <summary>
    /// Clears the first waste slot whose entry matches the item. It returns true even when nothing
    /// matched.
    /// </summary>
    public static bool ThrowWasteItem(WasteItem item)
    {
        string[] arr = PlayerPrefsX.GetStringArray(prefWasteItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
            }
            else
            {
                // Stored waste entries are parsed as InventoryItem and passed to WasteItem.IsSame
                // for comparison.
                InventoryItem temp = new InventoryItem(d.toHashtable());
                if (item.IsSame(temp))
                {
                    // Clearing the slot instead of removing it keeps every other entry at its
                    // position, so the array length and the 35-slot layout stay as they were.
                    arr[index] = string.Empty;
                    PlayerPrefsX.SetStringArray(prefWasteItems, arr);
                    return true;
                }
            }
            index++;
        }

        return true;
    }

    /// <summary>
    /// Sets hasEquipped on the caller's item and then overwrites the whole matching slot with that
    /// item's JSON. Any other field changed on the item is saved too. It returns true even if no
    /// slot matched.
    /// </summary>
    public static bool EquipInventory(InventoryItem item, bool val)
    {
        #region UseEquipmentItem
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
            }
            else
            {
                InventoryItem temp = new InventoryItem(d.toHashtable());
                if (item.IsSame(temp))
                {
                    item.hasEquipped = val;
                    arr[index] = item.GetJSONData();
                    PlayerPrefsX.SetStringArray(prefInventoryItems, arr);
                    return true;
                }
            }
            index++;
        }
        #endregion

        return true;
    }

    /// <summary>
    /// Clears only the first slot that matches, so duplicates further on stay. Returns false when
    /// no slot matched, which is the only false result among these list methods apart from a full
    /// AddToInventory.
    /// </summary>
    public static bool RemoveFromInventory(InventoryItem item)
    {
        #region UseDrinkItem

        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
            }
            else
            {
                InventoryItem temp = new InventoryItem(d.toHashtable());
                if (item.IsSame(temp))
                {
                    arr[index] = string.Empty;
                    PlayerPrefsX.SetStringArray(prefInventoryItems, arr);
                    return true;
                }
            }
            index++;
        }
        return false;

        #endregion
    }

    public static Hashtable[] GetInventoryArray()
    {
        // The result is 35 long, matching the reset size. Stored position i is copied to result
        // position i, free slots become null, and positions with no stored entry stay null.
        Hashtable[] resultArr = new Hashtable[35];
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
                resultArr[index] = null;
            }
            else
            {
                resultArr[index] = d.toHashtable();
            }
            index++; 
        }

        return resultArr;
    }

    public static Hashtable[] GetWasteItemArray()
    {
        // Mirrors GetInventoryArray for the waste key: same 35-length result, same position
        // mapping, null for free slots.
        Hashtable[] resultArr = new Hashtable[35];
        string[] arr = PlayerPrefsX.GetStringArray(prefWasteItems);
        int index = 0;
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
                resultArr[index] = null;
            }
            else
            {
                resultArr[index] = d.toHashtable();
            }
            index++; 
        }

        return resultArr;
    }

    /// <summary>
    /// Returns the index of the first null or empty slot. For example, slots 0 to 2 filled and 3
    /// empty gives 3. If every slot is filled, the loop finishes and the array length is returned.
    /// </summary>
    private static int GetGapInventoryIndex()
    {
        int index = 0;
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
                return index;
            }
            index++;
        }

        return index;
    }

    /// <summary>
    /// Returns the highest index whose slot is null or empty, scanning down from the last element.
    /// If no slot is free, it returns 5.
    /// </summary>
    private static int GetGapInventoryIndexFromTheLast()
    {
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);

        for (int i = arr.Length - 1; i >= 0; i--)
        {
            if (string.IsNullOrEmpty(arr[i]))
            {
                return i;
            }
        }

        return 5;
    }

    /// <summary>
    /// The same first-free-slot search as GetGapInventoryIndex, run on the waste array. It returns
    /// the array length when no slot is free.
    /// </summary>
    private static int GetGapWasteItemsIndex()
    {
        int index = 0;
        string[] arr = PlayerPrefsX.GetStringArray(prefWasteItems);
        foreach (string d in arr)
        {
            if (string.IsNullOrEmpty(d))
            {
                return index;
            }
            index++;
        }

        return index;
    }

    /// <summary>
    /// Counts filled slots among indices 0 to 11 only and reports full at 12 or more. For example,
    /// 12 items in 0 to 11 is full even with 12 to 34 empty. Used items parked at high indices by
    /// UseInventory do not count. The stored array must have at least 12 entries, which
    /// ResetInventoryItems provides.
    /// </summary>
    private static bool bInventoryFull()
    {
        int fillCount = 0;
        string[] arr = PlayerPrefsX.GetStringArray(prefInventoryItems);
        // The bound 12 limits both the loop and the comparison below, so slots from 12 up never
        // affect the full check.
        for (int i = 0; i < 12; i++)
        {
            if (!string.IsNullOrEmpty(arr[i]))
            {
                fillCount++;
            }
        }

        return (fillCount >= 12);
    }

    // Profile Restore
    public static void ClearSavedData()
    {
        // Wipes the whole profile for a new run while keeping lifetime play time, the win count
        // and the AldaRex user and player. These are read into locals first because
        // PlayerPrefs.DeleteAll removes every key the application has stored. The Facebook ID and
        // tokens, language, nickname and mute flags are not carried over.
        float savedTotalTimePlayed = TotalTimePlayed;
        int savedNumTimeWon = NumTimeWon;

        // AldaRex
        string saved_user = AldaRex.PR_Profile.User;
        string saved_player = AldaRex.PR_Profile.Player;

        // 모두 지우고
        PlayerPrefs.DeleteAll();

        // 기본으로 초기화할 부분
        LifeStartTime = System.DateTime.UtcNow.ToString();

        // AldaRex
        AldaRex.PR_Profile.User = saved_user;
        // The AldaRex account is written back right after the wipe, before the defaults below.
        AldaRex.PR_Profile.Player = saved_player;

        // The three meters start equal at 5 on a fresh profile.
        CompliancePoints = 5;
        ReputationPoints = 5;
        HealthPoints = 5;

        // Starting volumes: music at half and sound effects at full, written as floats since both
        // are float properties.
        VolumeMusic = 0.5f;
        VolumeSFX = 1.0f;

        FBAutoPost = true;

        // These defaults are written after DeleteAll, so they are the only non-restored values a
        // fresh profile has besides LifeStartTime and the AldaRex account.
        CurElevatorIndex = 1;

        IsNewLevel = true;

        // Chained assignment sets all four wire flags true, the same end state ResetWires gives
        // them.
        WireBlue = WireGreen = WireRed = WireYellow = true;

        // Recreates both 35-slot arrays. AddToInventory, bInventoryFull and the gap searches index
        // the stored arrays directly and expect slots to exist, so this runs before any inventory
        // use.
        ResetInventoryItems();
        ResetWasteItems();

        // The kept values go back after the array resets and before Save, so the single Save call
        // below includes them.
        TotalTimePlayed = savedTotalTimePlayed;
        NumTimeWon = savedNumTimeWon;
        // PlayerPrefs.Save writes all modified preferences to disk now instead of waiting for
        // Unity's own save when the application quits.
        PlayerPrefs.Save();
    }

    // Reset wires after fixing it
    public static void ResetWires()
    {
        // Chained assignment turns all three breakers and all three fuses off in one statement.
        BreakerBlueOn = BreakerBrownOn = BreakerOrangeOn =
        FuseSmallOn = FuseBig01On = FuseBig02On = false;

        // The wires go back to true rather than false, so after a reset they read as connected.
        WireBlue = WireGreen = WireRed = WireYellow = true;
        // Clearing the fixed flag lets the panel be repaired again. ElectricPanelSeen is left as
        // it was.
        ElectricPanelFixed = false;
    }

    public static void ResetInventoryItems()
    {
        // Each of the 35 slots starts null. Every scan here treats null and empty alike, so a
        // freshly reset array reads as all free.
        string[] arr = new string[35];

        BaseProfile.SetStringArrayValue(prefInventoryItems, arr);
    }

    public static void ResetWasteItems()
    {
        // The waste array gets the same 35 free slots as the inventory.
        string[] arr = new string[35];

        BaseProfile.SetStringArrayValue(prefWasteItems, arr);
    }

    /// <summary>
    /// Restarts the run through ClearSavedData and then writes the nickname and NumTimeWon back.
    /// ClearSavedData itself already keeps NumTimeWon, total play time and the AldaRex account.
    /// </summary>
    public static void ResetLevelData()
    {
        // Memorize
        string saved_Nickname = Nickname;
        // Read before ClearSavedData so the value can be written back even though ClearSavedData
        // already keeps it.
        int saved_NumTimeWon = NumTimeWon;

        // Runs the full wipe, the defaults and PlayerPrefs.Save before the two restores below.
        ClearSavedData();

        // Restore
        Nickname = saved_Nickname;
        // Both restores happen after ClearSavedData has made its PlayerPrefs.Save call.
        NumTimeWon = saved_NumTimeWon;
    }
    #endregion
    #endregion
}
