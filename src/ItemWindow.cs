/*
 * Runs the item shop screen: Start builds the fixed menu of five item buttons, the back button and
 * the coin total, then opens the first item's detail panel. Each item button calls
 * CreateItemDescription, which sets the shared `type` field and rebuilds the tagged detail panel
 * with a live or disabled buy button. OnItemMenuBuy reads `type`, charges coins, raises the level
 * or unlocks the item, saves, and starts a coroutine that counts the coin text down. Update ends
 * that coroutine once it raises `isFinishCoinCounting`.
 */
using UnityEngine;
using System.Collections;

public class ItemWindow : UIItemCreator
{
	/// <summary>
	/// The numeric values 0 to 4 index uData.ItemList and uData.ItemPurchaseList, so this order
	/// must match theirs; Start and the coin coroutine also use the literal indexes 3, 4 and 0 to
	/// 2.
	/// </summary>
	private enum ItemType
	{
		Hashi,
		Shoyu,
		Miso,
		Gari,
		Ocha
	}
	
	//変数
	private WindowState wState;
	/// <summary>
	/// Holds coin count, per-item levels and purchase flags; every buy reads and writes it, then
	/// saves it.
	/// </summary>
	private UserData uData;
	/// <summary>
	/// Supplies the per-level price arrays for the first three items and flat unlock prices for the
	/// last two.
	/// </summary>
	private ItemParam iParam;
	private SoundManager soManager;
	
	/// <summary>
	/// The item whose detail panel is on screen. OnItemMenuBuy and the coin coroutine read it, so
	/// it must be set by CreateItemDescription before either runs.
	/// </summary>
	private ItemType type;
	
	/// <summary>
	/// Level cap for Hashi, Shoyu and Miso; at this level their buy button is drawn disabled.
	/// </summary>
	private int maxItemLevelUpRange;

	/// <summary>
	/// Raised by the coin coroutine when it has drawn the final total; Update clears it.
	/// </summary>
	private bool isFinishCoinCounting;
	
	/// <summary>
	/// All four lookups need objects with these exact names in the scene when Awake runs, because
	/// GetComponent is called directly on the Find result.
	/// </summary>
	void Awake()
	{
		wState = GameObject.Find("WindowState").GetComponent<WindowState>();
		uData = GameObject.Find("AppManager").GetComponent<UserData>();
		iParam = GameObject.Find("AppManager").GetComponent<ItemParam>();
		soManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		
		// Level 5 is the highest a level item can reach; CreateItemDescription and OnItemMenuBuy
		// both compare against it.
		maxItemLevelUpRange = 5;
		
		isFinishCoinCounting = false;
	}
	
	/// <summary>
	/// Logs a page view, hides the banner ad and starts menu music, then builds the screen once.
	/// </summary>
	void Start()
	{
		Google.analytics.logPageView("/Item");
		AdMobAndroid.hideBanner(true);
		
		soManager.PlayBGM("02_menu");
		
		//MainWindow作成
		CreateUIItem("UI/Item", new Vector3(-325, 270, 0), UIType.Button, "banner_item", "", 0);
		
		CreateUIItem("UI/Item", new Vector3(-280, 170, 0), UIType.Button, "item_hashi", "OnItemHashiPressed", 0);
		CreateUIItem("UI/Item", new Vector3(-280, 80, 0), UIType.Button, "item_shoyu", "OnItemShoyuPressed", 0);
		CreateUIItem("UI/Item", new Vector3(-280, -10, 0), UIType.Button, "item_miso", "OnItemMisoPressed", 0);
		GameObject tempGari = CreateUIItem("UI/Item", new Vector3(-280, -100, 0), UIType.Button, "item_gari", "OnItemGariPressed", 0);
		// ItemList[3] is Gari's entry; 0 means still locked, so a lock icon is layered over its
		// button.
		if(uData.ItemList[3] == 0)
		{
			// The name is what ChangeItemState later searches for to remove this icon after
			// unlocking.
			CreateUIItem("UI/Lock", new Vector3(-465, -70, 0), UIType.Sprite, "item_lock_icon", "", 1).name = "GariLock";
		}
		tempGari.transform.tag = "ItemGari";
		GameObject tempOcha = CreateUIItem("UI/Item", new Vector3(-280, -190, 0), UIType.Button, "item_ocha", "OnItemOchaPressed", 0);
		// ItemList[4] is Ocha's entry, handled the same way as Gari above.
		if(uData.ItemList[4] == 0)
		{
			CreateUIItem("UI/Lock", new Vector3(-465, -160, 0), UIType.Sprite, "item_lock_icon", "", 1).name = "OchaLock";
		}
		tempOcha.transform.tag = "ItemOcha";
		
		CreateUIItem("UI/Item", new Vector3(-415, -290, 0), UIType.Button, "btn_back", "OnItemReturn", 0);
		
		//有り金表示
		CreateUIItem("UI/Item", new Vector3(110, 250, 0), UIType.Button, "ninjacoin", "", 0);
		// Draws the coin total; CreateItemDescription destroys every "Coin"-tagged object, which
		// is why each item handler redraws it afterwards.
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
		
		// Opens Hashi's panel so a detail panel is always showing and `type` always has a value
		// before any buy press.
		OnItemHashiPressed();
	}
	
