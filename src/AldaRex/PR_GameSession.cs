/*
 * Represents a multiplayer game session and wraps the server calls that create, find, join, score
 * and list sessions. Settings for creating or joining come from PR_StaticVariables.curESport, and
 * player identity comes from the stored PR_Player and PR_User profiles, so those must be loaded
 * first. The current session is rebuilt on each read of GameSession from the JSON held in
 * PR_Profile.Session, and UpdateRound reports a score against that instance's _id. Every request
 * carries the app details and goes through PR_Resource.Get or Post with the caller's callback or a
 * logging default.
 */
using System;
using AldaRex;
using System.Collections;
using UnityEngine;

namespace AldaRex
{
    public class PR_GameSession : PR_Resource
    {
        //==========================================
        //++++++++++++++Session Info+++++++++++++++++
        //==========================================
        public string user_id = string.Empty;
        public string creator_player_id = string.Empty;
        public string winner_player_id = string.Empty;
        public string type = string.Empty;
        public string room_name = string.Empty;		//Used to identify private rooms
        public bool available;
        public bool bPrivate;
        public bool completed;
        public int entry_fees;
        public int num_players;
        public int num_rounds;
        public Hashtable round_data;
        public DateTime expiry_at;
        //==========================================
        //==========================================

        public PR_GameSession()
        {
        }


        public PR_GameSession(Hashtable data)
        {
            this.SetData(data);
        }

        /// <summary>
        /// Returns a new object on every read, parsed from PR_Profile.Session, or null when no
        /// session JSON is stored; changes to the returned object do not touch the stored JSON.
        /// </summary>
        public static PR_GameSession GameSession
        {
            get
            {
                if (!string.IsNullOrEmpty(PR_Profile.Session))
                {
                    return new PR_GameSession(PR_Extensions.toHashtable(PR_Profile.Session));
                }
                return null;
            }
        }

        public void SetData(Hashtable data)
        {
            // The server sends _id as a nested object in MongoDB extended JSON, so the id string
            // is read from its "$oid" key, as in {"_id":{"$oid":"..."}}.
            Hashtable ht = PR_Utility.ParseHashtable(data, "_id");
            this._id = PR_Utility.ParseString(ht, "$oid");

            this.user_id = PR_Utility.ParseString(data, "user_id");
            this.creator_player_id = PR_Utility.ParseString(data, "creator_player_id");
            this.winner_player_id = PR_Utility.ParseString(data, "winner_player_id");
            this.type = PR_Utility.ParseString(data, "type");
            this.available = PR_Utility.ParseBool(data, "available");
            // The server key "private" maps to bPrivate, since private is a reserved word in C#.
            this.bPrivate = PR_Utility.ParseBool(data, "private");
            this.completed = PR_Utility.ParseBool(data, "completed");
            this.entry_fees = PR_Utility.ParseInt(data, "entry_fees");
            this.num_players = PR_Utility.ParseInt(data, "num_players");
            this.num_rounds = PR_Utility.ParseInt(data, "num_rounds");
            this.round_data = PR_Utility.ParseHashtable(data, "round_data");
            this.created_at = PR_Utility.ParseDate(data, "created_at");
            this.updated_at = PR_Utility.ParseDate(data, "updated_at");
            this.expiry_at = PR_Utility.ParseDate(data, "expiry_at");
        }

        public void CreateOrJoinSession(System.Func<WWW, int> callbackFunction = null)
        {
            // Returns without sending anything, and without calling the callback, when no e-sport
            // is selected.
            PR_ESport e = PR_StaticVariables.curESport;
            if (e == null)
                return;

            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);
            data.Add("player_id", PR_Player.Player._id);
            // The name comes from PR_User.User while the id comes from PR_Player.Player; both
            // profiles must be present or these lines throw.
            data.Add("player_name", PR_User.User.name);
            data.Add("session_name", e.session_name);
            data.Add("session_password", e.session_password);
            // The e-sport title is sent as the session type.
            data.Add("type", e.title);
            data.Add("entry_fees", e.entry_fees);
            data.Add("num_players", e.num_players);
            data.Add("num_rounds", e.num_rounds);
            if (callbackFunction == null)
            {
                PR_Resource.Post("/game_session/create_or_join", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Post("/game_session/create_or_join", data, callbackFunction);
            }
        }

        /// <summary>
        /// Uses Get, so the player id and session name go to /game_session/find_room through
        /// PR_Connector's GET path rather than a POST.
        /// </summary>
        public void FindPrivateSessions(string session_name, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);
            data.Add("player_id", PR_Player.Player._id);
            data.Add("session_name", session_name);

            if (callbackFunction == null)
            {
                PR_Resource.Get("/game_session/find_room", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Get("/game_session/find_room", data, callbackFunction);
            }
        }

        public void JoinPrivateSession(System.Func<WWW, int> callbackFunction = null)
        {
            PR_ESport e = PR_StaticVariables.curESport;
            if (e == null)
                return;

            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("player_id", PR_Player.Player._id);
            data.Add("player_name", PR_Player.Player.name);
            // Joins by the selected e-sport's _id and its password.
            data.Add("session_id", e._id);
            data.Add("session_password", e.session_password);
            if (callbackFunction == null)
            {
                PR_Resource.Post("/game_session/join_room", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Post("/game_session/join_room", data, callbackFunction);
            }
        }

        public void UpdateRound(int score, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);
            // Uses this instance's _id, so call it on a session obtained from GameSession or
            // filled by SetData; a session made with the empty constructor has a null _id.
            data.Add("session_id", _id);
            data.Add("user_id", PR_User.User._id);
            data.Add("player_id", PR_Player.Player._id);
            data.Add("player_name", PR_User.User.name);
            data.Add("score", score);

            if (callbackFunction == null)
            {
                PR_Resource.Post("/game_session/update_round", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Post("/game_session/update_round", data, callbackFunction);
            }
        }

        public void GetGameSessions(bool bCompleted, System.Func<WWW, int> callbackFunction = null)
        {
            Hashtable data = new Hashtable();

            this.AddAppDetails(ref data);

            data.Add("player_id", PR_Player.Player._id);

            // Sent as the strings "true" and "false", not as a bool, so the filter travels as text
            // in the request.
            if (bCompleted)
                data.Add("completed", "true");
            else
                data.Add("completed", "false");

            if (callbackFunction == null)
            {
                PR_Resource.Get("/game_session/datas", data, this.callBackDefault);
            }
            else
            {
                PR_Resource.Get("/game_session/datas", data, callbackFunction);
            }
        }
    }
}
