using UnityEngine;

/// <summary>
/// Session state shared by the scripts. Nothing here is saved; every value starts fresh with the
/// application.
/// </summary>
public static class GlobalVariables
{
	// Debug
	public static bool bShowDebug = false;

	// UI
	public static bool bShowingPopupBox;
	public static bool bGamePaused;
	public static bool bSharing;
	public static bool bUseWinMyanmarFont;
	public static MenuType lastMenu;
	public static LeaderboardType lastLeaderboardType;

	// Player
	public static bool bCanPlayBeCareful = true;
	public static bool bCharacterControllable;
	public static bool bIsGameScene;
	public static int curLevel;

	// Drills and alarms
	public static bool bSmokeDrillStarted;
	public static bool bRandomDrillStarted;
	public static bool bRandomDrillMusterCompleted;
	public static bool bFireAlarmStarted;
	public static bool bFreezerAlarmStarted;
	public static bool bFreezerRoomExited;
	public static bool bLifeboatDrillStarted;
	public static bool bResetMusterPanel;

	// Items
	public static bool bStorageRoomLocked;
	public static bool bSmelled;
	public static bool bWaterCanDrink;
	public static bool bUsingCalibratedGasDetector;
	public static SharedSceneObjectType sharedSceneObjectType;

	// Electric panel
	public static bool bFuseDragging;
	public static bool bDragging;
	public static Vector2 startDraggingPos;
	public static Vector2 endDraggingPos;
	public static Wire curSelectedWire;

	// Books
	public static int curBookIndex;
	public static BookType bookType;

	/// <summary>
	/// The deck the lift is on; the car starts at the top, level 2.
	/// </summary>
	public static int curElevatorLevel = 2;

	/// <summary>
	/// Unicode Myanmar text is converted; Zawgyi and other text come back unchanged, so converting
	/// twice is safe.
	/// </summary>
	public static string ConvertToZawgyi(string text)
	{
		if (JM_CodeConverter.DetectEncoding(text) == JM_CodeConverter.MyanmarFontType.Unicode)
		{
			return JM_CodeConverter.ConvertUnicodeToZawgyi(text);
		}
		return text;
	}
}