	/// <summary>
	/// Called only after a successful unlock, with the name given to the lock icon in Start.
	/// </summary>
	private void ChangeItemState(string lockName)
	{
		// This finds the lock icon of that name and destroys it. If no object has the name,
		// Destroy receives null.
		Destroy(GameObject.Find(lockName));
	}
	
	//itemウィンドウからタイトルに戻る処理
	private void OnItemReturn()
	{
		// Plays the cancel sound, then asks the window manager to switch to the title window if it
		// was found.
		soManager.PlaySE("04_button2cancel");
		
		if(wState)
			wState.ChangeWindow("Title", null);
	}
	
	//ItemのＵＩを出す
	private void OnItemHashiPressed()
	{
		// Rebuilds the panel for this item, which also removes the coin text, so the next line
		// redraws it.
		CreateItemDescription("item_description_hashi", ItemType.Hashi);
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
	}
	
	/// <summary>
	/// Same pattern as the Hashi handler, for Shoyu.
	/// </summary>
	private void OnItemShoyuPressed()
	{
		CreateItemDescription("item_description_shoyu", ItemType.Shoyu);
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
	}
	
	/// <summary>
	/// Same pattern, for Miso.
	/// </summary>
	private void OnItemMisoPressed()
	{
		CreateItemDescription("item_description_miso", ItemType.Miso);
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
	}
	
	/// <summary>
	/// Same pattern, for Gari.
	/// </summary>
	private void OnItemGariPressed()
	{		
		CreateItemDescription("item_description_gari", ItemType.Gari);
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
	}
	
