// Job 5: the story's slides, Skip and the screen tap, from the Title and from Start.
using Xunit;

public class StoryTests
{
	[Fact]
	public void StoryFromTitleShowsSlidesInOrderAndReturnsAfterTheLast()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			s.Do("wait 1", "click StoryButton(Clone)");
			Assert.Contains("BGM play 01_story", s.Do("wait 1.2"));
			Assert.True(s.Shows("slide01"));
			s.Do("tap 100 320", "wait 2");
			Assert.True(s.Shows("slide02"));
			s.Do("wait 2.7");
			Assert.True(s.Shows("slide03-1") && s.Shows("slide03-2"));
			s.Do("wait 4");
			Assert.True(s.Shows("slide04"));
			Assert.False(s.Shows("slide05"));
			s.Do("tap 100 320", "wait 4");
			Assert.True(s.Shows("slide05"));
			Assert.Contains("Title", s.Do("tap 100 320", "wait 0.1"));
			Assert.True(s.Shows("btn_start"));
			Assert.False(s.Shows("slide05"));
		}
	}

	[Fact]
	public void SkipFromTheTitleStoryReturnsToTheTitle()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			s.Do("wait 1", "click StoryButton(Clone)", "wait 2");
			string skip = s.Do("click SkipButton", "wait 0.1");
			Assert.Contains("analytics event Game Story Skip", skip);
			Assert.Contains("Title", skip);
			Assert.True(s.Shows("btn_start"));
			Assert.Equal("1", s.Stored("Tutorial", "PlayerPrefs.txt"));
		}
	}

	[Fact]
	public void FirstStartRunsTheStoryWhoseSkipMarksTheTutorialDoneAndStartsTheGame()
	{
		using (var s = new Session())
		{
			s.Do("wait 1.1", "tap 480 320");
			Assert.Contains("Tutorial", s.Do("click StartButton"));
			Assert.Equal("0", s.Stored("Tutorial", "PlayerPrefs.txt"));
			Assert.Contains("Game", s.Do("wait 1", "click SkipButton"));
			Assert.Equal("1", s.Stored("Tutorial", "PlayerPrefs.txt"));
			Assert.True(s.Shows("loading"));
			s.Restart();
			string start = s.Do("wait 1", "click StartButton");
			Assert.DoesNotContain("Tutorial", start);
			Assert.Contains("Game", start);
		}
	}
}
