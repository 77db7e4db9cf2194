/*
 * Models one score entry for a player and level, and sends score uploads and leaderboard queries.
 * UpdateScore needs a logged-in player: it reads the id, fb_id, name and picture from the stored
 * PR_Player and PR_User profiles and posts them with the score and locale to /player/level_data.
 * LoadLeaderboard chooses the country scope from the score type and an optional fb id list, then
 * queries /leaderboard/datas.
 */
using System.Collections;
using AldaRex;
using UnityEngine;

namespace AldaRex
{
    /********************
Any Individual player can have many scores in many levels
********************/
    public class PR_Score : PR_Resource
    {
        //==========================================
        //++++++++++++Score Info+++++++++++++++++
        //==========================================

        public string fb_id = string.Empty;
        public string player_name = string.Empty;
        public string player_id = string.Empty;
        public string country_code = string.Empty;
        public string profile_picture = string.Empty;

        public double score;
        public int level_index;
        public bool is_weekly_score;
        //==========================================
        //==========================================

        public PR_Score()
        {
        }

        public PR_Score(Hashtable data)
        {
            this.SetData(data);
        }

        public void SetData(Hashtable data)
        {
            this.fb_id = PR_Utility.ParseString(data, "fb_id");
            this.player_name = PR_Utility.ParseString(data, "player_name");
            this.player_id = PR_Utility.ParseString(data, "player_id");
            this.country_code = PR_Utility.ParseString(data, "country_code");
            this.profile_picture = PR_Utility.ParseString(data, "profile_picture");
            // score is held as a double, though UpdateScore sends an int.
            this.score = PR_Utility.ParseDouble(data, "score");
            this.level_index = PR_Utility.ParseInt(data, "level_index");
            this.is_weekly_score = PR_Utility.ParseBool(data, "is_weekly_score");
        }

        public void UpdateScore(int score, int levelIndex = -1, bool bDontUpdateForSmallerScore = true,
            System.Func<WWW, int> callbackFunction = null)
        {
            // Logs and returns without calling the callback when no player profile is stored.
            if (string.IsNullOrEmpty(PR_Player.ID))
            {
                Debug.Log("Need to login to post the scores.");
                return;
            }

            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("player_id", PR_Player.ID);

            data.Add("fb_id", PR_Player.Player.fb_id);
            // PR_User.User must also be present here, or reading name throws.
            data.Add("player_name", PR_User.User.name);
            data.Add("profile_picture", PR_User.User.profile_picture);

            data.Add("score", score);
            // levelIndex is -1 when the caller gives no level.
            data.Add("level_index", levelIndex);

            data.Add("country_code", PR_Profile.Locale);

            // The flag is inverted for the server: the default bDontUpdateForSmallerScore = true
            // sends "false", and false sends "true".
            data.Add("update_on_smaller_score", bDontUpdateForSmallerScore ? "false" : "true");
            // Uploads from here are always marked as non-weekly.
            data.Add("is_weekly_score", "false");

            if (callbackFunction == null)
            {
                PR_Resource.Post("/player/level_data", data, callBackDefault);
            }
            else
            {
                PR_Resource.Post("/player/level_data", data, callbackFunction);
            }
        }

        public void LoadLeaderboard(ScoreType type, string strFBIDs, int pageNo = 1, int numPerPage = 10,
            System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            // A type other than Global or Local adds no country_code unless strFBIDs is given.
            if (type == ScoreType.Global)
            {
                //We use "all" (not using Locale) for Country_code to get global data of all countries
                data.Add("country_code", "all");
            }
            else if (type == ScoreType.Local)
            {
                data.Add("country_code", PR_Profile.Locale);
            }

            if (!string.IsNullOrEmpty(strFBIDs))
            {
                // A non-empty fb id list forces the scope to "all", overriding Local. The indexer
                // is used because country_code may already be present, where Add would throw.
                data["country_code"] = "all";
                data.Add("fb_ids", strFBIDs);
            }

            if (callbackFunction == null)
            {
                PR_Resource.Get("/leaderboard/datas", data, callBackDefault);
            }
            else
            {
                PR_Resource.Get("/leaderboard/datas", data, callbackFunction);
            }
        }

        int callBackDefault(WWW www)
        {
            if (www.error == null)
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.text);
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.error);
            }

            return 0;
        }
    }
}
