/*
 * Builds the gallery screen in Start and handles its buttons. Start logs the visit, then
 * increments and saves the visit count in the shared UserData and starts the menu music. It then
 * lays out a banner chosen at random from three images, a fan-page button, a back button and nine
 * character tiles. Each tile is shown unlocked or as a numbered shadow according to
 * UserData.Gallery. An unlocked tile calls its own handler, which opens one description panel at a
 * time through CreateGalleryItemDescription. The panel's close button calls
 * OnCloseGalleryItemPopUp, which destroys the panel and clears the one-at-a-time flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Inherits CreateUIItem, which builds almost every element here and returns the GameObject when a
/// later adjustment is needed.
/// </summary>
public class GalleryWindow : UIItemCreator
{
	/// <summary>
	/// ギャラリーのキャラクターの列挙型
	/// </summary>
	enum GalleryCharacter
	{
		/// <summary>
		/// Ordinals 0 to 8 index UserData.Gallery, so this order must match the stored flag array.
		/// Reordering or inserting a member would show another character's unlock state.
		/// </summary>
		Maguro,
		Wasabi,
		Tamago,
		Ebi,
		Anago,
		Salmon,
		Kani,
		Ikura,
		Toro
	}
	
	//ウインドウ状態を変えるためのスクリプト
	private WindowState wState;
	
	//ユーザーデータスクリプト格納
	private UserData uData;
	
	//SEスクリプト格納変数
	private SoundManager soManager;	
	
	//ギャラリーが押されているか判定
	private bool isGalleryDescriptionLocked;
	
	//ファンページリンク
	private string facebookFanPageLink = "http://fanpage.example/pages/game";

	private void Awake ()
	{
		// These objects are found by name in Awake so they are ready before Start uses them. If
		// WindowState or AppManager is absent, Find returns null and the GetComponent call throws.
		wState = GameObject.Find("WindowState").GetComponent<WindowState>();
		uData  = GameObject.Find("AppManager").GetComponent<UserData>();
		soManager = GameObject.Find("AppManager").GetComponent<SoundManager>();

		//ギャラリーを押しているか判定をfalseで初期化
		isGalleryDescriptionLocked = false;
	}	
	
	/// <summary>
	/// 初期化
	/// </summary>
	private void Start ()
	{
		//Googleアナリティクス
		Google.analytics.logPageView ("/Gallery");
		
		//起動カウント
		uData.GalleryCount++;
		// The count is incremented and saved before the popup check at the end of Start, so that
		// check sees this visit. For example, a stored 3 becomes 4, is written back, and 4 % 4 ==
		// 0 shows the popup.
		uData.SaveGalleryCount ();
		
		//バナー非表示
		AdMobAndroid.hideBanner (true);
		
		//BGMを再生
		soManager.PlayBGM ("02_menu");
		
		//バナー表示
		this.CreateUIItem ("UI/AdGameBanner", new Vector3 (270, 280, -10),
			UIItemCreator.UIType.Button, "add_game_gallery" + Random.Range(1, 4), "OnAdButtonPressed");
		
		//ギャラリー表示
		this.CreateUIItem ("UI/GalleryItem", new Vector3 (-325, 270, 0),
			UIItemCreator.UIType.Button, "banner_gallery");
		
		//FACEBOOKボタン
		GameObject Facebook = this.CreateUIItem ("UI/GalleryItem", new Vector3 (-415, 170, 0),
			UIItemCreator.UIType.Button, "facebook", "OnFacebookButtonPressed");
		// Resizes the first BoxCollider under the fan-page item to 166 by 44 so its tap area
		// matches this image.
		Facebook.GetComponentInChildren<BoxCollider>().size = new Vector3 (166, 44, 0);

		//戻るボタン
		this.CreateUIItem ("UI/GalleryItem", new Vector3 (-415, -270, 0),
			UIItemCreator.UIType.Button, "btn_back", "OnGalleryReturn");

		// Each of the nine blocks reads one flag. False draws a shadow tile plus a number label,
		// with string.Empty so neither reacts to taps. True draws the character image at the same
		// spot, wired to its OnGallery_ handler.
		if(!uData.Gallery[(int)GalleryCharacter.Maguro])
		{
			// マグロ未
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, 120, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(-190,  70, 0), UIItemCreator.UIType.Button, "1", string.Empty);
		}
		else
		{
			// マグロ開
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, 120, 0), UIItemCreator.UIType.Button, "gallery_001maguro", "OnGallery_001maguro");
		}	
		
		if(!uData.Gallery[(int)GalleryCharacter.Wasabi])
		{
			// わさび未
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, 120, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(30, 70, 0), UIItemCreator.UIType.Button, "1", string.Empty, 1);
		}
		else
		{
			// わさび開
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, 120, 0), UIItemCreator.UIType.Button, "gallery_002wasabi", "OnGallery_002wasabi");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Tamago])
		{
			//たまご未
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, 120, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(250,  70, 0), UIItemCreator.UIType.Button, "2", string.Empty, 1);
		}
		else
		{				
			//たまご開
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, 120, 0), UIItemCreator.UIType.Button, "gallery_003tamago", "OnGallery_003tamago");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Ebi])
		{
			//えび未
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, -50, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(-190, -100, 0), UIItemCreator.UIType.Button, "3", string.Empty, 1);
		}
		else
		{				
			//えび開
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, -50, 0), UIItemCreator.UIType.Button, "gallery_004ebi", "OnGallery_004ebi");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Anago])
		{
			//あなご未
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, -50, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(30, -100, 0), UIItemCreator.UIType.Button, "4", string.Empty, 1);
		}
		else
		{				
			//あなご開
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, -50, 0), UIItemCreator.UIType.Button, "gallery_005anago", "OnGallery_005anago");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Salmon])
		{
			//サーモン未
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, -50, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(250, -100, 0), UIItemCreator.UIType.Button, "5", string.Empty, 1);
		}
		else
		{				
			//サーモン開
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, -50, 0), UIItemCreator.UIType.Button, "gallery_006salmon", "OnGallery_006salmon");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Kani])
		{
			//カニ未
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, -220, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(-190, -270, 0), UIItemCreator.UIType.Button, "6", string.Empty, 1);
		}
		else
		{				
			//カニ開
			this.CreateUIItem("UI/GalleryItem", new Vector3(-220, -220, 0), UIItemCreator.UIType.Button, "gallery_007kani", "OnGallery_007kani");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Ikura])
		{
			//イクラ未
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, -220, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(30, -270, 0), UIItemCreator.UIType.Button, "7", string.Empty, 1);
		}
		else
		{				
			//イクラ開
			this.CreateUIItem("UI/GalleryItem", new Vector3(0, -220, 0), UIItemCreator.UIType.Button, "gallery_008ikura", "OnGallery_008ikura");
		}
		
		if(!uData.Gallery[(int)GalleryCharacter.Toro])
		{
			//トロ未
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, -220, 0), UIItemCreator.UIType.Button, "gallery_shadowkey", string.Empty);
			this.CreateUIItem("UI/GalleryItem", new Vector3(250, -270, 0), UIItemCreator.UIType.Button, "8", string.Empty, 1);
		}		
		else
		{
			//トロ開
			this.CreateUIItem("UI/GalleryItem", new Vector3(220, -220, 0), UIItemCreator.UIType.Button, "gallery_009toro", "OnGallery_009toro");
		}
		
		// 4回表示毎に、ポップアップ表示
		if (uData.GalleryCount % 4 == 0) {
			// Shows the popup on visits 4, 8, 12 and so on. AddChild instantiates the prefab under
			// this window, and the popup destroys itself from its own buttons.
			GameObject popup = NGUITools.AddChild (gameObject, Resources.Load ("UI/GalleryPopup") as GameObject);	
			// Only the z offset is set, so the popup stays centred on the window.
			popup.transform.localPosition = new Vector3 (0, 0, -320);	
		}
	}
	/// <summary>
	/// ボタン押下　Facebook
	/// </summary>
	private void OnFacebookButtonPressed ()
	{
		//Googleアナリティクス
		Google.analytics.logEvent ("Menu", "Gallery", "FacebookTap");

		// Opens the fan page but stays on the gallery and plays no sound, unlike the back button.
		Application.OpenURL (facebookFanPageLink);
	}
	
	
	//広告ボタン
	private void OnAdButtonPressed ()
	{
		// The link is read from a static member of AppManager at press time rather than held in
		// this class.
		Application.OpenURL (AppManager.GWAdLink);
	}
	
	
	/// <summary>
	/// 戻るボタン処理
	/// </summary>
	private void OnGalleryReturn ()
	{
		// The cancel sound is played before ChangeWindow("Title") leaves this screen.
		soManager.PlaySE ("04_button2cancel");
		wState.ChangeWindow("Title");
	}
	
	//ギャラリーアイテムが押されたとき
	private void OnGallery_001maguro ()
	{
		// Rechecks the unlock flag at press time and refuses while a panel is already open. The
		// other eight handlers repeat this pattern, differing only in enum member and sprite
		// names.
		if(uData.Gallery[(int)GalleryCharacter.Maguro] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base", 
			                             "gallery_001maguro_pic",
			                             "gallery_001maguro_desc");
			// Locking prevents a second tagged panel from stacking on top. With two panels,
			// FindGameObjectWithTag in the close handler would find only one of them.
			isGalleryDescriptionLocked = true;
		}	
	}
		
	private void OnGallery_002wasabi ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Wasabi] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_002wasabi_pic",
			                             "gallery_002wasabi_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_003tamago ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Tamago] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_003tamago_pic",
			                             "gallery_003tamago_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_004ebi ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Ebi] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_004ebi_pic",
			                             "gallery_004ebi_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_005anago ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Anago] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_005anago_pic",
			                             "gallery_005anago_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_006salmon ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Salmon] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_006salmon_pic",
			                             "gallery_006salmon_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_007kani ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Kani] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base",
			                             "gallery_007kani_pic",
			                             "gallery_007kani_desc");
			isGalleryDescriptionLocked = true;
		}		
	}
	
	private void OnGallery_008ikura ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Ikura] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base", 
			                             "gallery_008ikura_pic",
			                             "gallery_008ikura_desc");
			isGalleryDescriptionLocked = true;
		}	
	}
	
	private void OnGallery_009toro ()
	{
		if(uData.Gallery[(int)GalleryCharacter.Toro] && isGalleryDescriptionLocked != true)
		{
			soManager.PlaySE ("03_button1");
			CreateGalleryItemDescription ("gallery_desc_base", 
			                             "gallery_009toro_pic",	
			                             "gallery_009toro_desc");	
			isGalleryDescriptionLocked = true;
		}
	}
	
	private void OnCloseGalleryItemPopUp ()
	{
		//ギャラリーの描写を破壊して、閉じる
		GameObject description = GameObject.FindGameObjectWithTag ("GalleryItemDescription");
		// Finds the panel by the tag set in CreateGalleryItemDescription. Destroying the base also
		// removes the child picture, text and close button.
		Destroy (description);	
		// The lock is released only after the panel is destroyed, so the next tile press can build
		// a new panel.
		isGalleryDescriptionLocked = false;
		soManager.PlaySE ("04_button2cancel");
	}
	
	//ギャラリー描写作成	
	private void CreateGalleryItemDescription (string baseImageName,
	                                       	  string sushiCharacterImage,
	                                       	  string sushiCharacterDescription)
	{
		// The base gets 2 and its three children get 3 as the last CreateUIItem argument. All four
		// positions are given in this window's space before reparenting.
		GameObject descBase = this.CreateUIItem ("UI/GalleryDesc", new Vector3(0, -25, 0), UIItemCreator.UIType.Sprite, baseImageName, string.Empty, 2);
		GameObject cha = this.CreateUIItem ("UI/GalleryDesc", new Vector3(-120, -10, 0), UIItemCreator.UIType.Sprite, sushiCharacterImage, string.Empty, 3);
		GameObject desc = this.CreateUIItem ("UI/GalleryDesc", new Vector3(175, -20, 0), UIItemCreator.UIType.Sprite, sushiCharacterDescription, string.Empty, 3);
		GameObject btnClose = this.CreateUIItem ("UI/CloseButton", new Vector3(305, 170, 0), UIItemCreator.UIType.Button, "btn_close", "OnCloseGalleryItemPopUp", 3);

		// Assigning Transform.parent keeps world position, so the children stay where they were
		// placed. They now scale and are destroyed with the base, which lets the tween and the
		// close handler act on the whole panel.
		cha.transform.parent = descBase.transform;
		desc.transform.parent = descBase.transform;
		btnClose.transform.parent = descBase.transform;
		// The tag must be defined in the project's tag list, or Unity throws on this assignment.
		descBase.tag = "GalleryItemDescription";
		
		//説明の画像を拡縮させて出す
		Hashtable ht = new Hashtable();
		ht.Add ("x", 0.1f);
		ht.Add ("y", 0.1f);
		ht.Add ("time", 0.5f);
		// ScaleFrom sets the base to 0.1 on x and y and animates back to its current scale over
		// 0.5 seconds. The reparented children grow with it.
		iTween.ScaleFrom (descBase, ht);
	}
}
