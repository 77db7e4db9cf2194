/*
 * Drives the ship cabin scene. Half a second after Start it shows a three-line intro dialog once
 * per profile, and the dialog's callback may then show the tutorials box once. While enabled it
 * listens for OnSceneObjectClicked messages, ignores clicks arriving within 0.1 seconds of the
 * last accepted one, and toggles the desk light on Desklight clicks; other object types are
 * accepted but do nothing.
 */
using UnityEngine;

public class Scene001_ShipCabin : MonoBehaviour
{
	public bool bLightOn;
	public GameObject objDirectionalLight;
	public GameObject objDeskLight;
	public GameObject objPhonesList;
	public GameObject objBottle;
	public GameObject objKeys;
	private bool bClickable = true;

	// Use this for initialization
	void Start () 
	{
		Invoke ("CheckCabinDialog", 0.5f);
	}

	void CheckCabinDialog()
	{
		if (!PlayerProfile.DialogShowed_Cabin) 
		{
			if(GlobalVariables.bShowDebug) Debug.Log ("Showing Cabin first time Dialog");
			string lineText1 = Localisation.instance.GetText ("ID_Scene001_Dialog01");
			string lineText2 = Localisation.instance.GetText ("ID_Scene001_Dialog02");
			// The third line's localized text is used as a format string filled with the player's
			// nickname.
			string lineText3 = string.Format (Localisation.instance.GetText ("ID_Scene001_Dialog03"), PlayerProfile.Nickname);
			// The three arrays are parallel: entry i gives the expression and silhouette for text
			// i, so they must keep the same length and order.
			ExpressionType[] arrExpressions = new ExpressionType[]{ExpressionType.Ricky_Depress, ExpressionType.Ricky_Talk, ExpressionType.Ricky_Happy };
			bool[] arrSilhouette = new bool[]{ false, true, false};
			string[] arrTexts = new string[]{ lineText1, lineText2, lineText3};
			DialogBox_Cabin.instance.ShowWithTexts(arrTexts, 0.0f, arrExpressions, arrSilhouette, CallbackMessages);
			// Set as soon as the dialog starts, so the dialog is not shown again even if the
			// player leaves before finishing it.
			PlayerProfile.DialogShowed_Cabin = true;
		} 
	}

	int CallbackMessages(bool val)
	{
		Debug.Log ("Whether to show tutorials dialog or not " + GlobalVariables.bIsGameScene + ", " + PlayerProfile.DialogShowed_Tutorials);
		// Tutorials appear only in a game scene and only the first time.
		if (GlobalVariables.bIsGameScene && !PlayerProfile.DialogShowed_Tutorials) 
		{
			TutorialsBox.instance.Show();
			PlayerProfile.DialogShowed_Tutorials = true;
		}
		return 0;
	}

	void SwitchLights()
	{
		if (bLightOn) 
		{
			objDeskLight.SetActive (true);
		} 
		else 
		{
			objDeskLight.SetActive (false);
		}
	}

	void OnEnable() 
	{ 
		// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled cabin from
		// handling clicks.
		Messenger<ClickableObjectType>.AddListener("OnSceneObjectClicked", OnSceneObjectClicked);
	} 
	
	void OnDisable() 
	{ 
		Messenger<ClickableObjectType>.RemoveListener("OnSceneObjectClicked", OnSceneObjectClicked);
	}

	void OnSceneObjectClicked(ClickableObjectType val)
	{
		if (!bClickable) 
		{
			return;
		}
		// The 0.1-second lock drops duplicate clicks; for example, two messages in the same frame
		// cause only one light toggle.
		bClickable = false;
		Invoke ("MakeClickable", 0.1f);
		if(GlobalVariables.bShowDebug) Debug.Log ("Getting object click message : " + val);
		switch(val)
		{
		case ClickableObjectType.Desklight: 
			bLightOn = !bLightOn;
			SwitchLights();
			break;

		case ClickableObjectType.PhonesList: 
			break;

		case ClickableObjectType.Bottle: 
			break;

		case ClickableObjectType.Key: 
			break;

		case ClickableObjectType.Telephone: 
			break;

		case ClickableObjectType.BookShelf: 
			break;

		case ClickableObjectType.Door: 
			break;
		}
	}

	void MakeClickable()
	{
		bClickable = true;
	}
}
