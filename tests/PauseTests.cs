// Jobs 12, 18 in play and 20: pause, the quit dialog during a round, and test mode.
using System.Linq;
using Xunit;

public class PauseTests
{
	[Fact]
	public void PauseFreezesPlayAndItsButtonsResumeAndOpenAds()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			s.Do("wait 1", "click StartButton", "wait 5");
			// Five seconds after Start the pause button neither sounds nor opens the pause screen.
			Assert.DoesNotContain("SE play", s.Do("click PauseButtonAnchor"));
			Assert.False(s.Shows("pause_bg"));
			s.Do("wait 5.1");
			// After 5.1 s more the same click pauses.
			Assert.Contains("SE play 03_button1", s.Do("click PauseButtonAnchor"));
			Assert.True(s.Shows("pause_bg"));
			var field = Round.Sushi(s);
			s.Do("wait 1");
			// The sushi on the field are unchanged after a second, so play is frozen.
			Assert.Equal(field, Round.Sushi(s));
			for (int ad = 1; ad <= 4; ad++)
			{
				string opened = s.Do("click PauseAd" + ad);
				// Each of the four ad buttons logs its own tap name, Ad01Tap to Ad04Tap, yet all
				// open the same store link.
				Assert.Contains($"analytics event Game Ad Ad0{ad}Tap", opened);
				Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.unity3d.CrayzCars", opened);
			}
			s.Do("click PlayButton", "wait 0.5");
			Assert.False(s.Shows("pause_bg"));
			Assert.NotEqual(field, Round.Sushi(s));
		}
	}

	[Fact]
	public void RetryRestartsTheRoundAndMenuReturnsToTheTitle()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Round.Start(s);
			Round.Survive(s, 1);
			// Steps 0.1 s at a time until the buzzer marks a miss; the loop has no limit.
			while (!s.Do("wait 0.1").Contains("08_buzzer")) { }
			Assert.True(Round.Score(s) > 0 && s.Shows("batsu_red"));
			s.Do("click PauseButtonAnchor", "click RetryButton", "wait 0.1");
			Assert.Equal(0, Round.Score(s));
			Assert.False(s.Shows("batsu_red") || s.Shows("pause_bg"));
			Assert.Empty(Round.Sushi(s));
			// After a retry the countdown is printed again within 6.5 s; carriage returns are
			// dropped so the line ends match.
			Assert.Contains("3\n2\n1\nGameStart", s.Do("wait 6.5").Replace("\r", ""));
			s.Do("wait 1", "click PauseButtonAnchor");
			Assert.Contains("Title", s.Do("click MenuButton", "wait 0.1"));
			Assert.True(s.Shows("btn_start"));
			Assert.False(s.Shows("game_bg"));
		}
	}

	[Fact]
	public void BackKeyInPlayFreezesGameTimeUntilCancelled()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Round.Start(s);
			s.Do("wait 1", "key Escape");
			Assert.True(s.Shows("quit_popup"));
			var field = Round.Sushi(s);
			// Tapping the first sushi while the quit popup is open neither scores nor changes the
			// field.
			s.Do("wait 1", $"tap {field[0].x} {field[0].y}");
			Assert.Equal(field, Round.Sushi(s));
			Assert.Equal(0, Round.Score(s));
			s.Do("click QuitCancel", "wait 0.5");
			Assert.False(s.Shows("quit_popup"));
			Assert.NotEqual(field, Round.Sushi(s));
		}
	}

	[Fact]
	public void TestModePanelSetsItemEffectsAndGetFlagsBringItems()
	{
		using (var s = new Session(Session.PlayedSave(), "TestMode=true", "GetFlagHashi=1"))
		{
			Round.Start(s);
			Assert.Equal(5, s.Show().Count(o => o.sprite == "test_button"));
			// Buttons 1, 4 and 5 turn on ocha, miso and hashi; pressing 4 and 5 again turns them
			// off, and 2 turns on shoyu.
			s.Do("click TestButton1", "click TestButton4", "click TestButton5");
			foreach (string icon in new[] { "itemicon_ocha", "itemicon_miso", "itemicon_hashi" }) Assert.True(s.Shows(icon), icon);
			s.Do("click TestButton4", "click TestButton5", "click TestButton2");
			Assert.False(s.Shows("itemicon_miso") || s.Shows("itemicon_hashi"));
			Assert.True(s.Shows("itemicon_shoyu"));
			var maguro = Round.Lone(s, "maguro");
			s.Do($"tap {maguro.x} {maguro.y}");
			// With shoyu on, one maguro tap scores 3.
			Assert.Equal(3, Round.Score(s));
			s.Do("click TestButton2", "click TestButton5");
			maguro = Round.Lone(s, "maguro");
			// With shoyu off and hashi on, a tap 100 px to the side of the maguro, towards the
			// middle of the 960 px screen, still counts and raises the score from 3 to 4.
			s.Do($"tap {maguro.x + (maguro.x > 480 ? -100 : 100)} {maguro.y}");
			Assert.Equal(4, Round.Score(s));
			while (!s.Do("wait 0.1").Contains("08_buzzer")) { }
			Assert.True(s.Shows("batsu_red"));
			// Button 3 clears the miss mark.
			s.Do("click TestButton3");
			Assert.False(s.Shows("batsu_red"));
			Round.Until(s, "item_hashi");
			while (!s.Shows("btn_result_retry")) s.Do("wait 1");
			s.Do("wait 5");
			s.Tap("btn_result_retry");
			// After a retry from the results, the test buttons still work in the new round.
			s.Do("wait 7", "click TestButton2");
			maguro = Round.Lone(s, "maguro");
			s.Do($"tap {maguro.x} {maguro.y}");
			Assert.Equal(3, Round.Score(s));
			while (!s.Do("wait 0.1").Contains("08_buzzer")) { }
			s.Do("click TestButton3");
			Assert.False(s.Shows("batsu_red"));
		}
	}

	[Fact]
	public void TestModeBonusDaySetsNineThousandCoins()
	{
		// A null save starts without a saved game; the tap at 480, 320 hits the centre of the
		// screen.
		using (var s = new Session(null, "TestMode=true"))
		{
			s.Do("wait 1.1", "tap 480 320", "click ItemButton", "wait 0.1");
			Assert.Equal(9999, Round.Number(s, "coin"));
		}
	}
}
