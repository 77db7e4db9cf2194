/*
 * Dialog box for creating a private game room. It takes a room name and password, stores a new
 * PR_ESport as the current one, and asks the server to create or join a session. callbackSession
 * decodes the reply as JSON. When the reply holds session, player and code keys and code is 200,
 * it caches the session and player JSON in PR_Profile, fades out, and loads the challenge game
 * scene half a second later. The singleton is found in the scene on first access and cleared on
 * quit.
 */
using UnityEngine;

using System.Collections;
using System.Net;

using AldaRex;
using UnityEngine.UI;


public class PR_CreateGameBox : HUDBox {

	static PR_CreateGameBox s_Instance = null;
	
	/// <summary>
	/// Looked up lazily with FindObjectOfType and cached. It returns null, after logging, when no
	/// box is in the scene.
	/// </summary>
	public static PR_CreateGameBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType (typeof (PR_CreateGameBox)) as PR_CreateGameBox;
				if (s_Instance == null)
					Debug.Log ("Could not locate an PR_CreateGameBox object. \n You have to have exactly one PR_CreateGameBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// release reference on exit
		s_Instance = null;
	}

	public InputField inputName;
	public InputField inputPassword;
	public InputField inputPasswordConfirm;
	
	public UI_Button btnCreate;

	public PR_CreateGameBox ()
	{

	}

	protected override void Started()
	{
		base.Started ();
		
		btnCreate.AddEventListener (gameObject, "onCreate", "onSelectionChanged");
	}
	
	void onCreate()
	{
		// Only an empty name is rejected; the password may be empty.
		if (inputName.text.Length <= 0) {
			UI_MessageBox.instance.Show (gameObject, "Warning!", "You need to give a room name", MessageBoxType.OK, 0, false);
		} else {
			// The box holds no fee, round or player count: a room is free, one round, two players.
			PR_StaticVariables.curESport = new PR_ESport (inputName.text, inputName.text, inputPassword.text, 0, 1, 2);

			BusyIndicatorBox.instance.Show ();
			new PR_GameSession ().CreateOrJoinSession (callbackSession);
		}
	}

	/// <summary>
	/// Both message box results hide the box only for code 2. The warning from onCreate uses code
	/// 0, so dismissing it leaves the box open.
	/// </summary>
	void onMessageBoxCancelledClicked (int returnedCode)
	{
		if (returnedCode == 2) {
			Hide ();
		}
	}
	
	void onMessageBoxOKClicked (int returnedCode)
	{
		if (returnedCode == 2) {
			Hide ();
		}
	}
	

	int callbackSession(WWW www)
	{
		BusyIndicatorBox.instance.Hide ();
		
		Hashtable hashTableObject = MiniJSON.jsonDecode(www.text) as Hashtable;
		
		int statusCode = -1;
		
		// A reply that is not a JSON object, or that lacks any of the three keys, ends with no
		// message. Only a present non-200 code shows the error box.
		if (hashTableObject != null) {

			if (hashTableObject.ContainsKey ("session") && hashTableObject.ContainsKey ("player") && hashTableObject.ContainsKey ("code")) {
				
				statusCode = PR_Utility.ParseInt (hashTableObject, "code");
				
				if (statusCode == (int)HttpStatusCode.OK) {
					
					Hashtable ht_Session = PR_Utility.ParseHashtable (hashTableObject, "session");
					
					Hashtable ht_Players = PR_Utility.ParseHashtable (hashTableObject, "player");

					PR_Profile.Session = ht_Session.toJson ();
					PR_Profile.Player = ht_Players.toJson ();
					
					FadeManager.instance.FadeOut ();
					// The scene loads 0.5 seconds after the fade starts.
					Invoke ("LoadChallangeGame", 0.5f);
				} else {
					
					UI_MessageBox.instance.Show (null, "Error!", "Error while joing a new game session! Please check your internet connection and try again later!", MessageBoxType.OK, 0, false);
				}
			}
		}
		
		return 0;
	}

	
	void LoadChallangeGame ()
	{
		Application.LoadLevel ("AldaRex_Game_Challenge");
	}
}
