// Job 16: the item shop.
using Xunit;

public class ItemShopTests
{
	/// <summary>
	/// Opens the item shop from a played save with the given five item levels and coins; the caller
	/// disposes the session.
	/// </summary>
	static Session Shop(string items = "0,0,0,0,0", int coin = 2000, params string[] settings)
	{
		var s = new Session(Session.PlayedSave(items: items, coin: coin), settings);
		s.Do("wait 1", "click ItemButton", "wait 0.1");
		return s;
	}

	[Fact]
	public void ShopShowsItemsWithLocksAndEachItemsDescriptionLevelAndPrice()
	{
		using (var s = Shop())
		{
			// With every level at 0 two items still show a lock.
			Assert.Equal(2, s.Show().FindAll(o => o.sprite == "item_lock_icon").Count);
			Assert.True(s.Shows("item_description_hashi") && s.Shows("item_level_0"));
			// Hashi is selected on entry; at level 0 it costs 300.
			Assert.Equal(300, Round.Number(s, "price"));
			Assert.Equal(2000, Round.Number(s, "coin"));
			s.Tap("item_gari");
			Assert.True(s.Shows("item_description_gari") && s.Shows("item_lock"));
			Assert.False(s.Shows("item_description_hashi"));
			Assert.Equal(500, Round.Number(s, "price"));
			s.Tap("item_miso");
			Assert.True(s.Shows("item_description_miso") && s.Shows("item_level_0"));
			Assert.Equal(300, Round.Number(s, "price"));
			Assert.Equal(2000, Round.Number(s, "coin"));
		}
	}

	[Fact]
	public void BuyingTakesTheLevelsPriceRaisesTheLevelAndSaves()
	{
		using (var s = Shop())
		{
			Assert.Contains("SE play 14_ninjacoin", s.Tap("item_menu_buy"));
			s.Do("wait 0.5");
			// 2000 - 300 = 1700, and level 1 raises hashi's next price to 800.
			Assert.Equal(1700, Round.Number(s, "coin"));
			Assert.True(s.Shows("item_level_1"));
			Assert.Equal(800, Round.Number(s, "price"));
			s.Tap("item_gari");
			s.Tap("item_menu_buy");
			s.Do("wait 0.5");
			// Gari costs 500, so 1700 - 500 = 1200; unlocking it removes one of the two locks and
			// leaves its buy button disabled.
			Assert.Equal(1200, Round.Number(s, "coin"));
			Assert.Single(s.Show().FindAll(o => o.sprite == "item_lock_icon"));
			Assert.True(s.Shows("item_unlock") && s.Shows("item_menu_buy_disable"));
			s.Tap("item_hashi");
			s.Tap("item_menu_buy");
			s.Do("wait 0.5");
			// Hashi's level 1 price of 800 takes 1200 down to 400, which the disabled button then
			// refuses with a buzzer.
			Assert.Equal(400, Round.Number(s, "coin"));
			Assert.Contains("SE play 08_buzzer", s.Tap("item_menu_buy_disable"));
			Assert.Equal(400, Round.Number(s, "coin"));
			Assert.Equal("400", s.Stored("Coin"));
			// Hashi ends at level 2 and gari's unlock is the 1 in fourth place; ItemPurchaseList
			// has a 1 for each item bought at least once.
			Assert.Equal("2,0,0,1,0", s.Stored("ItemList", "PlayerPrefs.txt"));
			Assert.Equal("1,0,0,1,0", s.Stored("ItemPurchaseList", "PlayerPrefs.txt"));
			Assert.Contains("Title", s.Tap("btn_back"));
			// After a restart the lock and level come back from the saved lists.
			s.Restart();
			s.Do("wait 1", "click ItemButton", "wait 0.1");
			Assert.Single(s.Show().FindAll(o => o.sprite == "item_lock_icon"));
			Assert.True(s.Shows("item_level_2"));
		}
	}

	[Fact]
	public void UnlockingTeaRemovesTeasOwnLock()
	{
		using (var s = Shop())
		{
			var gari = s.Show().Find(o => o.sprite == "item_gari");
			s.Tap("item_ocha");
			s.Tap("item_menu_buy");
			var left = Assert.Single(s.Show().FindAll(o => o.sprite == "item_lock_icon"));
			// The one lock left must be on gari's row, within 45 px of it, so buying ocha removed
			// ocha's own lock and not gari's.
			Assert.InRange(left.y, gari.y - 45, gari.y + 45);
		}
	}

	[Fact]
	public void TopLevelAndUnlockedItemsCannotBeBoughtAgain()
	{
		// Hashi at level 5 and ocha unlocked, with 99999 coins, so a disabled button here comes
		// from the level or the unlock, not a lack of coins.
		using (var s = Shop("5,0,0,0,1", 99999))
		{
			Assert.True(s.Shows("item_level_5") && s.Shows("item_menu_buy_disable"));
			Assert.Equal(7000, Round.Number(s, "price"));
			s.Tap("item_ocha");
			Assert.True(s.Shows("item_unlock") && s.Shows("item_menu_buy_disable"));
			Assert.Single(s.Show().FindAll(o => o.sprite == "item_lock_icon"));
		}
	}
}
