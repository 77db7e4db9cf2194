/*
 * Pooled leaderboard row that shows a PR_Score's player name and score beside a one-based rank.
 */
using UnityEngine;

using UnityEngine.UI;

using AldaRex;

namespace AldaRex
{
    public class btnLeaderboard : PoolObject 
    {
        public FontSelector txtRank;
        public FontSelector txtName;
        public FontSelector txtScore;

        PR_Score score;

        public void Initialise(int rankIndex, PR_Score score)
        {
            this.score = score;

            // rankIndex is zero-based, so index 0 is shown as rank 1.
            txtRank.SetText((rankIndex + 1).ToString(), false);

            txtName.SetText(score.player_name, false);
            txtScore.SetText(score.score.ToString(), false);            
        }        
    }	
}
