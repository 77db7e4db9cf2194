/*
 * Interactive hotspots for scene 9, each a HUDBox whose objectType picks what happens when the
 * player enters it: a door plays a sequence back to level 3, the captain runs a dialog tree, and
 * an alcohol bottle offers a swap for a water bottle. Instances coordinate through Messenger
 * broadcasts. The first talk with the captain sends "TalkedToCaptain", which makes the
 * alcohol-bottle instance show itself, and "EntryPermitFormFilledInCaptainCabin" makes the captain
 * instance re-run its own dialog. The bottle swap spans three steps: onEnter, then the message-box
 * OK handler, then the dialog callback, with inventoryItem carrying the found water bottle between
 * them.
 */
using UnityEngine;

public class Scene009_InteractiveObject : HUDBox
{
	public Scene009ObjectType objectType;

	/// <summary>
	/// Water bottle found by the AlcoholBottle branch of onEnter, or null if none was found;
	/// callBackAlcoholSwapped consumes it later.
	/// </summary>
	private InventoryItem inventoryItem;
	protected override void Started()
	{
		base.Started();
	}

	protected override void OnScriptEnable()
	{
		// Every listener added here is removed in OnScriptDisable, so a disabled object gets no
		// broadcasts; keep the two lists matched when adding one.
		Messenger<TouchInfo3D>.AddListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
		Messenger<bool>.AddListener("TalkedToCaptain", TalkedToCaptain);
		Messenger<bool>.AddListener("EntryPermitFormFilledInCaptainCabin", EntryPermitFormFilledInCaptainCabin);
	}

	protected override void OnScriptDisable()
	{
		Messenger<TouchInfo3D>.RemoveListener("CancelledOnScreen3D", OnCancelledOnScreen3D);
		Messenger<bool>.RemoveListener("TalkedToCaptain", TalkedToCaptain);
		Messenger<bool>.RemoveListener("EntryPermitFormFilledInCaptainCabin", EntryPermitFormFilledInCaptainCabin);
	}

	/// <summary>
	/// Every instance receives this broadcast, but only the AlcoholBottle instance reacts, by
	/// becoming visible once the captain has been spoken to.
	/// </summary>
	private void TalkedToCaptain(bool val)
	{
		if (objectType == Scene009ObjectType.AlcoholBottle)
		{
			Show();
		}
	}

	/// <summary>
	/// Re-enters the captain so the dialog tree is evaluated again with the form now filled.
	/// </summary>
	private void EntryPermitFormFilledInCaptainCabin(bool val)
	{
		if (objectType == Scene009ObjectType.Captain)
		{
			onEnter();
		}
	}

