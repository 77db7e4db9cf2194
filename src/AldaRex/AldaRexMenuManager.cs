/*
 * Switches one canvas among twelve Menu panels held in inspector fields, with each PR_MenuType
 * value mapped to one field. ShowCanvas picks a target menu and stores it in curPRMenuType. When
 * no menu is given, it picks the challenge menu for a logged-in PR_User and the login menu
 * otherwise. It then calls ActivateBox, which resolves the type through GetActiveObject and runs
 * that menu's SetupMenu. HideCanvas tweens back down and calls DestroyBox. Started deactivates all
 * twelve panels, and the static instance property lets other scripts reach this manager without a
 * direct reference.
 */
using UnityEngine;
using AldaRex;
using UnityEngine.UI;

namespace AldaRex
{
	public class AldaRexMenuManager : MenuManager
	{
		public FontSelector txtTitle;

		public Menu objLoginMenu;
		public Menu ohjRegisterMenu;
		public Menu objChallengeMenu;
		public Menu objGameSessionsMenu;
		public Menu objRankingsMenu;
		public Menu objLeaderboardsMenu;
		public Menu objBuyCreditsMenu;
		public Menu objGiftsMenu;
		public Menu objProfileMenu;
		public Menu objChatRoomsMenu;
		public Menu objAboutMenu;
		public Menu objAboutGiftsMenu;

		/// <summary>
		/// Cached scene instance, found lazily on first access. If no AldaRexMenuManager is found,
		/// this only logs, and callers get null.
		/// </summary>
		static AldaRexMenuManager s_Instance = null;
		public static AldaRexMenuManager instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = FindObjectOfType(typeof(AldaRexMenuManager)) as AldaRexMenuManager;
					if (s_Instance == null)
						Debug.Log("Could not locate an AldaRexMenuManager object. \n You have to have exactly one AldaRexMenuManager in the scene.");
				}
				return s_Instance;
			}
		}
		void OnApplicationQuit()
		{
			// Clearing the cache on quit makes the next lookup search the scene again rather than
			// reuse the old reference.
			s_Instance = null;
		}

		//=====================================================================

		public void ShowCanvas(PR_MenuType menuType = PR_MenuType.None)
		{
			// Tweens a value from 0 to 1 over 0.5 seconds and hands each step to onCanvasAlpha;
			// HideCanvas runs the same tween from 1 to 0.
			LeanTween.value(gameObject, 0f, 1f, 0.5f).setOnUpdate(onCanvasAlpha);

			// None means the caller left the choice here, so ShowCanvas() with a logged-in user
			// opens ChallengeMenu and without one opens LoginMenu.
			if (menuType == PR_MenuType.None)
			{
				if (PR_User.LoggedIn)
				{
					curPRMenuType = PR_MenuType.ChallengeMenu;
				}else{
					curPRMenuType = PR_MenuType.LoginMenu;
				}
			}
			else
			{
				curPRMenuType = menuType;
			}

			ActivateBox();
		}

		public void SetTitle(string strTitle, bool bLocalise = false)
		{
			txtTitle.SetText(strTitle, bLocalise);
		}

		public void HideCanvas()
		{
			LeanTween.value(gameObject, 1f, 0f, 0.5f).setOnUpdate(onCanvasAlpha);

			DestroyBox();
		}

		void onCanvasAlpha(float val)
		{

		}

		void Awake()
		{
		}

		protected override void Started()
		{
			DeactivateBoxes();
		}

		//=========================

		protected override void ActivateBox()
		{
			// Relies on curPRMenuType being set first; the null check only controls whether the
			// debug message is logged.
			activeObject = GetActiveObject(curPRMenuType);
			if (activeObject == null && GlobalVariables.bShowDebug)
				Debug.Log(curPRMenuType + " doesn't exist");

			activeObject.GetComponent<Menu>().SetupMenu();
		}

		/// <summary>
		/// None, any type without a case and any unassigned field all give null.
		/// </summary>
		protected override Menu GetActiveObject(PR_MenuType type)
		{
			Menu ret = null;
			switch (type)
			{
			case PR_MenuType.LoginMenu:
				ret = objLoginMenu; break;
			case PR_MenuType.RegisterMenu:
				ret = ohjRegisterMenu; break;
			case PR_MenuType.ChallengeMenu:
				ret = objChallengeMenu; break;
			case PR_MenuType.GameSessionsMenu:
				ret = objGameSessionsMenu; break;
			case PR_MenuType.RankingsMenu:
				ret = objRankingsMenu; break;
			case PR_MenuType.LeaderboardsMenu:
				ret = objLeaderboardsMenu; break;
			case PR_MenuType.BuyCreditsMenu:
				ret = objBuyCreditsMenu; break;
			case PR_MenuType.GiftsMenu:
				ret = objGiftsMenu; break;
			case PR_MenuType.ProfileMenu:
				ret = objProfileMenu; break;
			case PR_MenuType.ChatRoomsMenu:
				ret = objChatRoomsMenu; break;
			case PR_MenuType.AboutMenu:
				ret = objAboutMenu; break;
			case PR_MenuType.AboutGiftsMenu:
				ret = objAboutGiftsMenu; break;
			}

			return ret;
		}

		/// <summary>
		/// Calls SetUnActive on every field, so all twelve must be assigned in the inspector.
		/// </summary>
		protected override void DeactivateBoxes()
		{
			objLoginMenu.SetUnActive();
			ohjRegisterMenu.SetUnActive();
			objChallengeMenu.SetUnActive();
			objGameSessionsMenu.SetUnActive();
			objRankingsMenu.SetUnActive();
			objLeaderboardsMenu.SetUnActive();
			objBuyCreditsMenu.SetUnActive();
			objGiftsMenu.SetUnActive();
			objProfileMenu.SetUnActive();
			objChatRoomsMenu.SetUnActive();
			objAboutMenu.SetUnActive();
			objAboutGiftsMenu.SetUnActive();
		}
	}
}
