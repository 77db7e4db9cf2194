/*
 * Pooled card offering entry into a PR_ESport competition. Initialise shows the title, fees,
 * rounds and player count, with a prize of the whole pot less ten percent. Pressing the card
 * checks credits, stores the esport in PR_StaticVariables and asks PR_GameSession to create or
 * join a session. callbackSession loads the challenge scene once the server answers with code 200.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using AldaRex;


public class btnEnterCompetition : PoolObject
{
    public FontSelector txtTitle;
    public FontSelector txtWinCredits;
    public FontSelector txtFees;
    public FontSelector txtRounds;
    public FontSelector txtPlayer;
    public UI_Button btnCompetition;

    PR_ESport esport;

    protected override void Started()
    {
        btnCompetition.AddEventListener(gameObject, "onEnterCompetition", "onSelectionChanged");
    }

    public void Initialise(PR_ESport esport)
    {
        this.esport = esport;
        txtTitle.SetText(esport.title, false);

        int totalCredits = esport.entry_fees * esport.num_players;
        // The maths is integer: 50 fees times 4 players gives 200, minus 200*10/100 = 20, so 180;
        // with 3 times 3 = 9, 90/100 is 0 and the full 9 is shown.
        int winCredits = totalCredits - (totalCredits * 10 / 100);
        txtWinCredits.SetText(string.Format("PLAY NOW and win {0} credits", winCredits), false, ELanguage.None);
        txtFees.SetText(esport.entry_fees.ToString(), false);
        txtRounds.SetText(esport.num_rounds.ToString(), false);
        txtPlayer.SetText(esport.num_players.ToString(), false);
    }

    void onEnterCompetition()
    {
        // Load next game scene
        if (PR_Player.Player.HasEnoughCredits(esport.entry_fees))
        {
            PR_StaticVariables.curESport = esport;
            
            PR_GameSession gameSession = new PR_GameSession();            
            gameSession.CreateOrJoinSession(callbackSession);

            BusyIndicatorBox.instance.Show();
        }
    }

    int callbackSession(WWW www)
    {
        BusyIndicatorBox.instance.Hide();

        Hashtable hashResults = (Hashtable)MiniJSON.jsonDecode(www.text);
        int responseCode = -1;

        // Parse session information if available
        if (hashResults != null && hashResults.ContainsKey("session") && hashResults.ContainsKey("player") && hashResults.ContainsKey("code"))
        {
            // Only code 200 stores the session and player JSON in PR_Profile; any other code shows
            // an error box.
            responseCode = PR_Utility.ParseInt(hashResults, "code");
            if (responseCode == 200)
            {
                Hashtable sessionData = PR_Utility.ParseHashtable(hashResults, "session");
                Hashtable playerData = PR_Utility.ParseHashtable(hashResults, "player");

                PR_Profile.Session = sessionData.toJson();
                PR_Profile.Player = playerData.toJson();

                FadeManager.instance.FadeOut();
                // LoadChallangeGame runs by name after 0.5 s so FadeOut can play first.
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
