/*
 * Keeps the player's saved progress and sound settings in memory and moves them to and from two
 * preference stores. PlayerPrefsX holds bools and arrays, and PreviewLabs.PlayerPrefs holds
 * strings and ints, which are flushed after writing. LoadGameData must run before the properties
 * are read: it seeds defaults on first run, upgrades older saves by a stored version number, then
 * reads every field. Other components change values through the properties and call the matching
 * Save method to store that one value. Sound options use separate keys with their own load and
 * save pair.
 */
using UnityEngine;

/// <summary>
/// ユーザーデータ読み込みscript
/// </summary>
public class UserData : MonoBehaviour {

	private string _startDate;		//ゲーム開始日
	private string _giveBonusDate;	//ボーナス取得日
	private int _bonusCount;		//ボーナス加算回数
	private int _playCount;			//プレイ回数
	private int _highScore;			//最高得点
	private int _coin;				//所持金
	private int _galleryCount;		//ギャラリー開始時カウント
	private int[] _itemList;			//所持アイテム
	private bool[] _itemPurchaseList;	//アイテム購入確認
	private bool[] _gallery;         //ギャラリー確認
	private bool _tutorial;			//チュートリアル済み
	private bool _review;			//レビュー申し込み済み
	private bool _itemTutorial;     //アイテムチュートリアル済み
	/// <summary>
	/// Starts as null, but both load paths replace it: a first run sets an empty string, and an
	/// existing save sets the stored value.
	/// </summary>
	private string _bonusDate = null;    //フルーツチャチャチャの更新日
	private bool _SE;			//SE
	private bool _BGM;			//BGM

	/// <summary>
	/// The schema number is written with every new save and compared on load. Raising it runs the
	/// upgrade block in LoadGameData, which then needs a branch for the previous number.
	/// </summary>
	private int _version = 2;	//バージョン管理
	
	/// <summary>
	/// ゲームデータのロード
	/// </summary>
	/// <returns>true:既存データ false:新規データ</returns>
	public bool LoadGameData () {

		//データ存在確認
		if (!PlayerPrefsX.GetBool ("Exist")) {
			// LoadInitData fills every field with defaults, and the following lines write them out
			// so later loads find each key.
			LoadInitData ();	//初期データロード
			
			//暗号化データ
			PlayerPrefsX.SetBool ("Exist", true);
			
			//文字列・整数データ
			PreviewLabs.PlayerPrefs.SetString ("StartDate", _startDate);
			PreviewLabs.PlayerPrefs.SetString ("GiveBonusDate", _giveBonusDate);
			PreviewLabs.PlayerPrefs.SetInt ("BonusCount", _bonusCount);
			PreviewLabs.PlayerPrefs.SetInt ("PlayCount", _playCount);
			PreviewLabs.PlayerPrefs.SetInt ("HighScore", _highScore);
			PreviewLabs.PlayerPrefs.SetInt ("Coin", _coin);
			PreviewLabs.PlayerPrefs.SetInt ("GalleryCount", _galleryCount);
			
			//配列データ
			PlayerPrefsX.SetIntArray ("ItemList", _itemList);
			PlayerPrefsX.SetBoolArray ("ItemPurchaseList", _itemPurchaseList);
			PlayerPrefsX.SetBoolArray ("Gallery", _gallery);
			PlayerPrefsX.SetBool ("Tutorial", _tutorial);
			PlayerPrefsX.SetBool ("Review", _review);
			PlayerPrefsX.SetBool ("ItemTutorial", _itemTutorial);
			PreviewLabs.PlayerPrefs.SetString ("BonusDate", _bonusDate);
			PreviewLabs.PlayerPrefs.SetInt ("Version", _version);

			//外部に保存
			PreviewLabs.PlayerPrefs.Flush ();
			// Returning false signals a fresh save. The fields already hold the defaults, so
			// nothing is read back.
			return false;
		}

		// バージョンが古くないか確認する
		int CurrentVersion = PreviewLabs.PlayerPrefs.GetInt("Version");
		// Upgrades a save from an older schema before reading it. For example, a version 1 save
		// takes the second branch and gains an empty BonusDate key before the version is
		// restamped.
		if (CurrentVersion < _version) {

			// バージョン1未満の作成なら拡張
			if (CurrentVersion < 1) {

				// Below version 1, the purchase list is created as five false flags and the item
				// tutorial as false. The stored gallery and item list are left untouched.
				_itemPurchaseList = new bool[5];
				_itemTutorial     = false;

				PlayerPrefsX.SetBoolArray("ItemPurchaseList", _itemPurchaseList);
				PlayerPrefsX.SetBool("ItemTutorial", _itemTutorial);

			} else if (CurrentVersion == 1) {

				_bonusDate = string.Empty;

				PreviewLabs.PlayerPrefs.SetString("BonusDate", _bonusDate);
				PreviewLabs.PlayerPrefs.Flush();
			}

			// Written and flushed after the branch so a save is upgraded only once.
			PreviewLabs.PlayerPrefs.SetInt("Version", _version);
			PreviewLabs.PlayerPrefs.Flush();
		}
		
		//文字列・整数データ
		_startDate = PreviewLabs.PlayerPrefs.GetString ("StartDate");
		_giveBonusDate = PreviewLabs.PlayerPrefs.GetString ("GiveBonusDate");
		_bonusCount = PreviewLabs.PlayerPrefs.GetInt ("BonusCount");
		_playCount = PreviewLabs.PlayerPrefs.GetInt ("PlayCount");
		_highScore = PreviewLabs.PlayerPrefs.GetInt ("HighScore");
		_coin = PreviewLabs.PlayerPrefs.GetInt ("Coin");
		_galleryCount = PreviewLabs.PlayerPrefs.GetInt ("GalleryCount");
		
		//配列データ
		_itemList = PlayerPrefsX.GetIntArray ("ItemList");
		_itemPurchaseList = PlayerPrefsX.GetBoolArray ("ItemPurchaseList");
		_gallery = PlayerPrefsX.GetBoolArray ("Gallery");
		_tutorial = PlayerPrefsX.GetBool ("Tutorial");
		_review = PlayerPrefsX.GetBool ("Review");
		_itemTutorial = PlayerPrefsX.GetBool ("ItemTutorial");
		_bonusDate = PreviewLabs.PlayerPrefs.GetString ("BonusDate");

		return true;
	}
	/// <summary>
	/// サウンドオプションの保存
	/// </summary>
	public void SaveSoundOption () {
		// 設定項目は端末依存なので、ゲームデータと分けてある。
		PlayerPrefsX.SetBool ("SoundExist", true);
		PlayerPrefsX.SetBool ("SE", _SE);
		PlayerPrefsX.SetBool ("BGM", _BGM);
	}