	/// <summary>
	/// Same pattern, for Ocha.
	/// </summary>
	private void OnItemOchaPressed()
	{
		CreateItemDescription("item_description_ocha", ItemType.Ocha);
		displayScore(uData.Coin.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
	}
	
	//Itemのボタンを押した時、購入成功
	private void OnItemMenuBuy()
	{
		// Only wired to the enabled buy button, so `type` is the item shown. Level items charge
		// the price for their current level; for example with 3000 coins, level 1 and
		// HashiLevelPoint[1] = 1200, coins become 1800 and the level becomes 2.
		if(type == ItemType.Hashi) 
		{
			if(uData.Coin >= iParam.HashiLevelPoint[uData.ItemList[(int)type]] && uData.ItemList[(int)type] < maxItemLevelUpRange)
			{
				// Must start before the coins are deducted: the coroutine runs synchronously up to
				// its first yield and computes its target from the coin count and level as they
				// are now.
				StartCoroutine("DecrementNinjaCoinOnItemBuy");
				
				uData.Coin -= iParam.HashiLevelPoint[uData.ItemList[(int)type]];
				uData.ItemList[(int)type] ++;
				uData.ItemPurchaseList[(int)type] = true;

				// Redrawing the panel shows the new level bar and next price, and swaps the buy
				// button to disabled if the player can no longer afford it or has reached the cap.
				CreateItemDescription("item_description_hashi", type);
			}
		}
		else if(type == ItemType.Shoyu)
		{
			if(uData.Coin >= iParam.ShoyuLevelPoint[uData.ItemList[(int)type]] && uData.ItemList[(int)type] < maxItemLevelUpRange)
			{
				StartCoroutine("DecrementNinjaCoinOnItemBuy");
	
				uData.Coin -= iParam.ShoyuLevelPoint[uData.ItemList[(int)type]];
				uData.ItemList[(int)type] ++;
				uData.ItemPurchaseList[(int)type] = true;

				CreateItemDescription("item_description_shoyu", type);
			}
		}
		else if(type == ItemType.Miso)
		{
			if(uData.Coin >= iParam.MisoLevelPoint[uData.ItemList[(int)type]] && uData.ItemList[(int)type] < maxItemLevelUpRange)
			{
				StartCoroutine("DecrementNinjaCoinOnItemBuy");
	
				uData.Coin -= iParam.MisoLevelPoint[uData.ItemList[(int)type]];
				uData.ItemList[(int)type] ++;
				uData.ItemPurchaseList[(int)type] = true;

				CreateItemDescription("item_description_miso", type);
			}
		}
		else if(type == ItemType.Gari)
		{
			// Gari is a one-step unlock: it is only sold while its entry is 0, at the flat
			// GariUnlockPoint price, and its entry becomes exactly 1.
			if(uData.ItemList[(int)type] == 0 && uData.Coin >= iParam.GariUnlockPoint) 
			{
				StartCoroutine("DecrementNinjaCoinOnItemBuy");

				uData.Coin -= iParam.GariUnlockPoint;
				uData.ItemList[(int)type] = 1;
				uData.ItemPurchaseList[(int)type] = true;
				// Removes the lock icon created in Start over Gari's menu button.
				ChangeItemState("GariLock");

				CreateItemDescription("item_description_gari", type);
			}
		}
		else if(type == ItemType.Ocha)
		{
			// Ocha follows the same one-step unlock, priced by OcyaUnlockPoint.
			if(uData.ItemList[(int)type] == 0 && uData.Coin >= iParam.OcyaUnlockPoint)
			{
				StartCoroutine("DecrementNinjaCoinOnItemBuy");

				uData.Coin -= iParam.OcyaUnlockPoint;
				uData.ItemList[(int)type] = 1;
				uData.ItemPurchaseList[(int)type] = true;
				ChangeItemState("OchaLock");

				CreateItemDescription("item_description_ocha", type);
			}
		}
		
		// Saving, and the coin sound that follows, run on every call, whether or not a branch
		// above made a purchase.
		uData.SaveCoin();
		uData.SaveItemList();
		uData.SaveItemPurchaseList();
		
		soManager.PlaySE("14_ninjacoin");
	}
	
	//購入した時のCoinのテキストを減らしていくやつ
	IEnumerator DecrementNinjaCoinOnItemBuy()
	{
		// Rebuilds the post-purchase total from the pre-purchase state, since it runs before
		// OnItemMenuBuy deducts coins and raises the level.
		int decrementTo = 0;
		if(type == ItemType.Hashi)
		{
			decrementTo = uData.Coin - iParam.HashiLevelPoint[uData.ItemList[0]];
		}
		else if(type == ItemType.Shoyu)
		{
			decrementTo = uData.Coin - iParam.ShoyuLevelPoint[uData.ItemList[1]];
		}
		else if(type == ItemType.Miso)
		{
			decrementTo = uData.Coin - iParam.MisoLevelPoint[uData.ItemList[2]];
		}
		else if(type == ItemType.Gari)
		{
			decrementTo = uData.Coin - iParam.GariUnlockPoint;
		}
		else if(type == ItemType.Ocha)
		{
			decrementTo = uData.Coin - iParam.OcyaUnlockPoint;
		}
		
		int flag = 0;
		// Steps by 1000 while at least 1000 remain above the target, then by 100. Example: 5300
		// down to 2800 visits 5300, 4300, 3300, 3200, 3100, 3000, 2900, 2800, then stops at 2700.
		for(int i = uData.Coin; i >= decrementTo; i -= (i - decrementTo) < 1000 ? 100 : 1000)
		{
			// Redraws only on every third step, alternating the text 10 units below and above its
			// normal height (flag 0 at 240, flag 3 at 260, flag 6 at 240) for a shaking effect.
			if(flag %3 == 0)
			{
				GameObject[] scores = GameObject.FindGameObjectsWithTag("Coin");
				foreach(GameObject score in scores)
				{
					GameObject.Destroy(score);
				}
				displayScore(i.ToString(), new Vector3(340, 250 + (10 * (flag%2==0 ? -1 : 1)), 0), UIItemCreator.ScoreType.NinjaCoin);
			}
			
			flag++;
			// Waits at least one frame per step, so the count animates over several frames.
			yield return new WaitForSeconds(0.001f);
		}
		// The steps can overshoot a target that is not a multiple of 100, so the exact final total
		// is drawn here at the normal height.
		GameObject[] finalCoins = GameObject.FindGameObjectsWithTag("Coin");
		foreach(GameObject coin in finalCoins)
		{
			GameObject.Destroy(coin);
		}
		displayScore(decrementTo.ToString(), new Vector3(340, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
		// Signals Update to stop this coroutine by name, which works because it was started by its
		// string name.
		isFinishCoinCounting = true;
	}
	
	//Itemのulの説明を出すやつ
	private void CreateItemDescription(string imageName, ItemType itemType)
	{
		// Sets the shared current item first; the buy button created below calls OnItemMenuBuy,
		// which depends on it.
		type = itemType;
		
		// Everything built by the previous call was tagged "ItemDescription" at the end, so
		// destroying them replaces the panel instead of stacking a new one on top.
		GameObject[] itemDescription = GameObject.FindGameObjectsWithTag("ItemDescription");
		GameObject[] nincoin         = GameObject.FindGameObjectsWithTag("Coin");

		//ItemDescriptionを消去
		foreach(GameObject tempDescription in itemDescription) Destroy(tempDescription);
		foreach(GameObject tempNincoin in nincoin) Destroy(tempNincoin);
		
		//レベルごとの画像切り替え
		int tempLevel = uData.ItemList[(int)itemType];
		// Level items show a level bar image chosen by their level number, for example level 3
		// gives "item_level_3".
		string tempStr = "item_level_" + tempLevel.ToString();
		
		//ItemDescription
		GameObject description = CreateUIItem("UI/ItemDesc", new Vector3(240, -20, 0), UIType.Sprite, "item_description_base",             "", 1);
		
		//ItemType
		GameObject temp = CreateUIItem("UI/ItemDesc", new Vector3(240, 110, 0), UIType.Sprite, imageName, "", 2);
		GameObject tempForGray = CreateUIItem("UI/ItemDesc", new Vector3(250, -40, 0), UIType.Sprite, "graycoin", "", 2);
		
		//Lvバー
		GameObject tempLevelBar;
		// Gari and Ocha have no levels, so their bar only shows locked or unlocked.
		if(itemType == ItemType.Gari) tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(260, -150, 0), UIType.Sprite, (uData.ItemList[(int)itemType] == 0 ? "item_lock" : "item_unlock"), "", 2);
		else if(itemType == ItemType.Ocha) tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(260, -150, 0), UIType.Sprite, (uData.ItemList[(int)itemType] == 0 ? "item_lock" : "item_unlock"), "", 2);
		else tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(260, -150, 0), UIType.Sprite, tempStr,            "", 2);
		
		//ブキbuy
		GameObject tempBuy = null;
		if(type == ItemType.Hashi)
		{
			// At the cap the price index drops to level 4, keeping the lookup at most
			// maxItemLevelUpRange - 1; the button is disabled anyway, and the last level's price
			// is shown.
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.HashiLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			// Moves the price text left from 85 to 60 once the level is 2 or higher.
			displayScore(iParam.HashiLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 85 : 60, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Shoyu)
		{
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.ShoyuLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.ShoyuLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 85 : 60, -25,0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Miso)
		{
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.MisoLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.MisoLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 85 : 60, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Gari)
		{
			// The buy button is enabled only while Gari is still locked and affordable.
			if(uData.Coin >= iParam.GariUnlockPoint && uData.ItemList[(int)itemType] == 0)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
				
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			// Gari's entry is only ever 0 or 1, so this x position always resolves to 85.
			displayScore(iParam.GariUnlockPoint.ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 85 : 60, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Ocha)
		{
			// Same rule as Gari, using Ocha's unlock price.
			if(uData.Coin >= iParam.OcyaUnlockPoint && uData.ItemList[(int)itemType] == 0)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(390, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.OcyaUnlockPoint.ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 85 : 60, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		
		// Tagging all five created objects lets the next call find and destroy them.
		description.transform.tag  = "ItemDescription";
		temp.transform.tag         = "ItemDescription";
		tempLevelBar.transform.tag = "ItemDescription";
		tempBuy.transform.tag      = "ItemDescription";
		tempForGray.transform.tag  = "ItemDescription";
	}
	
	/// <summary>
	/// Builds the same panel as CreateItemDescription with everything shifted 30 units left. The
	/// one other difference is that Gari and Ocha draw their price at a fixed x of 30 rather than
	/// choosing by level.
	/// </summary>
	private void CreateItemDescriptioniOS(string imageName, ItemType itemType)
	{
		type = itemType;
		
		GameObject[] itemDescription = GameObject.FindGameObjectsWithTag("ItemDescription");
		GameObject[] nincoin         = GameObject.FindGameObjectsWithTag("Coin");

		//ItemDescriptionを消去
		foreach(GameObject tempDescription in itemDescription) Destroy(tempDescription);
		foreach(GameObject tempNincoin in nincoin) Destroy(tempNincoin);
		
		//レベルごとの画像切り替え
		int tempLevel = uData.ItemList[(int)itemType];
		string tempStr = "item_level_" + tempLevel.ToString();
		
		//ItemDescription
		GameObject description = CreateUIItem("UI/ItemDesc", new Vector3(210, -20, 0), UIType.Sprite, "item_description_base",             "", 1);
		
		//ItemType
		GameObject temp = CreateUIItem("UI/ItemDesc", new Vector3(210, 110, 0), UIType.Sprite, imageName, "", 2);
		GameObject tempForGray = CreateUIItem("UI/ItemDesc", new Vector3(220, -40, 0), UIType.Sprite, "graycoin", "", 2);
		
		//Lvバー
		GameObject tempLevelBar;
		if(itemType == ItemType.Gari) tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(230, -150, 0), UIType.Sprite, (uData.ItemList[(int)itemType] == 0 ? "item_lock" : "item_unlock"), "", 2);
		else if(itemType == ItemType.Ocha) tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(230, -150, 0), UIType.Sprite, (uData.ItemList[(int)itemType] == 0 ? "item_lock" : "item_unlock"), "", 2);
		else tempLevelBar = CreateUIItem("UI/ItemDesc", new Vector3(230, -150, 0), UIType.Sprite, tempStr,            "", 2);
		
		//ブキbuy
		GameObject tempBuy = null;
		if(type == ItemType.Hashi)
		{
			// Same cap handling as in CreateItemDescription: index 4 at level 5.
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.HashiLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.HashiLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 55 : 30, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Shoyu)
		{
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.ShoyuLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);				
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.ShoyuLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 55 : 30, -25,0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Miso)
		{
			int level = uData.ItemList[(int)itemType] == maxItemLevelUpRange ? uData.ItemList[(int)itemType] - 1 : uData.ItemList[(int)itemType];
			if(uData.Coin >= iParam.MisoLevelPoint[level] && uData.ItemList[(int)itemType] != maxItemLevelUpRange)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.MisoLevelPoint[level].ToString(), new Vector3(uData.ItemList[(int)itemType]<2 ? 55 : 30, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Gari)
		{
			if(uData.Coin >= iParam.GariUnlockPoint && uData.ItemList[(int)itemType] == 0)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
				
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			// Fixed position here, unlike the level-based choice in CreateItemDescription.
			displayScore(iParam.GariUnlockPoint.ToString(), new Vector3(30, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		else if(type == ItemType.Ocha)
		{
			if(uData.Coin >= iParam.OcyaUnlockPoint && uData.ItemList[(int)itemType] == 0)
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy", "OnItemMenuBuy", 2);
			}
			else
			{
				tempBuy = CreateUIItem("UI/ItemBuy", new Vector3(360, -20, 0), UIType.Button, "item_menu_buy_disable", "OnItemMenuBuyDisable", 2);
			}
			displayScore(iParam.OcyaUnlockPoint.ToString(), new Vector3(30, -25, 0), UIItemCreator.ScoreType.ItemUpPoint);
		}
		
		// Same tagging as CreateItemDescription, so either builder's panel is cleared by the next
		// call of either one.
		description.transform.tag  = "ItemDescription";
		temp.transform.tag         = "ItemDescription";
		tempLevelBar.transform.tag = "ItemDescription";
		tempBuy.transform.tag      = "ItemDescription";
		tempForGray.transform.tag  = "ItemDescription";
	}
	
	//購入できなかった時に鳴らす音
	private void OnItemMenuBuyDisable()
	{
		// Bound to the disabled buy button so a press gives feedback without changing any data.
		soManager.PlaySE("08_buzzer");
	}
	
	/// <summary>
	/// Polls each frame for the coroutine's finish flag, stops the coroutine by name and clears the
	/// flag so the next purchase starts clean.
	/// </summary>
	void Update()
	{
		if(isFinishCoinCounting)
		{
			StopCoroutine("DecrementNinjaCoinOnItemBuy");
			isFinishCoinCounting = false;
		}
	}
}
