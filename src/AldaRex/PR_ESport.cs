/*
 * Holds an e-sport event definition (title, session credentials, creator, fee, round and player
 * counts) and requests the full list of events from the server. Instances come either from the
 * six-argument constructor, which stamps the creator from the stored player profile, or from a
 * parsed server Hashtable through SetData. LoadData sends only the app details to /esport/all and
 * hands the response to the caller's callback, or to a default one that logs it outside release
 * builds.
 */
using System.Collections;
using AldaRex;
using UnityEngine;

namespace AldaRex
{
    public class PR_ESport : PR_Resource
    {
        //==========================================
        //==========================================
        public string title = string.Empty;
        public string session_name = string.Empty;
        public string session_password = string.Empty;
        public string creator_player_id = string.Empty;
        public string creator_player_name = string.Empty;
        public int entry_fees;
        public int num_rounds;
        public int num_players;
        //==========================================
        //==========================================

        public PR_ESport()
        {
        }

        public PR_ESport(string title, string session_name, string session_password,
            int entry_fees, int num_rounds, int num_players)
        {
            this.title = title;
            this.session_name = session_name;
            this.session_password = session_password;
            // Needs a stored player profile: PR_Player.Player builds a fresh object from
            // PR_Profile.Player on each read and is null when that string is empty, so reading _id
            // would then throw.
            this.creator_player_id = PR_Player.Player._id;
            this.creator_player_name = PR_Player.Player.name;
            this.entry_fees = entry_fees;
            this.num_rounds = num_rounds;
            this.num_players = num_players;
        }

        public PR_ESport(Hashtable data)
        {
            this.SetData(data);
        }

        /// <summary>
        /// Declared without override, so it hides the base virtual SetData; a call through a
        /// PR_Resource reference runs the base version instead. _id is not set here.
        /// </summary>
        public void SetData(Hashtable data)
        {
            this.title = PR_Utility.ParseString(data, "title");
            this.session_name = PR_Utility.ParseString(data, "session_name");
            this.session_password = PR_Utility.ParseString(data, "session_password");
            this.creator_player_id = PR_Utility.ParseString(data, "creator_player_id");
            this.creator_player_name = PR_Utility.ParseString(data, "creator_player_name");
            this.entry_fees = PR_Utility.ParseInt(data, "entry_fees");
            this.num_rounds = PR_Utility.ParseInt(data, "num_rounds");
            this.num_players = PR_Utility.ParseInt(data, "num_players");
            this.created_at = PR_Utility.ParseDate(data, "created_at");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public void LoadData(System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            if (callbackFunction == null)
            {
                PR_Resource.Get("/esport/all", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Get("/esport/all", data, callbackFunction);
            }
        }

        int callBackDefault(WWW www)
        {
            if (www.error == null)
            {
                if(!PR_Config.bReleaseVersion)
                    Debug.Log(www.text);
            }
            else
            {
                if (!PR_Config.bReleaseVersion)
                    Debug.Log(www.error);
            }
            // Returns 0 whether the request succeeded or failed; both log lines are skipped when
            // PR_Config.bReleaseVersion is set.
            return 0;
        }





    }
}
