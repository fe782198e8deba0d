// Jobs 13 to 15: the Result screen, its popups and the share bonus.
using System;
using Xunit;

public class ResultTests
{
	[Fact]
	public void ResultCountsScoreThenCoinsAndSavesANewHighScore()
	{
		using (var s = new Session(Session.PlayedSave(coin: 100, highScore: 2)))
		{
			int score = Round.Play(s, 6);
			Assert.True(s.Shows("btn_result_retry"));
			Assert.Equal(2, Round.Number(s, "shiro_"));
			Assert.DoesNotContain("Main", s.Tap("btn_result_retry"));
			Assert.Equal("100", s.Stored("Coin"));
			s.Do("wait 2");
			Assert.Equal(score, Round.Number(s, "score"));
			Assert.Equal(100 + score, Round.Number(s, "coin"));
			Assert.Equal((100 + score).ToString(), s.Stored("Coin"));
			Assert.Equal(score.ToString(), s.Stored("HighScore"));
			Assert.Equal("2", s.Stored("PlayCount"));
			Assert.NotEqual("0,0,0,0,0,0,0,0,0", s.Stored("Gallery", "PlayerPrefs.txt"));
			Assert.True(s.Shows("highscore_anim"));
			s.Do("wait 1.5");
			string all = s.All.ToString();
			Assert.Contains("SE play 13_highscore", all);
			Assert.Contains("Swarm submitScore 3017 " + score, all);
			Assert.Contains("analytics event Game Result Clear HighScore " + score, all);
			Assert.Equal(score, Round.Number(s, "shiro_"));
			var ad = s.Show().Find(o => o.sprite.StartsWith("ad_result"));
			string opened = s.Do($"tap {ad.x} {ad.y}");
			Assert.Contains("analytics event Game Result ResultAdTap", opened);
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=jp.example.TowerDefense", opened);
			Assert.Contains("3\n2\n1\nGameStart", (s.Tap("btn_result_retry") + s.Do("wait 7")).Replace("\r", ""));
			Round.Finish(s, 2);
			Assert.Equal("3", s.Stored("PlayCount"));
		}
	}

	[Theory]
	[InlineData("btn_result_item", "item_description_hashi")]
	[InlineData("btn_result_gallery", "gallery_shadowkey")]
	[InlineData("btn_result_home", "btn_start")]
	public void ResultButtonsOpenTheirWindowsAfterTheCounting(string button, string shown)
	{
		using (var s = new Session(Session.PlayedSave(highScore: 100)))
		{
			Round.Play(s, 0);
			s.Tap(button);
			s.Do("wait 2");
			Assert.False(s.Shows(shown));
			s.Tap(button);
			s.Do("wait 0.1");
			Assert.True(s.Shows(shown));
			Assert.False(s.Shows("game_bg"));
		}
	}

	[Fact]
	public void ThirdPlayShowsTheItemTutorialWhoseShopButtonOpensTheItemWindow()
	{
		using (var s = new Session(Session.PlayedSave(playCount: 2)))
		{
			Round.Play(s, 1);
			s.Do("wait 4");
			Assert.True(s.Shows("item_tutorial"));
			Assert.Contains("Item", s.Do("click ItemTutorialShop", "wait 0.1"));
			Assert.True(s.Shows("item_description_hashi"));
			s.Tap("btn_back");
			Round.Play(s, 1);
			s.Do("wait 2");
			Assert.Single(s.Tap("twitter").Split('\n'), l => l.StartsWith("Twitter post"));
			Assert.Single(s.Show(), o => o.sprite == "wallpost_thanks");
		}
	}

	[Theory]
	[InlineData("ReviewYes", "1", 1000)]
	[InlineData("ReviewNo", "1", 0)]
	[InlineData("ReviewLater", "0", 0)]
	public void FifthPlayAsksForAReview(string button, string answered, int bonus)
	{
		using (var s = new Session(Session.PlayedSave(playCount: 4, highScore: 100)))
		{
			int score = Round.Play(s, 1);
			s.Do("wait 2");
			Assert.True(s.Shows("review_popup"));
			string answer = s.Do("click " + button);
			Assert.False(s.Shows("review_popup"));
			Assert.Equal(answered, s.Stored("Review", "PlayerPrefs.txt"));
			Assert.Equal((score + bonus).ToString(), s.Stored("Coin"));
			Assert.Equal(bonus > 0, answer.Contains("OpenURL https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID"));
		}
	}

	[Fact]
	public void AnsweredReviewDoesNotComeBack()
	{
		using (var s = new Session(Session.PlayedSave(playCount: 9, highScore: 100)))
		{
			string prefs = System.IO.Path.Combine(s.Save, "PlayerPrefs.txt");
			System.IO.File.WriteAllText(prefs, System.IO.File.ReadAllText(prefs).Replace("Review=0", "Review=1"));
			Round.Play(s, 1);
			s.Do("wait 2");
			Assert.False(s.Shows("review_popup"));
		}
	}

	[Theory]
	[InlineData(5, 0, true)]
	[InlineData(4, 0, false)]
	[InlineData(5, 1000, false)]
	public void HighScoreBeatenByFiveAfterTheFifthPlayAsksForAShare(int playCount, int highScore, bool asked)
	{
		using (var s = new Session(Session.PlayedSave(playCount: playCount, highScore: highScore)))
		{
			Round.Play(s, 5);
			s.Do("wait 4");
			Assert.Equal(asked, s.Shows("wallpost_request"));
			if (asked)
			{
				s.Do("click WallpostRequestClose");
				Assert.False(s.Shows("wallpost_request"));
			}
		}
	}

	[Fact]
	public void SharingOnFacebookOrTwitterGivesCoinsOnceADay()
	{
		using (var s = new Session(Session.PlayedSave(highScore: 100)))
		{
			int score = Round.Play(s, 1);
			s.Do("wait 2");
			string post = s.Tap("facebook");
			Assert.Contains("Facebook login", post);
			Assert.Contains("Facebook stream.publish Current Game Score is: " + score, post);
			s.Do("wait 1");
			Assert.Equal((score + 300).ToString(), s.Stored("Coin"));
			Assert.Equal(Session.Day(0), s.Stored("BonusDate"));
			s.Tap("facebook");
			s.Do("wait 1");
			Assert.Equal((score + 300).ToString(), s.Stored("Coin"));
		}
		using (var s = new Session(Session.PlayedSave(highScore: 100)))
		{
			int score = Round.Play(s, 1);
			s.Do("wait 2");
			string post = s.Tap("twitter");
			Assert.Contains("Twitter login", post);
			Assert.Contains("Twitter post @examplegame Current Game Score is: " + score, post);
			Assert.True(s.Shows("wallpost_thanks"));
			s.Do("click WallpostThanksClose", "wait 1");
			Assert.Equal((score + 300).ToString(), s.Stored("Coin"));
			s.Tap("twitter");
			s.Do("click WallpostThanksClose", "wait 1");
			Assert.Equal((score + 300).ToString(), s.Stored("Coin"));
		}
	}
}
