/*
 * Pooled ranking row for a PR_Player. It shows a one-based rank, the name, and win and loss
 * counts. Started hooks its challenge button to onChallenge by name.
 */
using UnityEngine;

using UnityEngine.UI;

using AldaRex;

public class btnRank : PoolObject 
{
    PR_Player player;

    public FontSelector txtRank;
    public FontSelector txtName;
    public FontSelector txtWin;
    public FontSelector txtLost;

    public UI_Button btnChallenge;

    protected override void Started()
    {
        btnChallenge.AddEventListener(gameObject, "onChallenge", "onSelectionChanged");
    }

    public void Initialise(int rankIndex, PR_Player player)
    {
        this.player = player;

        // rankIndex 0 shows as rank 1.
        txtRank.SetText((rankIndex + 1).ToString(), false);

        txtName.SetText(player.name, false);
        txtWin.SetText(player.win.ToString(), false);
        txtLost.SetText(player.lost.ToString(), false);
    }

    void onChallenge()
    {
    }
}
