/*
 * Models the signed-in player and sends player requests: rankings, a data refresh and credit
 * updates. The current player is never cached as an object; ID and Player each parse
 * PR_Profile.Player anew on every read. RefreshPlayerInfo's default callback writes the server's
 * reply back into that string and fires the player-refresh event. Credit changes go through
 * UpdateCredits, which checks the balance locally before posting the change.
 */
using System;
using AldaRex;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_Player : PR_Resource
    {
        //==========================================
        //++++++++++++++Player Info+++++++++++++++++
        //==========================================

        public string user_id = string.Empty;
        public string fb_id = string.Empty;
        public string name = string.Empty;
        public int credits;
        public int win;
        public int lost;

        public ArrayList friendsList { get; set; }
		
        //==========================================
        //==========================================

        public PR_Player()
        {

        }

        public PR_Player(Hashtable data)
        {
            this.SetData(data);
        }

        public static string ID
        {
            get 
            {
                // Parses the whole stored profile just to read _id, and returns an empty string
                // rather than null when no profile is stored.
                if (!string.IsNullOrEmpty(PR_Profile.Player))
                {
                    var player = new PR_Player(PR_Extensions.toHashtable(PR_Profile.Player));
                    return player._id;
                }
                return string.Empty;
            }
        }

        public static PR_Player Player
        {
            get
            {                
                // Each access builds a fresh PR_Player, so edits to the returned object are not
                // saved to the profile.
                if (!string.IsNullOrEmpty(PR_Profile.Player))
                {
                    return new PR_Player(PR_Extensions.toHashtable(PR_Profile.Player));
                }
                return null;
            }
        }

        public static void UpdateCredits(int credits, System.Func<WWW, int> callbackFunction = null)
        {
            // credits is the signed amount to add, so spending 50 passes -50 and the check becomes
            // balance - 50 >= 0; adding 100 tests balance + 100 >= 0. With no player or too few
            // credits nothing is sent and the callback is not called.
            if (Player != null && Player.HasEnoughCredits(-credits))
            {
                Player.UpdatePlayerInfo(credits, callbackFunction);
            }
        }

        public void SetData(Hashtable data)
        {
            Hashtable ht = PR_Utility.ParseHashtable(data, "_id");
            this._id = PR_Utility.ParseString(ht, "$oid");

            this.user_id = PR_Utility.ParseString(data, "user_id");
            this.fb_id = PR_Utility.ParseString(data, "fb_id");
            this.name = PR_Utility.ParseString(data, "name");
            this.credits = PR_Utility.ParseInt(data, "credits");
            this.win = PR_Utility.ParseInt(data, "win");
            this.lost = PR_Utility.ParseInt(data, "lost");
            this.created_at = PR_Utility.ParseDate(data, "created_at");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
        }

        public bool HasEnoughCredits(int credits_to_spend)
        {
            // Zero is allowed: with 30 credits, spending 30 leaves 0 and returns true, while
            // spending 31 leaves -1 and returns false.
            return (credits - credits_to_spend >= 0) ? true : false;
        }

        public void GetRankings(System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            // Sends the stored locale as country_code.
            data.Add("country_code", PR_Profile.Locale);

            if (callbackFunction == null)
            {
                PR_Resource.Get("/player/rankings", data, callBackDefault);
            }
            else
            {
                PR_Resource.Get("/player/rankings", data, callbackFunction);
            }
        }

        public void RefreshPlayerInfo(System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("_id", this._id);

            if (callbackFunction == null)
            {
                PR_Resource.Get("/player/load_data", data, callBackRefresh);
            }
            else
            {
                PR_Resource.Get("/player/load_data", data, callbackFunction);
            }
        }

        public void UpdatePlayerInfo(int credits_to_add, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("_id", this._id);
            data.Add("user_id", this.user_id);
            // The change is sent as a delta (credits_to_add), not as a new balance; the stored
            // profile is not updated here.
            data.Add("credits_to_add", credits_to_add);
            this.credits = PR_Utility.ParseInt(data, "credits");

            if (callbackFunction == null)
            {
                PR_Resource.Post("/player/update_credits", data, callBackDefault);
            }
            else
            {
                PR_Resource.Post("/player/update_credits", data, callbackFunction);
            }
        }

        protected int callBackRefresh(WWW www)
        {
            int status_code = -1;
            // status_code stays -1 unless the reply is a JSON object with both "message" and
            // "code".
            var result = LoadData(www.text, out status_code);

            // Only a 200 reply replaces the stored profile and fires the refresh event with true;
            // any other reply leaves the profile unchanged and fires nothing.
            if (status_code == 200)
            {
                PR_Profile.Player = PR_Extensions.toJson(result);
                PR_Events.FirePlayerRefresnEvent(true);
            }
            return 0;
        }
    }
}
