// Jobs 1 to 4 and 18 on the Title: start and save data, daily bonus, Title buttons, sound, quit dialog.
using System.IO;
using Xunit;

public class TitleTests
{
	static string OldSave(string version)
	{
		return Session.NewSave(
			"Exist=1\nItemList=1,0,0,0,0\nGallery=1,0,0,0,0,0,0,0,0\nTutorial=1\nReview=0\n",
			$"StartDate={Session.Day(-30)}\nGiveBonusDate={Session.Day(-30)}\nBonusCount=1\nPlayCount=3\nHighScore=10\nCoin=50\nGalleryCount=0\n" + version);
	}

	[Fact]
	public void FreshSaveBootsToTitleWithDefaultsThatTheNextStartReads()
	{
		using (var s = new Session())
		{
			string boot = s.Do("wait 1.5");
			Assert.Contains("AdMob createBanner", boot);
			Assert.Contains("PlayHaven request", boot);
			Assert.True(s.Shows("btn_start"));
			Assert.Equal("2", s.Stored("Version"));
			Assert.Equal(Session.Day(0), s.Stored("StartDate"));
			Assert.Equal("0,0,0,0,0,0,0,0,0", s.Stored("Gallery", "PlayerPrefs.txt"));
			Assert.Equal("1", s.Stored("SE", "PlayerPrefs.txt"));
			s.Restart();
			s.Do("wait 1.5");
			Assert.True(s.Shows("btn_start"));
			Assert.False(s.Shows("dailybonus"));
			Assert.Equal("200", s.Stored("Coin"));
		}
	}

	[Fact]
	public void SmallLandscapeScreenGetsTheTallerUIHeight()
	{
		using (var s = new Session(Session.PlayedSave(), "screen=480x320"))
		{
			s.Do("wait 1");
			Assert.Contains(("WindowState/Windows/Title/ItemButton", 173, 88, "btn_item"), s.Show());
			s.Do("click StartButton", "wait 2.6");
			Assert.True(s.Shows("dot"));
		}
	}

	[Fact]
	public void OldSavesAreUpgradedOnce()
	{
		using (var s = new Session(OldSave("")))
		{
			s.Do("wait 0.5");
			Assert.Equal("2", s.Stored("Version"));
			Assert.Equal("0,0,0,0,0", s.Stored("ItemPurchaseList", "PlayerPrefs.txt"));
			Assert.Equal("0", s.Stored("ItemTutorial", "PlayerPrefs.txt"));
			Assert.Equal("50", s.Stored("Coin"));
			string prefs = Path.Combine(s.Save, "PlayerPrefs.txt");
			File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("ItemPurchaseList=0,0,0,0,0", "ItemPurchaseList=1,0,0,0,0"));
			s.Restart();
			s.Do("wait 0.5");
			Assert.Equal("1,0,0,0,0", s.Stored("ItemPurchaseList", "PlayerPrefs.txt"));
		}
		using (var s = new Session(OldSave("Version=1\n")))
		{
			s.Do("wait 0.5");
			Assert.Equal("2", s.Stored("Version"));
			Assert.Equal("", s.Stored("BonusDate"));
		}
	}

	[Fact]
	public void DataResetWipesBothStores()
	{
		using (var s = new Session(Session.PlayedSave(items: "3,0,0,1,0", coin: 5000, highScore: 80), "DataReset=true"))
		{
			s.Do("wait 0.5");
			Assert.Equal("200", s.Stored("Coin"));
			Assert.Equal("0", s.Stored("HighScore"));
			Assert.Equal("0,0,0,0,0", s.Stored("ItemList", "PlayerPrefs.txt"));
			Assert.Equal("0", s.Stored("Tutorial", "PlayerPrefs.txt"));
		}
	}

	[Fact]
	public void FirstDayBonusShowsAfterASecondAndClosesOnATap()
	{
		using (var s = new Session())
		{
			s.Do("wait 0.5");
			Assert.Equal("200", s.Stored("Coin"));
			Assert.False(s.Shows("dailybonus"));
			s.Do("tap 480 320", "wait 0.6");
			Assert.True(s.Shows("dailybonus"));
			Assert.True(s.Shows("Number1"));
			Assert.False(s.Shows("check"));
			s.Do("tap 480 320", "wait 0.1");
			Assert.False(s.Shows("dailybonus"));
			Assert.True(s.Shows("btn_start"));
		}
	}

	[Theory]
	[InlineData(-1, -1, 1, "700", "Number2", 1)]
	[InlineData(-6, -1, 6, "1200", "congratulations", 0)]
	[InlineData(-3, -2, 2, "200", null, 0)]
	[InlineData(-7, -1, 7, "200", null, 0)]
	public void BonusRunsSevenDaysWhileTheDaysFollowEachOther(int start, int last, int count, string coin, string sprite, int checks)
	{
		string save = Session.NewSave("Exist=1\nItemList=0,0,0,0,0\nItemPurchaseList=0,0,0,0,0\nGallery=0,0,0,0,0,0,0,0,0\nTutorial=0\n",
			$"StartDate={Session.Day(start)}\nGiveBonusDate={Session.Day(last)}\nBonusCount={count}\nCoin=200\nVersion=2\nBonusDate=\n");
		using (var s = new Session(save))
		{
			s.Do("wait 1.1");
			Assert.Equal(coin, s.Stored("Coin"));
			var shown = s.Show();
			Assert.Equal(checks, shown.FindAll(o => o.sprite == "check").Count);
			if (sprite != null) Assert.Contains(shown, o => o.sprite == sprite);
			else Assert.DoesNotContain(shown, o => o.sprite == "dailybonus");
		}
	}

	[Fact]
	public void TitleButtonsOpenAddressesSwarmAndLeaderboard()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			s.Do("wait 1");
			Assert.Contains("OpenURL http://www.facebook.com/pages/", s.Tap("facebook_icon"));
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=jp.example.TowerDefense", s.Do("tap 750 600"));
			Assert.Contains("Swarm init", s.Do("click SwarmIcon(Clone)"));
			Assert.Contains("Swarm login", s.Do("click SwarmIcon(Clone)"));
			Assert.Contains("Swarm leaderboards", s.Do("click SwarmIcon(Clone)"));
			Assert.Contains("Social.ShowLeaderboardUI", s.Do("click LeaderboardButton"));
		}
	}

	[Fact]
	public void SoundButtonsMuteAndTheSettingHoldsAtTheNextStart()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Assert.Contains("BGM play 02_menu", s.Do("wait 1.2"));
			s.Do("click SEButton", "click BGMButton");
			Assert.Equal("0", s.Stored("SE", "PlayerPrefs.txt"));
			Assert.True(s.Shows("button_sound_off"));
			Assert.DoesNotContain("SE play", s.Do("click ItemButton"));
			s.Restart();
			Assert.DoesNotContain("BGM play", s.Do("wait 1.2"));
			Assert.True(s.Shows("button_music_off"));
			s.Do("click SEButton");
			Assert.Equal("1", s.Stored("SE", "PlayerPrefs.txt"));
		}
	}

	[Fact]
	public void BackKeyOpensQuitDialogWhoseCancelClosesItAndOkEnds()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			s.Do("wait 0.5", "key Escape", "key Escape");
			Assert.Single(s.Show().FindAll(o => o.sprite == "quit_popup"));
			s.Do("click QuitCancel", "wait 0.1");
			Assert.False(s.Shows("quit_popup"));
			s.Do("key Menu");
			Assert.True(s.Shows("quit_popup"));
			Assert.Contains("Application.Quit", s.Do("click QuitOK"));
			Assert.True(s.Ended);
		}
	}
}
