/*
 * Configures an item popup's three buttons and two labels for a chosen InventoryType. AssignTexts
 * stores the type and schedules AssignTextsDelay 0.1 seconds later. That method first resets every
 * button to active and interactable with the default labels, then calls one per-type handler that
 * hides buttons, disables them or relabels them from PlayerProfile and GlobalVariables flags.
 * References come from the inspector or from Initialise and must all be set before the delayed
 * call runs. A lazily found static instance gives other code access.
 */
using UnityEngine;

public class PopupTextsAssignManager : MonoBehaviour {
	
	public UI_Button		btnEnter;
	public UI_Button		btnLock;
	public UI_Button		btnReturn;
	public FontSelector		txtUse;
	public FontSelector		txtReturn;
	
	/// <summary>
	/// Last type passed to AssignTexts, read by the delayed call; a second AssignTexts within 0.1
	/// seconds overwrites it, and both pending calls then use the newer type.
	/// </summary>
	private InventoryType	type;

    private static PopupTextsAssignManager s_Instance = null;
    /// <summary>
    /// Searched for in the scene on first access and cached; if none is found a message is logged,
    /// null is returned, and the next access searches again.
    /// </summary>
    public static PopupTextsAssignManager instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(PopupTextsAssignManager)) as PopupTextsAssignManager;
                if (s_Instance == null)
                    Debug.Log("Could not locate an PopupTextsAssignManager object. \n You have to have exactly one PopupTextsAssignManager in the scene.");
            }
            return s_Instance;
        }
    }


    /// <summary>
    /// Clears the cache so a later access searches the scene instead of returning a destroyed
    /// object.
    /// </summary>
    void OnApplicationQuit() {
        // release reference on exit
        s_Instance = null;
    }

    /// <summary>
    /// Replaces all five references at once; AssignText_Default dereferences every one of them, so
    /// none may be null when the delayed call runs.
    /// </summary>
    public void Initialise(UI_Button btnEnter, UI_Button btnLock, UI_Button btnReturn, FontSelector txtUse, FontSelector txtReturn) {
		this.btnEnter = btnEnter;
		this.btnLock = btnLock;
		this.btnReturn = btnReturn;
		
		this.txtUse = txtUse;
		this.txtReturn = txtReturn;
	}

    /// <summary>
    /// The work is deferred through Invoke by method name, so renaming AssignTextsDelay breaks it
    /// without a compile error.
    /// </summary>
    public void AssignTexts(InventoryType type) {
		this.type = type;
		
		// execute a little delay
		Invoke("AssignTextsDelay", 0.1f);
	}
	
	void AssignTextsDelay() {
		// Resets to the default layout first so each handler only applies its differences; buttons
		// hidden for a previous item become visible again.
		AssignText_Default();

		switch (type) {
			case InventoryType.Alcohol:
				AssignText_Alcohol();
				break;
			case InventoryType.BoilerSuit:
				AssignText_BoilerSuit();
				break;
			case InventoryType.Condom:
				AssignText_Condom();
				break;
			case InventoryType.EarMuffs:
				AssignText_EarMuffs();
				break;
			case InventoryType.EntryPermitForm:
				AssignText_EntryPermitForm();
				break;
			case InventoryType.EPIRB:
				AssignText_EPIRB();
				break;
			case InventoryType.FireExtinguisher:
				AssignText_FireExtinguisher();
				break;
			case InventoryType.FireHose:
				AssignText_FireHose();
				break;
			case InventoryType.GangwayNet:
				AssignText_GangwayNet();
				break;
			case InventoryType.GasDetector:
				AssignText_GasDetector();
				break;
			case InventoryType.GasDetectorNotCalibrated:
				AssignText_GasDetectorNotCalibrated();
				break;
			case InventoryType.GasFreeingFan:
				AssignText_GasFreeingFan();
				break;
			case InventoryType.Glove:
				AssignText_Glove();
				break;
			case InventoryType.Helmet:
				AssignText_Helmet();
				break;
			case InventoryType.HydraulicOil:
				AssignText_HydraulicOil();
				break;
			case InventoryType.Key:
				AssignText_Key();
				break;
			case InventoryType.Ladder:
				AssignText_Ladder();
				break;
			case InventoryType.LifeJacket:
				AssignText_LifeJacket();
				break;
			case InventoryType.NearMissReportForm:
				AssignText_NearMissReportForm();
				break;
			case InventoryType.OrangePylon:
				AssignText_OrangePylon();
				break;
			case InventoryType.SafetyGlasses:
				AssignText_SafetyGlasses();
				break;
			case InventoryType.SafetyShoes:
				AssignText_SafetyShoes();
				break;
			case InventoryType.SpannerToolkit:
				AssignText_SpannerToolkit();
				break;
			case InventoryType.TorchLight:
				AssignText_TorchLight();
				break;
			case InventoryType.Towel:
				AssignText_Towel();
				break;
			case InventoryType.WalkieTalkie:
				AssignText_WalkieTalkie();
				break;
			case InventoryType.WaterBottle:
				AssignText_WaterBottle();
				break;
			case InventoryType.WaterBottleWithChemical:
				AssignText_WaterBottleWithChemical();
				break;
			case InventoryType.WinterCoat:
				AssignText_WinterCoat();
				break;
			case InventoryType.SafetyHarness:
				AssignText_SafetyHarness();
				break;
            // The six waste variants share one handler.
            case InventoryType.WasteCan01:
                AssignText_Wastes();
                break;
            case InventoryType.WasteCan02:
                AssignText_Wastes();
                break;
            case InventoryType.WastePlastic01:
                AssignText_Wastes();
                break;
            case InventoryType.WastePlastic02:
                AssignText_Wastes();
                break;
            case InventoryType.WasteWood01:
                AssignText_Wastes();
                break;
            case InventoryType.WasteWood02:
                AssignText_Wastes();
                break;
            // Types without a case keep the default layout; running it again changes nothing.
            default:
				AssignText_Default();
				break;
		}
	}

	/// <summary>
	/// These labels pass IDs with localisation on, so each FontSelector keeps the ID and
	/// re-translates it when the language changes.
	/// </summary>
	private void AssignText_Default() {
		btnEnter.gameObject.SetActive(true);
		btnLock.gameObject.SetActive(true);
		btnReturn.gameObject.SetActive(true);
		
		btnEnter.SetInteractable(true);
		btnLock.SetInteractable(true);
		btnReturn.SetInteractable(true);


		txtUse.SetText("ID_Use");
		txtReturn.SetText("ID_Return");
	}

	private void AssignText_Alcohol() {
		btnEnter.gameObject.SetActive(false);
		btnLock.gameObject.SetActive(false);
		
		// Same ID form as the default, so this label also re-translates on a language change.
		txtReturn.SetText("ID_Throw");
	}

	/// <summary>
	/// Only the return button stays, with its default label.
	/// </summary>
	private void AssignText_Condom() {
		btnEnter.gameObject.SetActive(false);
		btnLock.gameObject.SetActive(false);
	}

	private void AssignText_EPIRB() {
		btnEnter.gameObject.SetActive(false);
		btnLock.gameObject.SetActive(false);
	}

	private void AssignText_Ladder() {
		btnLock.gameObject.SetActive(false);
		
		// Most handlers translate here and pass the result as literal text, so the selector stores
		// the translated string and a later language change re-renders that string instead of
		// looking the ID up again.
		txtUse.SetText(Localisation.instance.GetText("ID_Place"), false);
	}

	private void AssignText_OrangePylon() {
		btnLock.gameObject.SetActive(false);
		
		// Only in scene index 13 is the enter button shown, labelled pick up once the pylon has
		// been placed and place before that; in any other scene it is hidden.
		if (PlayerProfile.SceneIndex == 13) {
			btnEnter.gameObject.SetActive(true);
			
			if (PlayerProfile.OrangePylonUsed) {
				txtUse.SetText(Localisation.instance.GetText("ID_Pickup"), false);
			} else {
				txtUse.SetText(Localisation.instance.GetText("ID_Place"), false);
			}
		} else {
			btnEnter.gameObject.SetActive(false);
		}
	}

	private void AssignText_SpannerToolkit() {
		btnEnter.gameObject.SetActive(false);
		btnLock.gameObject.SetActive(false);
	}

	private void AssignText_TorchLight() {
		btnLock.gameObject.SetActive(false);

		// The label reflects the current state: Remove while the torch is on, Use otherwise.
		if (PlayerProfile.TorchLightOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
		}
	}

	private void AssignText_WalkieTalkie() {
		btnLock.gameObject.SetActive(false);

		if (PlayerProfile.WalkieTalkieOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
		}
	}

	private void AssignText_EntryPermitForm() {
		// Once approval is received the form can only be viewed, and returning it needs both the
		// gangway net and the stairs fixed.
		if (PlayerProfile.ApprovalLetterReceived) {
			btnLock.gameObject.SetActive(false);
			
			txtUse.SetText(Localisation.instance.GetText("ID_View"), false);
			
			if (PlayerProfile.GangwayNetFixed && PlayerProfile.GangwayStairsFixed) {
				btnReturn.gameObject.SetActive(true);
			} else {
				btnReturn.gameObject.SetActive(false);
			}
		} else {
			// Before approval the gangway rule applies only to a filled form; an unfilled form
			// keeps the return button the default made visible.
			if (PlayerProfile.EntryPermitFormFilled) {
				if (PlayerProfile.GangwayNetFixed && PlayerProfile.GangwayStairsFixed) {
					btnReturn.gameObject.SetActive(true);
				} else {
					btnReturn.gameObject.SetActive(false);
				}
			}
			
			btnLock.gameObject.SetActive(false);
			
			txtUse.SetText(Localisation.instance.GetText("ID_Fill"), false);
		}

		// Enter is shown only when both SeenCE and SeenBallastTank are true, whatever the approval
		// state.
		if (!PlayerProfile.SeenCE || !PlayerProfile.SeenBallastTank) {
			btnEnter.gameObject.SetActive(false);
		} else {
			btnEnter.gameObject.SetActive(true);
		}
	}

	private void AssignText_NearMissReportForm() {
		btnLock.gameObject.SetActive(false);
		
		txtUse.SetText(Localisation.instance.GetText("ID_Fill"), false);
	}

	private void AssignText_FireExtinguisher() {
		btnLock.gameObject.SetActive(false);
		
		txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
	}

	private void AssignText_FireHose() {
		btnLock.gameObject.SetActive(false);

		if (!PlayerProfile.FirehoseUsed) {
			txtUse.SetText(Localisation.instance.GetText("ID_Connect"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		}
	}

	private void AssignText_GangwayNet() {
		// Enter was already activated by the default reset; this line sets it again.
		btnEnter.gameObject.SetActive(true);
		
		txtUse.SetText(Localisation.instance.GetText("ID_Install"), false);
		
		btnLock.gameObject.SetActive(false);
	}

	private void AssignText_GasDetector() {
		btnLock.gameObject.SetActive(false);
		
		txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
		
		// Return follows the same gangway net and stairs rule as the entry permit form.
		if (PlayerProfile.GangwayNetFixed && PlayerProfile.GangwayStairsFixed) {
			btnReturn.gameObject.SetActive(true);
		} else {
			btnReturn.gameObject.SetActive(false);
		}
	}

	private void AssignText_GasDetectorNotCalibrated() {
		btnLock.gameObject.SetActive(false);
		txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
	}

	private void AssignText_GasFreeingFan() {
		btnLock.gameObject.SetActive(false);

		if (!PlayerProfile.GasFreeingPanUsed) {
			txtUse.SetText(Localisation.instance.GetText("ID_Start"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Stop"), false);
		}
	}

	private void AssignText_HydraulicOil() {
		btnLock.gameObject.SetActive(false);
	}

	private void AssignText_Key() {
		txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
		
		// The lock button is relabelled from an ID, reusing it as a lock action.
		btnLock.SetText("ID_Lock");
		
		// With the storage room unlocked, enter and lock are disabled in scene index 2 and enabled
		// elsewhere; once it is locked only lock is disabled and enter keeps the default
		// interactable state.
		if (!GlobalVariables.bStorageRoomLocked) {
			if (PlayerProfile.SceneIndex == 2) {
				btnEnter.SetInteractable(false);
				btnLock.SetInteractable(false);
			} else {
				btnEnter.SetInteractable(true);
				btnLock.SetInteractable(true);
			}
		} else {
			btnLock.SetInteractable(false);
		}
	}

	/// <summary>
	/// All three buttons stay visible, relabelled Drink, Smell and Dispose, with the lock button
	/// reused for smelling.
	/// </summary>
	private void AssignText_WaterBottle() {
		txtUse.SetText(Localisation.instance.GetText("ID_Drink"), false);
		
		btnLock.SetText("ID_Smell");
		
		txtReturn.SetText(Localisation.instance.GetText("ID_Dispose"), false);
	}

	private void AssignText_WaterBottleWithChemical() {
		// Reuses the plain bottle layout; the return label set afterwards is the same Dispose
		// text.
		AssignText_WaterBottle();

		txtReturn.SetText(Localisation.instance.GetText("ID_Dispose"), false);
	}

	private void AssignText_Towel() {
		btnLock.gameObject.SetActive(false);

		// A used towel can only be thrown away, so the return button is hidden and the use button
		// is relabelled Throw.
		if (PlayerProfile.TowelUsed) {
			txtUse.SetText(Localisation.instance.GetText("ID_Throw"), false);
			btnReturn.gameObject.SetActive(false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Use"), false);
		}
	}

	private void AssignText_SafetyGlasses() {
		btnLock.gameObject.SetActive(false);

		// Like the other wearable handlers below, the label offers Remove while the item is worn
		// and Wear otherwise.
		if (PlayerProfile.SafetyGlassesOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_SafetyShoes() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.SafetyShoesOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_Glove() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.GlovesOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_Helmet() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.SafetyHatOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_LifeJacket() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.LifejacketOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_WinterCoat() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.FreezerWearOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_SafetyHarness() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.SafetyHarnessOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_EarMuffs() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.EarMuffsOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

	private void AssignText_BoilerSuit() {
		btnLock.gameObject.SetActive(false);
		
		if (PlayerProfile.BoilerSuitOn) {
			txtUse.SetText(Localisation.instance.GetText("ID_Remove"), false);
		} else {
			txtUse.SetText(Localisation.instance.GetText("ID_Wear"), false);
		}
	}

    /// <summary>
    /// Only the return button remains, relabelled Throw.
    /// </summary>
    private void AssignText_Wastes() {
        btnEnter.gameObject.SetActive(false);
		btnLock.gameObject.SetActive(false);
		
		txtReturn.SetText(Localisation.instance.GetText("ID_Throw"), false);
	}
}
