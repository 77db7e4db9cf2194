/*
 * Side drawer that acts as the hub of the menu. Started wires every button to its handler by name.
 * The bar button refreshes the user's name and credits and opens the drawer. Each menu button goes
 * through CreateNextMenu, which swaps the current AldaRexMenuManager box for the chosen menu, or
 * for the login menu when no user is logged in, then hides the drawer.
 */
using UnityEngine;
using UnityEngine.UI;
using AldaRex;

public class NavigationDrawer : HUDBox 
{	
    public FontSelector txtTitle;
    public FontSelector txtCredits;

    public UI_Button btnProfile;
	public UI_Button btnNavigationBar;
	public UI_Button btnMore;
	public UI_Button btnChallenges;
	public UI_Button btnGameSessions;
	public UI_Button btnRankings;
    public UI_Button btnLeaderboards;
    public UI_Button btnBuyCredits;
	public UI_Button btnGifts;
	public UI_Button btnChatrooms;
    public UI_Button btnExit;
	
	// Use this for initialization
	protected override void Started () 
	{
        // Calling base.Started first runs the HUDBox startup before the listeners are added.
        base.Started();

		btnNavigationBar.AddEventListener (gameObject, "onNavigationBar", "onSelectionChanged");
        btnMore.AddEventListener(gameObject, "onMore", "onSelectionChanged");
		btnProfile.AddEventListener (gameObject, "onProfile", "onSelectionChanged");
		btnChallenges.AddEventListener (gameObject, "onChallenges", "onSelectionChanged");
		btnGameSessions.AddEventListener (gameObject, "onGameSessions", "onSelectionChanged");
		btnRankings.AddEventListener (gameObject, "onRankings", "onSelectionChanged");
        btnLeaderboards.AddEventListener(gameObject, "onLeaderboards", "onSelectionChanged");
        btnBuyCredits.AddEventListener(gameObject, "onBuyCredits", "onSelectionChanged");
		btnGifts.AddEventListener (gameObject, "onGifts", "onSelectionChanged");
		btnChatrooms.AddEventListener (gameObject, "onChatroom", "onSelectionChanged");
        btnExit.AddEventListener(gameObject, "onExit", "onSelectionChanged");
	}
	
	// Title, credits status
    void onNavigationBar()
    {        
        // When logged out the drawer still opens, showing whatever title and credits text it held
        // before.
        if (PR_User.LoggedIn)
        {
            txtTitle.SetText(PR_User.User.name, false);
            // Shows both balances on two lines; for example, user credits 500 and player credits
            // 120 give "Main : 500" and "Game Credits : 120".
            txtCredits.SetText(string.Format("Main : {0}\nGame Credits : {1}", PR_User.User.credits, PR_Player.Player.credits), false, ELanguage.None);
        }

        Show();
	}
	
    void onMore()
    {
        // The More bar is shown on top, and the drawer itself stays open.
        MoreItemBar.instance.Show();
	}
	
    // Call next menu, this drawer will be hidden
	void onProfile()
	{
        CreateNextMenu(PR_MenuType.ProfileMenu);
	}

	void onChallenges()
	{
		CreateNextMenu (PR_MenuType.ChallengeMenu);
	}
	
	void onGameSessions()
	{
		CreateNextMenu (PR_MenuType.GameSessionsMenu);
	}

	void onRankings()
	{
        CreateNextMenu(PR_MenuType.RankingsMenu);
	}

    void onLeaderboards()
    {
        CreateNextMenu(PR_MenuType.LeaderboardsMenu);
    }

    void onBuyCredits()
    {
        CreateNextMenu(PR_MenuType.BuyCreditsMenu);
    }

	void onGifts()
	{
        CreateNextMenu(PR_MenuType.GiftsMenu);
	}
	
	void onChatroom()
	{
        CreateNextMenu(PR_MenuType.ChatRoomsMenu);
	}

    /// <summary>
    /// Hides the whole canvas instead of opening a menu, this drawer too.
    /// </summary>
    void onExit()
    {
        AldaRexMenuManager.instance.HideCanvas();
        Hide();
    }

	/// <summary>
	/// The current box is destroyed before a new one is created, so this path leaves only one menu
	/// box open at a time.
	/// </summary>
	void CreateNextMenu(PR_MenuType type) 
	{		
		// hide the drawer menu
        AldaRexMenuManager.instance.DestroyBox();
		
		if (PR_User.LoggedIn) 
		{
            AldaRexMenuManager.instance.CreateBox(type);
		}
		else 
		{
            AldaRexMenuManager.instance.CreateBox(PR_MenuType.LoginMenu);
		}
        Hide();
	}

    void OnDrawerBackgroundClicked()
    {
        Hide();
    }
}