	protected override void onEnter()
	{
		base.onEnter();
		switch (objectType)
		{
		case Scene009ObjectType.MasterDoor:
			SequenceManager.instance.PlaySequence(SequenceScene009Type.GoBacktoLvl03);
			break;
		case Scene009ObjectType.Captain:
		{
			if (!PlayerProfile.TalkedToCaptain)
			{
				// The flag is set at once, but the broadcast goes out 0.2 s later through a
				// string-named Invoke, so renaming SendTalkToCaptainMessage silently stops it.
				Invoke("SendTalkToCaptainMessage", 0.2f);
				PlayerProfile.TalkedToCaptain = true;
			}
			// Captain dialog tree: asleep gives the sleep line; awake with the letter received
			// gives a generic line. Awake without the letter depends on progress: ballast tank or
			// CE not yet seen, form filled, form held but not filled, or form not collected.
			if (PlayerProfile.CaptainWokeup)
			{
				if (!PlayerProfile.ApprovalLetterReceived)
				{
					if (!PlayerProfile.SeenBallastTank || !PlayerProfile.SeenCE)
					{
						// Only one text is passed, but the expression and speaker arrays are sized
						// for five lines like the other branches.
						string[] texts = new string[1] { string.Format(Localisation.instance.GetText("ID_Captain_WokeUp01"), PlayerProfile.Nickname) };
						ExpressionType[] orderExpressions = new ExpressionType[5]
						{
							ExpressionType.Captain_Talk,
							ExpressionType.Ricky_Talk,
							ExpressionType.Captain_Happy,
							ExpressionType.Captain_Depress,
							ExpressionType.Captain_Depress
						};
						bool[] personSpeaking = new bool[5] { false, true, false, true, false };
						DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking);
					}
					else if (InventoryManager.instance.HasInInventory(new InventoryItem(InventoryType.EntryPermitForm, 0), false))
					{
						if (!PlayerProfile.EntryPermitFormFilled)
						{
							if (GlobalVariables.bShowDebug)
							{
								Debug.Log("Entry permit form not filled yet");
							}
							string[] texts = new string[5]
							{
								string.Format(Localisation.instance.GetText("ID_Captain_WokeUp01"), PlayerProfile.Nickname),
								Localisation.instance.GetText("ID_Player_Captain_Talk01"),
								string.Format(Localisation.instance.GetText("ID_Captain_WokeUp02"), PlayerProfile.Nickname),
								Localisation.instance.GetText("ID_Captain_NoEntryPermitCollected"),
								Localisation.instance.GetText("ID_Ricky_Forgot_EntryPermit_Filled")
							};
							ExpressionType[] orderExpressions = new ExpressionType[5]
							{
								ExpressionType.Captain_Talk,
								ExpressionType.Ricky_Talk,
								ExpressionType.Captain_Happy,
								ExpressionType.Captain_Depress,
								ExpressionType.Captain_Depress
							};
							bool[] personSpeaking = new bool[5] { false, true, false, true, false };
							DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking);
						}
						else
						{
							if (GlobalVariables.bShowDebug)
							{
								Debug.Log("Captain already woke up");
							}
							string[] texts = new string[5]
							{
								string.Format(Localisation.instance.GetText("ID_Captain_WokeUp01"), PlayerProfile.Nickname),
								Localisation.instance.GetText("ID_Player_Captain_Talk01"),
								string.Format(Localisation.instance.GetText("ID_Captain_WokeUp02"), PlayerProfile.Nickname),
								Localisation.instance.GetText("ID_Captain_WokeUp03"),
								Localisation.instance.GetText("ID_Player_Captain_Talk02")
							};
							ExpressionType[] orderExpressions = new ExpressionType[5]
							{
								ExpressionType.Captain_Talk,
								ExpressionType.Ricky_Talk,
								ExpressionType.Captain_Happy,
								ExpressionType.Captain_Happy,
								ExpressionType.Ricky_Happy
							};
							bool[] personSpeaking = new bool[5] { false, true, false, true, false };
							// Only this branch passes callBackApprovalLetterReceived, so
							// ApprovalLetterReceived becomes true only when the dialog calls back.
							// After that, entries take the generic ID_Captain_Talk branch.
							DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking, callBackApprovalLetterReceived);
							ScoresManager.instance.ScoreEntryPermitSigned();
						}
					}
					else
					{
						if (GlobalVariables.bShowDebug)
						{
							Debug.Log("Entry Permit not collected yet");
						}
						string[] texts = new string[5]
						{
							string.Format(Localisation.instance.GetText("ID_Captain_WokeUp01"), PlayerProfile.Nickname),
							Localisation.instance.GetText("ID_Player_Captain_Talk01"),
							string.Format(Localisation.instance.GetText("ID_Captain_WokeUp02"), PlayerProfile.Nickname),
							Localisation.instance.GetText("ID_Captain_NoEntryPermitCollected"),
							Localisation.instance.GetText("ID_Ricky_EntryPermit_Get")
						};
						ExpressionType[] orderExpressions = new ExpressionType[5]
						{
							ExpressionType.Captain_Talk,
							ExpressionType.Ricky_Happy,
							ExpressionType.Captain_Happy,
							ExpressionType.Captain_Depress,
							ExpressionType.Ricky_Depress
						};
						bool[] personSpeaking = new bool[5] { false, true, false, true, false };
						DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, orderExpressions, personSpeaking);
					}
				}
				else
				{
					string[] texts = new string[1] { Localisation.instance.GetText("ID_Captain_Talk") };
					DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
				}
			}
			else
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_Captain_Sleep01") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
			}
			break;
		}
		case Scene009ObjectType.AlcoholBottle:
		{
			// HasInInventory returns the matching item, or null when there is no water bottle.
			inventoryItem = InventoryManager.instance.HasInInventory(InventoryType.WaterBottle);
			if (inventoryItem == null)
			{
				string[] texts = new string[1] { Localisation.instance.GetText("ID_Alcohol_Swap_Failed") };
				DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Talk);
			}
			else
			{
				string title = Localisation.instance.GetText("ID_Alcohol_Swap_Title");
				string message = Localisation.instance.GetText("ID_Alcohol_Swap_Message");
				// Return code 1 is the value onMessageBoxOKClicked checks before doing the swap.
				UI_MessageBox.instance.Show(gameObject, title, message, MessageBoxType.OK_CANCEL, 1);
			}
			break;
		}
		}
	}

	private void SendTalkToCaptainMessage()
	{
		Messenger<bool>.Invoke("TalkedToCaptain", true);
	}

	private void onMessageBoxOKClicked(int returnedCode)
	{
		// Acts only on code 1, the code this object passed to UI_MessageBox in onEnter.
		if (returnedCode == 1)
		{
			string[] texts = new string[1] { Localisation.instance.GetText("ID_Alcohol_Swap_Succeed") };
			DialogBox_Cabin.instance.ShowWithTexts(texts, 0f, ExpressionType.Captain_Happy, true, callBackAlcoholSwapped);
			ScoresManager.instance.ScoreSwapAlcoholBottle();
			InventoryManager.instance.CheckWaterAndRefillIt();
			// Hides the enter button's animation after the swap is accepted.
			btnEnter.GetComponent<MenuAnimator>().HideAnimations();
		}
	}

	/// <summary>
	/// Runs when the success dialog calls back. The alcohol is added, the fly-in animation plays
	/// and the captain sips only if the water bottle is used and the add succeeds; otherwise
	/// nothing visible happens. It always returns 0.
	/// </summary>
	private int callBackAlcoholSwapped(bool val)
	{
		if (InventoryManager.instance.UseInventory(inventoryItem))
		{
			if (InventoryManager.instance.AddInventory(new InventoryItem(InventoryType.Alcohol, 8), true))
			{
				Vector2 viewportPoint = InputManager3D.instance.cam.WorldToViewportPoint(transform.position);
				RectTransform myRectTransform = IngameMenuManager.instance.myRectTransform;
				// Converts the viewport point (0..1) to coordinates centred on the menu rect. For
				// a width of 1920 and viewport x 0.75: 0.75*1920 - 960 = 480.
				Vector2 startPos = new Vector2(viewportPoint.x * myRectTransform.rect.width - myRectTransform.rect.width * 0.5f, viewportPoint.y * myRectTransform.rect.height - myRectTransform.rect.height * 0.5f);
				InventoryManager.instance.ShowInventoryAddAnimation(InventoryType.Alcohol, startPos, IngameMenuManager.instance.inventoryAnimationPoint.localPosition, 0.5f);
				InteractiveObjectsController.instance.SwapAlcoholWithWaterBottle();
				Captain.instance.SipWaterBottle();
			}
		}
		return 0;
	}

	private int callBackApprovalLetterReceived(bool val)
	{
		// Setting this flag moves later captain visits to the generic-line branch.
		PlayerProfile.ApprovalLetterReceived = true;
		ItemReceiverBox.instance.Show();
		return 0;
	}
}
