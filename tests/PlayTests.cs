// Jobs 6 to 11: a round of play, from the countdown to the game-over banner.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class PlayTests
{
	[Fact]
	public void RoundStartsWithLoadingThenThePlayScreenAndTheCountdown()
	{
		using (var s = new Session(Session.PlayedSave(highScore: 42)))
		{
			s.Do("wait 1", "click StartButton", "wait 0.1");
			Assert.True(s.Shows("loading"));
			Assert.False(s.Shows("game_bg"));
			Assert.Contains("BGM play 05_gameplay", s.Do("wait 2.6"));
			var screen = s.Show();
			foreach (string sprite in new[] { "game_bg", "btn_pause", "batsu_grey", "Number4", "Number2" })
				Assert.Contains(screen, o => o.sprite == sprite);
			s.Do("wait 1");
			Assert.True(s.Shows("count3"));
			s.Do("wait 2");
			Assert.True(s.Shows("count1"));
			s.Do("wait 1");
			Assert.True(s.Shows("start"));
			Assert.Empty(Round.Sushi(s));
			Assert.Contains("GameStart", s.Do("wait 2.5"));
			Assert.NotEmpty(Round.Sushi(s));
		}
	}

	/// <summary>How far a point lies off the straight lines from the edge points through the centre.</summary>
	static double OffLine(double x, double y)
	{
		return Math.Min(Math.Abs(Math.Abs(y) - Math.Abs(x) * 380 / 284), Math.Abs(Math.Abs(y) - Math.Abs(x) * 160 / 618));
	}

	[Fact]
	public void SushiFollowTheirPathsWithNewAndTargetMarks()
	{
		using (var s = new Session(Session.PlayedSave(gallery: "1,0,0,0,0,0,0,0,0")))
		{
			Round.Start(s);
			double ebiOff = 0;
			int salmon = 0, news = 0, targets = 0;
			for (int i = 0; i < 400 && (ebiOff < 10 || salmon < 10) && !s.Shows("gameover"); i++)
			{
				var screen = s.Show();
				var sushi = screen.Where(o => o.path.EndsWith("/Image")).ToList();
				foreach (var o in sushi.Where(o => o.sprite == "sarmon")) { salmon++; Assert.True(OffLine(o.x - 480, o.y - 320) < 2); }
				foreach (var o in sushi.Where(o => o.sprite == "ebi")) ebiOff = Math.Max(ebiOff, OffLine(o.x - 480, o.y - 320));
				foreach (var mark in screen.Where(o => o.sprite == "new"))
				{
					news++;
					Assert.DoesNotContain(sushi, o => Math.Abs(o.x - mark.x - 80) < 15 && Math.Abs(o.y - mark.y + 80) < 15 && o.sprite.EndsWith("maguro"));
				}
				targets = Math.Max(targets, screen.Count(o => o.sprite == "target"));
				foreach (var o in sushi.Where(o => !(o.sprite == "wasabi" || o.sprite.StartsWith("re_") || o.sprite == "ebi" && ebiOff < 10 || o.sprite == "sarmon" && salmon < 10)))
					s.Do($"tap {o.x} {o.y}");
				s.Do("wait 0.1");
			}
			Assert.True(ebiOff > 10, "ebi zigzags");
			Assert.True(salmon >= 10 && news > 0);
			Assert.Equal(1, targets);
			Assert.Matches(@"point : \((-?284|-?618)\.0, (-?380|-?160)\.0", s.All.ToString());
		}
	}

	static readonly string[] Kinds = { "maguro", "wasabi", "tamago", "ebi", "anago", "sarmon", "kani", "ikura", "ootoro" };
	static readonly int[] Points = { 1, 0, 1, 2, 2, 3, 5, 10, 30 };

	[Fact]
	public void TapsScoreByKindCountCombosUnlockKindsAndTheWasabiEndsTheRound()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Round.Start(s);
			int score = 0;
			var seen = new HashSet<string>();
			for (int tap = 1; tap <= 10; tap++)
			{
				int effects = s.Show().Count(o => o.sprite == "touch_effect");
				string kind = Round.TapAlone(s);
				score += Points[Array.IndexOf(Kinds, kind)] + (tap == 10 ? 5 : 0);
				Assert.Equal(score, Round.Score(s));
				Assert.Equal(seen.Add(kind), s.Show().Count(o => o.sprite == "touch_effect") > effects);
				Assert.Equal(tap == 10, s.Shows("combo_1") && s.Shows("combo_0"));
			}
			Round.TapAlone(s, "wasabi");
			Assert.Contains("SE play 10_wasabi", s.All.ToString());
			Assert.False(s.Shows("gameover"));
			Assert.Contains("SE play 11_gameover_01", s.Do("wait 0.8"));
			Assert.True(s.Shows("gameover"));
		}
	}

	[Fact]
	public void EscapesCostALifeEachButTheWasabisAndTheThirdEndsTheRound()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Round.Start(s);
			int wasabi = 0;
			while (wasabi <= Round.Sushi(s).Count(o => o.kind == "wasabi"))
			{
				wasabi = Round.Sushi(s).Count(o => o.kind == "wasabi");
				Round.Survive(s, 0.25);
			}
			Assert.DoesNotContain("08_buzzer", s.All.ToString());
			Assert.False(s.Shows("batsu_red"));
			while (!s.All.ToString().Contains("11_gameover_01"))
			{
				string frame = s.Do("wait 0.1");
				if (frame.Contains("08_buzzer") && !frame.Contains("gameover"))
				{
					Assert.True(s.Shows("escape_mark"));
					Assert.Contains(s.Show(), o => o.path.EndsWith("Life/Mark3") && o.sprite == "batsu_red");
				}
			}
			Assert.Equal(3, s.All.ToString().Split("SE play 08_buzzer").Length - 1);
			Assert.True(s.Show().FindAll(o => o.sprite == "batsu_red").Count == 3 && s.Shows("gameover"));
		}
	}

	[Fact]
	public void OwnedAndBoughtItemsAppearAndTheirEffectsLastTheirLevelsTime()
	{
		using (var s = new Session(Session.PlayedSave(items: "1,1,0,0,0", purchases: "0,1,0,0,0")))
		{
			Round.Start(s);
			Round.Until(s, "item_hashi");
			Assert.Contains("SE play 09_item", s.Tap("item_hashi"));
			foreach (string sprite in new[] { "notice_hashi_range", "itemicon_hashi", "circle_effect" }) Assert.True(s.Shows(sprite), sprite);
			Round.Survive(s, 4.5);
			Assert.True(s.Shows("itemicon_hashi"));
			Round.Survive(s, 0.75);
			Assert.False(s.Shows("itemicon_hashi") || s.Shows("circle_effect"));
			Assert.Contains("SE play 15_item_effect_1", s.All.ToString());
			Round.Until(s, "item_shoyu");
			s.Tap("item_shoyu");
			Assert.True(s.Shows("itemicon_shoyu"));
			int score = Round.Score(s);
			Round.TapAlone(s, "maguro");
			Assert.Equal(score + 2, Round.Score(s));
			Round.Survive(s, 1.25);
			Round.Until(s, "item_shoyu");
			Assert.Equal("0,0,0,0,0", s.Stored("ItemPurchaseList", "PlayerPrefs.txt"));
			Round.Survive(s, 3);
			Assert.False(s.Shows("itemicon_shoyu"));
			score = Round.Score(s);
			Round.TapAlone(s, "maguro");
			Assert.Equal(score + 1, Round.Score(s));
		}
	}

	[Fact]
	public void TeaDefenceUsesUpAWasabiTap()
	{
		using (var s = new Session(Session.PlayedSave(items: "0,0,0,0,1")))
		{
			Round.Start(s);
			Round.Until(s, "item_ocha");
			s.Tap("item_ocha");
			Assert.True(s.Shows("itemicon_ocha"));
			Round.TapAlone(s, "wasabi");
			s.Do("wait 1");
			Assert.Contains("SE play 16_item_effect_2", s.All.ToString());
			Assert.False(s.Shows("gameover") || s.Shows("itemicon_ocha"));
		}
	}

	[Fact]
	public void LevelUpBannerShowsEveryThirtySecondsOfPlay()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			Round.Start(s);
			Round.Survive(s, 29);
			Assert.False(s.Shows("LevelUp2"));
			Round.Until(s, "LevelUp2");
			Round.Survive(s, 1.25);
			Assert.False(s.Shows("LevelUp2"));
		}
	}

	[Fact]
	public void AnEscapeResetsTheComboAndCancelsItems()
	{
		using (var s = new Session(Session.PlayedSave(items: "1,0,0,0,0")))
		{
			Round.Start(s);
			Round.Until(s, "item_hashi");
			s.Tap("item_hashi");
			for (int i = 0; i < 3; i++) Round.TapAlone(s);
			Assert.True(s.Shows("itemicon_hashi"));
			while (!s.Do("wait 0.05").Contains("08_buzzer")) { }
			Assert.False(s.Shows("itemicon_hashi") || s.Shows("circle_effect"));
			for (int tap = 1; tap <= 10; tap++)
			{
				Round.TapAlone(s);
				Assert.Equal(tap == 10, s.Shows("combo_0"));
			}
		}
	}
}
