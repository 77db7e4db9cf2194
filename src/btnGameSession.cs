/*
 * Pooled row summarising one PR_GameSession for the current player: entry fee, status, winner
 * name, and how many players have scored out of the session's total.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using AldaRex;

public class btnGameSession : PoolObject
{
    PR_GameSession gameSession;
    public FontSelector txtFees;
    public FontSelector txtPeople;
    public FontSelector txtWinner;
    public FontSelector txtStatus;

    public UI_Button btnDetails;

    protected override void Started()
    {
        btnDetails.AddEventListener(gameObject, "onDetails", "onSelectionChanged");
    }

	public void Initialise (PR_GameSession session) 
    {
        gameSession = session;
        txtFees.SetText(session.entry_fees.ToString(), false);

        // Status is Won or Lost only once the session is completed, judged by comparing
        // winner_player_id with the local player's _id; otherwise it is Waiting.
        if (session.completed)
        {
            if (session.winner_player_id == PR_Player.Player._id)
            {
                txtStatus.SetText("Won", false);
            }
            else
            {
                txtStatus.SetText("Lost", false);
            }
        }
        else
        {
            txtStatus.SetText("Waiting", false);
        }

        string winnerName = "pending";
        int numPlayers = 0;
        // Each round_data value is one player's hashtable. The winner's name comes from the entry
        // whose player_id matches, or stays pending. A score of -1 is not counted; for example,
        // scores 10, -1, 7 out of 4 show (2/4).
        foreach (DictionaryEntry data in session.round_data)
        {
            Debug.Log(data.Key + " " + data.Value);
            Hashtable hashData = (Hashtable)data.Value;
            string playerID = PR_Utility.ParseString(hashData, "player_id");
            string playerName = PR_Utility.ParseString(hashData, "player_name");
            int score = PR_Utility.ParseInt(hashData, "score");
            if (session.winner_player_id == playerID)
            {
                winnerName = playerName;
            }
            if (score != -1)
            {
                numPlayers++;
            }
        }

        txtWinner.SetText(winnerName, false);
        txtPeople.SetText(string.Format("({0}/{1})", numPlayers, session.num_players), false);
	}	
}
