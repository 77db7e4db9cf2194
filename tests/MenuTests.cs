using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void BootClearsFirstRunDataAndReachesTheMainMenu()
	{
		Load("PreSplash");
		Assert.Equal(0.5f, PlayerProfile.VolumeMusic);
		Wait(14f);
		Assert.Equal("IntroMenu", Application.loadedLevelName);
		Do("click btnSkip", "wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Shown(Get<MainMenu>()));
		Assert.True(Get<MainMenu>().btnCampaign.gameObject.activeInHierarchy);
	}
}