	/// <summary>
	/// サウンドオプションのロード
	/// </summary>
	/// <returns>true:既存データ false:新規データ</returns>
	public bool LoadSoundOption () {
		// On a first run, only the in-memory defaults are set. Nothing is written until
		// SaveSoundOption runs, so later launches also take this branch until then.
		if (!PlayerPrefsX.GetBool ("SoundExist")) {
			LoadInitSoundData ();
			return false;
		}
		
		_SE = PlayerPrefsX.GetBool ("SE");
		_BGM = PlayerPrefsX.GetBool ("BGM");
		
		return true;
	}
	
	/// <summary>
	/// ログインボーナス取得日保存
	/// </summary>
	public void SaveGiveBonusDate () {
		PreviewLabs.PlayerPrefs.SetString ("GiveBonusDate", _giveBonusDate);
		PreviewLabs.PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// ボーナスカウント保存
	/// </summary>
	public void SaveBonusCount () {
		PreviewLabs.PlayerPrefs.SetInt ("BonusCount", _bonusCount);
		PreviewLabs.PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// プレイ回数保存
	/// </summary>
	public void SavePlayCount () {
		PreviewLabs.PlayerPrefs.SetInt ("PlayCount", _playCount);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	/// <summary>
	/// 最高得点保存
	/// </summary>
	public void SaveHighScore () {
		PreviewLabs.PlayerPrefs.SetInt ("HighScore", _highScore);
		PreviewLabs.PlayerPrefs.Flush ();
	}

	/// <summary>
	/// 所持金保存
	/// </summary>
	public void SaveCoin () {
		PreviewLabs.PlayerPrefs.SetInt ("Coin", _coin);
		PreviewLabs.PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// ギャラリー開始時カウント保存
	/// </summary>
	public void SaveGalleryCount () {
		PreviewLabs.PlayerPrefs.SetInt ("GalleryCount", _galleryCount);
		PreviewLabs.PlayerPrefs.Flush ();
	}
	
	/// <summary>
	/// 所持アイテム保存
	/// </summary>
	public void SaveItemList () {
		// The PlayerPrefsX setters here and in the other bool and array saves are not followed by
		// Flush, unlike the PreviewLabs saves.
		PlayerPrefsX.SetIntArray ("ItemList", _itemList);
	}
	
	/// <summary>
	/// アイテム購入確認保存
	/// </summary>
	public void SaveItemPurchaseList () {
		PlayerPrefsX.SetBoolArray ("ItemPurchaseList", _itemPurchaseList);
	}
	
		/// <summary>
	/// ギャラリー保存
	/// </summary>
	public void SaveGallery () {
		PlayerPrefsX.SetBoolArray ("Gallery", _gallery);
	}
	
	/// <summary>
	/// チュートリアル保存
	/// </summary>
	public void SaveTutorial () {
		PlayerPrefsX.SetBool ("Tutorial", _tutorial);
	}
	
	/// <summary>
	/// レビュー申し込み保存
	/// </summary>
	public void SaveReview () {
		PlayerPrefsX.SetBool ("Review", _review);
	}
	
	/// <summary>
	/// アイテムチュートリアル保存
	/// </summary>
	public void SaveItemTutorial () {
		PlayerPrefsX.SetBool ("ItemTutorial", _itemTutorial);
	}
	
	/// <summary>
	/// フルーツチャチャチャの更新日保存
	/// </summary>
	public void SaveBonusDate () {
		PreviewLabs.PlayerPrefs.SetString ("BonusDate", _bonusDate);
		PreviewLabs.PlayerPrefs.Flush ();
		
	}

	/// <summary>
	/// ギャラリー読み込み
	/// </summary>
	public void LoadGallery () {
		// Replaces the in-memory gallery flags with the stored ones, so changes made through
		// Gallery but not saved are lost.
		_gallery = PlayerPrefsX.GetBoolArray ("Gallery");
	}

	public string StartDate {
		get {
			return _startDate;
		}
		set {
			_startDate = value;
		}
	}

	public string GiveBonusDate {
		get {
			return _giveBonusDate;
		}
		set {
			_giveBonusDate = value;
		}
	}
	
	public int BonusCount {
		get {
			return _bonusCount;
		}
		set {
			_bonusCount = value;
		}
	}
	
	public int PlayCount {
		get {
			return _playCount;
		}
		set {
			_playCount = value;
		}
	}

	public int HighScore {
		get {
			return _highScore;
		}
		set {
			_highScore = value;
		}
	}

	public int Coin {
		get {
			return _coin;
		}
		set {
			_coin = value;
		}
	}
	
	public int GalleryCount {
		get {
			return _galleryCount;
		}
		set {
			_galleryCount = value;
		}
	}
	
	public int[] ItemList {
		get {
			return _itemList;
		}
		set {
			_itemList = value;
		}
	}
	
	public bool[] ItemPurchaseList {
		get {
			return _itemPurchaseList;
		}
		set {
			_itemPurchaseList = value;
		}
	}
	
	/// <summary>
	/// Returns the array itself, so setting an element such as Gallery[2] = true changes this
	/// object's state directly. SaveGallery is still needed to store it.
	/// </summary>
	public bool[] Gallery {
		get {
			return _gallery;
		}
		set {
			_gallery = value;
		}
	}
	
	public bool Tutorial {
		get {
			return _tutorial;
		}
		set {
			_tutorial = value;
		}
	}
	
	public bool Review {
		get {
			return _review;
		}
		set {
			_review = value;
		}
	}

	public bool ItemTutorial {
		get {
			return _itemTutorial;
		}
		set {
			_itemTutorial = value;
		}
	}
	
	public string BonusDate {
		get {
			return _bonusDate;
		}
		set {
			_bonusDate = value;
		}
	}
	
	public bool BGM {
		get {
			return _BGM;
		}
		set {
			_BGM = value;
		}
	}
	
	public bool SE {
		get {
			return _SE;
		}
		set {
			_SE = value;
		}
	}

	/// <summary>
	/// ゲームデータ初期化
	/// </summary>
	private void LoadInitData () {
		// The slash in this custom format is the culture's date separator, so the stored text
		// depends on the device culture.
		_startDate = System.DateTime.Now.ToString ("yyyy/MM/dd");	//開始日
		_giveBonusDate = string.Empty;
		_bonusCount = 0;
		_playCount = 0;
		_highScore = 0;
		_coin = 0;
		_galleryCount = 0;
		// Creates five item counts, five purchase flags and nine gallery flags; the nine match
		// GalleryWindow's character tiles.
		_itemList = new int[5];
		_itemPurchaseList = new bool[5];
		_gallery = new bool[9];
		_tutorial = false;
		_review = false;
		_itemTutorial = false;
		_bonusDate = string.Empty;
	}
	
	/// <summary>
	/// サウンドの初期化
	/// </summary>
	private void LoadInitSoundData () {
		_SE = true;
		_BGM = true;
	}
}
