/// <summary>
/// MainMenu is 0, the value of the never written GlobalVariables.lastMenu.
/// </summary>
public enum MenuType
{
	MainMenu = 0,
	LeaderboardMenu
}

public enum IngameMenuType
{
	MainMenu,
	PauseMenu,
	BookShelfMenu,
	BookDetailsMenu,
	TelephoneMenu,
	TelephoneListMenu,
	ElectricPanelMenu,
	NearMissFormMenu,
	SummaryMenu
}

public enum PR_MenuType
{
	None,
	LoginMenu,
	RegisterMenu,
	ChallengeMenu,
	GameSessionsMenu,
	RankingsMenu,
	LeaderboardsMenu,
	BuyCreditsMenu,
	GiftsMenu,
	ProfileMenu,
	ChatRoomsMenu,
	AboutMenu,
	AboutGiftsMenu
}
