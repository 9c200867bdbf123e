using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static int Videos()
	{
		return Regex.Matches(Play.output.ToString(), "AdColony: video in zone").Count;
	}

	static void GameOver()
	{
		PlayerStats.instance.currentHp = 1;
		for (int i = 0; i < 3600 && !LevelManager.instance.watchAdButton.activeSelf; i++)
			Host.Frame();
		Assert.True(LevelManager.instance.watchAdButton.activeSelf);
	}

	// Issue 7.1: a plain ad plays, from the random rotation and then in turn, and the ads-running flag clears when it ends
	[Fact]
	public void PlainAdsPlay()
	{
		Play.Game();
		LP_AdsManager ads = LevelManager.instance.adsManager;
		for (int i = 1; i <= 3; i++)
		{
			ads.adsRunning = true;
			Play.Do("click RunAd");
			Assert.Equal(i, Videos());
			Assert.False(ads.adsRunning);
		}
		Play.NoErrors();
	}

	// Issue 7.2 and 13.3: the rewarded offer shows the zone's amount; accepting pays one gem on the done panel and the HUD, declining closes it; the hidden next-level panel comes back
	[Fact]
	public void RewardedAdPaysAGem()
	{
		Play.Game();
		Assert.Equal(Consts.startingCurrency.ToString(), Play.Find<UILabel>("Currency").text);
		GameObject panel = LevelManager.instance.nextLevelCampaignPanel;
		panel.SetActive(true);
		Play.Do("click ShowIncentiveAd");
		Assert.Equal(AdColony.DefaultV4VCAmount.ToString(), Play.Find<UILabel>("AdValue").text);
		Assert.False(panel.activeSelf);
		Play.Do("click AcceptAd");
		Assert.Equal((false, true, "1"), (panel.activeSelf, GameObject.Find("AdDone") != null, Play.Find<UILabel>("AdValue").text));
		Assert.Equal((Consts.startingCurrency + 1).ToString(), Play.Find<UILabel>("Currency").text);
		Play.Do("click CloseAd");
		Assert.True(panel.activeSelf);
		Play.Do("click ShowIncentiveAd");
		Play.Do("click DeclineAd");
		Assert.Equal((true, null), (panel.activeSelf, GameObject.Find("AdOffer")));
		Assert.Equal(Consts.startingCurrency + 1, Play.Find<LP_Gems>("Gems").GetGemValue());
		Play.NoErrors();
	}

	// Issue 7.3: after a game over the watch-ad button pays a gem, shows an ad and loads the menu; the gem outlives the load
	[Fact]
	public void WatchAdPaysAGem()
	{
		Play.Game(type: GameType.GamePlayType.survival);
		GameOver();
		int videos = Videos();
		Play.Do("click WatchAdButton");
		Assert.Equal(videos + 1, Videos());
		Host.Frame();
		Assert.NotNull(GameObject.Find("MainMenu"));
		Application.LoadLevel(1);
		Host.Frame();
		Assert.Equal(Consts.startingCurrency + 1, Play.Find<LP_Gems>("Gems").GetGemValue());
		Play.NoErrors();
	}

	// Issue 7.4: one game over in every Consts.adsForDeaths shows an ad; with no video the flag clears and the game goes on
	[Fact]
	public void GameOversShowAds()
	{
		Play.Game(type: GameType.GamePlayType.survival);
		LP_AdsManager ads = LevelManager.instance.adsManager;
		for (int i = 1; i <= 2 * Consts.adsForDeaths; i++)
		{
			if (i == Consts.adsForDeaths + 1)
				AdColony.Configure("1.0", "app");
			GameOver();
			if (GameObject.Find("AdOffer") != null)
				Play.Do("click AcceptAd");
			Assert.False(ads.adsRunning);
			Play.Do("click ContinueButton");
		}
		Assert.Equal(1, Videos());
		Play.NoErrors();
	}
}
