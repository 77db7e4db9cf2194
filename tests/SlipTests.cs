/*
 * Two game tests drive a loaded scene through scripted clicks and waits, then check dialog text or
 * saved analytics; Skip clears cabin dialogs between steps.
 */
using UnityEngine;
using Xunit;

/// <summary>Slips of the first commit that no job test took: each through the job it broke.</summary>
public class SlipTests : GameTest
{
	/// <summary>
	/// Clicks the cabin dialog's skip button while it is shown, at most nine times, waiting 0.3
	/// seconds after each.
	/// </summary>
	static void Skip()
	{
		for (int i = 0; i < 9 && Shown(DialogBox_Cabin.instance); i++)
			Do("click DialogBox_Cabin/btnSkip", "wait 0.3");
	}

	[Fact]
	public void MagazineReadPastPage5UnreportedCostsPointsWithItsReason()
	{
		// Clearing saved data keeps earlier runs' analytics out of the assertions.
		PlayerProfile.ClearSavedData();
		Load("Game");
		TriggerArea zone = null;
		SceneLoader.Build(() =>
		{
			zone = SceneLoader.Add<TriggerArea>();
			Scene001_InteractiveObject shelf = SceneLoader.Add<Scene001_InteractiveObject>("Shelf", zone.transform);
			shelf.objectType = Scene001ObjectType.Shelf;
			zone.ActionHUDBox = shelf;
		});
		Wait(1f);
		// Fires the trigger directly with the player's collider, so the player need not move into
		// the zone.
		zone.SendMessage("OnTriggerEnter", PlayerController.instance.GetComponent<Collider>());
		Do("wait 0.1", "click Shelf/btnEnter", "wait 1", "click btnBook08", "wait 1", "click btnNext");
		// Ticks one box on each of six pages, advancing a page after each tick.
		foreach (string tick in new[] { "pg01_chkBox_02", "pg02_chkBox_01", "pg03_chkBox_01", "pg04_chkBox_01", "pg05_chkBox_02", "pg06_chkBox_01" })
			Do("click " + tick, "click btnNext");
		Do("wait 1.5");
		Assert.Equal(Localisation.instance.GetText("ID_PornNotReported"), DialogBox_Cabin.instance.txtDetails.Text);
		Assert.Contains("\"ID_DA_Wrong_PornNotReported\"", PlayerProfile.DetailedAnalytics);
	}

	[Fact]
	public void ASecondEndingCountsNoSecondWin()
	{
		PlayerProfile.ClearSavedData();
		// Both runs share one saved profile, since it is cleared only before the loop.
		for (int run = 0; run < 2; run++)
		{
			Load("EndingMenu");
			Wait(2f);
			Skip();
			Wait(9f);
		}
		// After two runs, the summary's last four lines must read 1, 0, 0, 0.
		Assert.EndsWith("\n1\n0\n0\n0", Get<SummaryMenu>().txtAnalyticsDetails.Text);
	}
}
