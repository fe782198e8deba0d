// Job 17: the gallery.
using Xunit;

public class GalleryTests
{
	[Fact]
	public void GalleryShowsOpenAndLockedCharactersAndOneDescriptionAtATime()
	{
		// Of the nine entries only the first, third and ninth are 1, so six characters stay locked
		// behind the shadow sprite and maguro, tamago and toro are open.
		using (var s = new Session(Session.PlayedSave(gallery: "1,0,1,0,0,0,0,0,1")))
		{
			s.Do("wait 1", "click GalleryButton", "wait 0.1");
			Assert.Equal(6, s.Show().FindAll(o => o.sprite == "gallery_shadowkey").Count);
			Assert.True(s.Shows("gallery_001maguro") && s.Shows("gallery_003tamago") && s.Shows("gallery_009toro"));
			// The first visit from this save brings the stored count to 1.
			Assert.Equal("1", s.Stored("GalleryCount"));
			Assert.Contains("SE play 03_button1", s.Tap("gallery_001maguro"));
			Assert.True(s.Shows("gallery_001maguro_desc") && s.Shows("gallery_desc_base"));
			s.Do("wait 0.6");
			// While maguro's description is open, tapping another card or a locked shadow plays no
			// sound and opens nothing.
			Assert.DoesNotContain("SE play", s.Tap("gallery_009toro") + s.Tap("gallery_shadowkey"));
			Assert.False(s.Shows("gallery_009toro_desc"));
			Assert.Contains("SE play 04_button2cancel", s.Tap("btn_close"));
			s.Do("wait 0.1");
			Assert.False(s.Shows("gallery_001maguro_desc") || s.Shows("btn_close"));
			s.Tap("gallery_009toro");
			Assert.True(s.Shows("gallery_009toro_desc"));
			Assert.Contains("OpenURL http://fanpage.example/pages/game", s.Tap("facebook"));
			// The ad sprite's name only has a fixed prefix, so it is found by prefix and tapped at
			// its position.
			var ad = s.Show().Find(o => o.sprite.StartsWith("add_game_gallery"));
			Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=jp.example.TowerDefense", s.Do($"tap {ad.x} {ad.y}"));
			Assert.Contains("Title", s.Tap("btn_back"));
		}
	}

	[Fact]
	public void EveryFourthVisitShowsThePopup()
	{
		// A count of 2 makes these visits the third and fourth: no popup on the third, the popup
		// on the fourth.
		using (var s = new Session(Session.PlayedSave(galleryCount: 2)))
		{
			s.Do("wait 1", "click GalleryButton", "wait 0.1");
			Assert.False(s.Shows("gallery_popup"));
			s.Tap("btn_back");
			s.Do("wait 0.1", "click GalleryButton", "wait 0.1");
			Assert.Equal("4", s.Stored("GalleryCount"));
			Assert.True(s.Shows("gallery_popup"));
			s.Do("click GalleryPopupClose", "wait 0.1");
			Assert.False(s.Shows("gallery_popup"));
		}
		// From 7 the next visit is the eighth, which shows the popup again; its fan-page button
		// opens the link and closes it.
		using (var s = new Session(Session.PlayedSave(galleryCount: 7)))
		{
			s.Do("wait 1", "click GalleryButton", "wait 0.1");
			Assert.Contains("OpenURL http://fanpage.example/pages/game", s.Do("click GalleryPopupFanPage", "wait 0.1"));
			Assert.False(s.Shows("gallery_popup"));
		}
	}
}
