/*
 * Runs the in-game HUD: it wires the pause, inventory and left/right move buttons to handlers,
 * counts the shown score up to a new total with a tween, and opens the pause or book-details menu
 * through CreateNextMenu. Started plays the opening: it fades in, schedules Show 0.2 seconds later
 * and rolls the score from zero to PlayerProfile.TotalScore. Other code reaches the instance
 * through the static instance property, and messenger listeners are added on enable and removed on
 * disable.
 */
using UnityEngine;

public class IngameHUDMenu : Menu
{
	public UI_Button btnPause;
	
				public UI_Button btnInventory;

	public UI_Button btnMoveLeft;
	public UI_Button btnMoveRight;
	
	public FontSelector txtScores;
	
	public MenuAnimator[] infos;
	
	private int curScore = 0;

	private static IngameHUDMenu s_Instance = null;
									
	public static IngameHUDMenu instance
	{
		get
		{
			// Looks the HUD up in the scene on first use; if none exists it logs and returns null,
			// so callers must cope with null.
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(IngameHUDMenu)) as IngameHUDMenu;
				if(s_Instance == null)
				{
					Debug.Log("Could not locate an IngameHUDMenu object. \n You have to have exactly one IngameHUDMenu in the scene.");
				}               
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
		
		// Handlers are named by string and have no other caller in this class, so renaming one
		// means editing its string here too.
		btnPause.AddEventListener(gameObject, "onPause", "onSelectionChanged");
		btnInventory.AddEventListener(gameObject, "onInventory", "onSelectionChanged");
		
		btnMoveLeft.AddEventListener(gameObject, "onMoveLeftUp", "onMoveLeftDown");
		btnMoveRight.AddEventListener(gameObject, "onMoveRightUp", "onMoveRightDown");

		Invoke ("Show", 0.2f);
		FadeManager.instance.FadeIn ();
		
		// Resetting to zero before UpdateScore makes the counter roll up from 0 to the saved
		// total.
		curScore = 0;
		UpdateScore(PlayerProfile.TotalScore);
	}
	
	public override void  Show ()
	{
		base.Show();
		
		foreach(MenuAnimator info in menuAnimators) {
			info.ShowAnimations();
		}
		
		foreach(MenuAnimator info in infos) {
			info.HideAnimations();
		}
	}
	
	public void ActivateButtons() {
		btnMoveLeft.gameObject.SetActive (true);
		btnMoveRight.gameObject.SetActive (true);
	}
	
	public void DeactivateButtons() {
		btnMoveLeft.gameObject.SetActive (false);
		btnMoveRight.gameObject.SetActive (false);
	}
	
	public void UpdateScore(int newScore) {
		// Tweens from the last target to the new one over 0.5 s, passing each step to
		// onScoreUpdate; curScore takes the target at once, so a second call starts from that
		// target even if the first tween is still running.
		LeanTween.value (gameObject, curScore, newScore, 0.5f).setOnUpdate (onScoreUpdate);
		curScore = newScore;
	}
	
	private void onScoreUpdate(float val) {
		// Pads to five digits: 42 shows as 00042 and 12345 as 12345; negative values and values
		// over 99999 are shown unpadded.
		string inText = "00000";
		
		int iVal = (int)val;
		
		if(iVal < 0) {
			inText = iVal.ToString ();
		}
		else if(iVal < 10) {
			inText = "0000" + iVal.ToString ();
		}
		else if(iVal < 100) {
			inText = "000" + iVal.ToString ();
		}
		else if(iVal < 1000) {
			inText = "00" + iVal.ToString ();
		}
		else if(iVal < 10000) {
			inText = "0" + iVal.ToString ();
		}
		else {
			inText = iVal.ToString ();
		}
		
		txtScores.SetText (inText, false);
	}
	
	private void onPause()
	{
		CreateNextMenu(IngameMenuType.PauseMenu);
	}
	
	private void onInventory()
	{
		if (GlobalVariables.bShowDebug)
		{
			print ("Showing Inventory");
		}

		InventoryBox.instance.Show();
	}
	
	private void onMoveLeftDown()
	{
		if (GlobalVariables.bShowDebug)
		{
			print ("OnMovingLeft");
		}

		PlayerController.instance.MoveLeft ();
	}
	
	private void onMoveRightDown()
	{
		if (GlobalVariables.bShowDebug)
		{
			print ("OnMovingRight");
		}

		PlayerController.instance.MoveRight ();
	}
	
	protected override void OnScriptEnable()
	{
		Messenger<BookType>.AddListener("OnBookSelected", OnBookSelected); 	
		Messenger<ClickableObjectProperties>.AddListener ("OnSceneObjectClicked", OnSceneObjectClicked);
	}
	
	protected override void OnScriptDisable()
	{
		Messenger<BookType>.RemoveListener("OnBookSelected", OnBookSelected); 
		Messenger<ClickableObjectProperties>.RemoveListener ("OnSceneObjectClicked", OnSceneObjectClicked);
	}
	
	private void OnBookSelected(BookType type)
	{	
		CreateNextMenu(IngameMenuType.BookDetailsMenu);
	}

	private void OnSceneObjectClicked(ClickableObjectProperties objectProperties)
	{
	}
	
	private void DoScene01Behaviors(ClickableObjectType objectType, int objIndex) {
	}
	
	private void DoScene02Behaviors(ClickableObjectType objectType, int objIndex) {
	}
}
