/*
 * Each property gets and sets one BaseProfile value under its own key, so every read goes back to
 * BaseProfile and this class holds no copy of its own.
 */
namespace AldaRex
{
	/// <summary>
	/// The online account and the server lists cached in PlayerPrefs; an unset string reads "".
	/// </summary>
	public static class PR_Profile
	{
		/// <summary>
		/// This is the login reply's user table as JSON. PR_User.User rebuilds a PR_User from it,
		/// and an empty value means logged out.
		/// </summary>
		public static string User { get { return BaseProfile.GetStringValue("PR_User"); } set { BaseProfile.SetStringValue("PR_User", value); } }
		/// <summary>
		/// This is the login reply's player table as JSON, written together with User on each
		/// status 200.
		/// </summary>
		public static string Player { get { return BaseProfile.GetStringValue("PR_Player"); } set { BaseProfile.SetStringValue("PR_Player", value); } }
		/// <summary>
		/// PR_User.Logout clears this together with User, Player and GameSessions. The other values
		/// here are kept through a logout.
		/// </summary>
		public static string Session { get { return BaseProfile.GetStringValue("PR_Session"); } set { BaseProfile.SetStringValue("PR_Session", value); } }
		public static string ESports { get { return BaseProfile.GetStringValue("PR_ESports"); } set { BaseProfile.SetStringValue("PR_ESports", value); } }
		public static string Rankings { get { return BaseProfile.GetStringValue("PR_Rankings"); } set { BaseProfile.SetStringValue("PR_Rankings", value); } }
		public static string GameSessions { get { return BaseProfile.GetStringValue("PR_GameSessions"); } set { BaseProfile.SetStringValue("PR_GameSessions", value); } }
		/// <summary>
		/// After a Facebook login, AldaRex sets this to the player's own Facebook id.
		/// </summary>
		public static string Friends { get { return BaseProfile.GetStringValue("PR_Friends"); } set { BaseProfile.SetStringValue("PR_Friends", value); } }
		public static string Locale { get { return BaseProfile.GetStringValue("PR_Locale"); } set { BaseProfile.SetStringValue("PR_Locale", value); } }
		public static string InstallCaches { get { return BaseProfile.GetStringValue("PR_InstallCaches"); } set { BaseProfile.SetStringValue("PR_InstallCaches", value); } }
		/// <summary>
		/// This is the only flag here, stored through BaseProfile's bool accessors.
		/// </summary>
		public static bool Installed { get { return BaseProfile.GetBoolValue("PR_Installed"); } set { BaseProfile.SetBoolValue("PR_Installed", value); } }
	}
}
