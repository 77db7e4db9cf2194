/*
 * Pooled row for one PR_ESport session that lets the player join it. Initialise fills plain Text
 * fields with a one-based number and the session's details. onJoin checks credits against the
 * entry fee, records the session in PR_StaticVariables, asks PR_GameSession to create or join, and
 * shows the busy box until callbackSession runs. On a 200 response the callback stores the session
 * and player JSON in PR_Profile and loads the challenge scene after a fade.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using AldaRex;

namespace AldaRex
{
    public class btnSessionResult : PoolObject 
    {
        public Text txtNum;
        public Text txtName;
        public Text txtCreator;
        public Text txtFees;
        public Text txtPlayers;
        public Text txtRounds;
        public UI_Button btnJoin;

        PR_ESport esport;

        void Start()
        {
            btnJoin.AddEventListener(gameObject, "onJoin", "onSelectionChanged");
        }
        
        public void Initialise(int rankIndex, PR_ESport esport)
        {
            this.esport = esport;

            txtNum.text = (rankIndex + 1).ToString();
            txtName.text = esport.session_name;
            txtCreator.text = esport.creator_player_id;
            txtFees.text = esport.entry_fees.ToString();
            txtPlayers.text = esport.num_players.ToString();
            txtRounds.text = esport.num_rounds.ToString();
        }
        
        void onJoin()
        {
            // Without enough credits for entry_fees nothing happens here and no request is sent.
            if (PR_Player.Player.HasEnoughCredits(esport.entry_fees))
            {
                PR_StaticVariables.curESport = esport;

                PR_GameSession gameSession = new PR_GameSession();
                gameSession.CreateOrJoinSession(callbackSession);

                BusyIndicatorBox.instance.Show();
            }
        }

        /// <summary>
        /// The busy box is hidden first, so it closes whatever the reply holds. A reply lacking any
        /// of the session, player or code keys changes nothing further. Any code other than 200
        /// shows an error box, and the method always returns 0.
        /// </summary>
        int callbackSession(WWW www)
        {
            BusyIndicatorBox.instance.Hide();

            Hashtable hashResults = (Hashtable)MiniJSON.jsonDecode(www.text);
            int responseCode = -1;

            // Parse session information if available
            if (hashResults != null && hashResults.ContainsKey("session") && hashResults.ContainsKey("player") && hashResults.ContainsKey("code"))
            {
                responseCode = PR_Utility.ParseInt(hashResults, "code");
                if (responseCode == 200)
                {
                    Hashtable sessionData = PR_Utility.ParseHashtable(hashResults, "session");
                    Hashtable playerData = PR_Utility.ParseHashtable(hashResults, "player");

                    PR_Profile.Session = sessionData.toJson();
                    PR_Profile.Player = playerData.toJson();

                    FadeManager.instance.FadeOut();
                    // The half-second delay gives FadeOut time to run before the scene is
                    // replaced.
                    Invoke("LoadChallangeGame", 0.5f);
                }
                else
                {
                    UI_MessageBox.instance.Show(null, "Error!", "Error while joing a new game session! Please check your internet connection and try again later!", MessageBoxType.OK, 0);
                }
            }
            return 0;
        }

        void LoadChallangeGame()
        {
            Application.LoadLevel("AldaRex_Game_Challenge");
        }
    }
}
