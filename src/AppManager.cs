using UnityEngine;
using System.Collections;

public class AppManager : MonoBehaviour {

	#region アプリケーション定数
	//広告のリンク先
	/// <summary>
	/// The GW ad link.
	/// </summary>
	public static string GWAdLink = "https://play.google.com/store/apps/details?id=jp.example.TowerDefense";
	public static int UIHeight = 640;
	#endregion

	#region オープンフェイントの設定

	/// <summary>
	/// ApplicationIdを登録
	/// </summary>
	public static int applicationId = 0;
	
	/// <summary>
	/// ApplicationKeyを登録
	/// </summary>
	public static string applicationKey = "YOUR_APPLICATION_KEY";

	/// <summary>
	/// LeaderboardIdを登録
	/// </summary>
	public static int leaderboardId = 3017;
	#endregion
	
	#region　 デバック

	/// <summary>
	/// The is debug.
	/// </summary>
	public bool TestMode;

	/// <summary>
	/// The is debug.
	/// </summary>
	public static bool isDebug = false;

	/// <summary>
	/// 初期化するか
	/// </summary>
	public bool DataReset;

	/// <summary>
	/// おチャを手に入れるかどうか
	/// </summary>
	public int GetFlagOcya;

	/// <summary>
	/// ガリを手に入れるかどうか
	/// </summary>
	public int GetFlagGari;

	/// <summary>
	/// 醤油を手に入れるかどうか
	/// </summary>
	public int GetFlagShoyu;

	/// <summary>
	/// 味噌を手に入れるかどうか
	/// </summary>
	public int GetFlagMiso;

	/// <summary>
	/// 箸を手に入れるかどうか
	/// </summary>
	public int GetFlagHashi;

	/// <summary>
	/// アプリケーションを終了するか
	/// </summary>
	public static bool QuitFlag;

	/// <summary>
	/// The debug item.
	/// </summary>
	public static int[] DebugItem;

	#endregion

	#region　クラスインスタンス
	
	private UserData _userData = null;
	private WindowState _windowState = null;
	#endregion

	public PlayHavenContentRequester phcr;

	void Awake()
	{
		// This is copied in Awake so other scripts can read isDebug before their Start runs.
		isDebug = TestMode;

		//チャット用のデバック
		DebugItem = new int[] { GetFlagHashi, GetFlagShoyu, GetFlagMiso, GetFlagGari, GetFlagOcya };
	}
	IEnumerator Start()
	{
		// This is reset on each run and raised to 760 below on small Android screens.
		UIHeight = 640;
		// Wait one frame at a time while width equals height, until the orientation has settled.
		while (Screen.width == Screen.height)
			yield return null;
		//広告の準備

		AdMobAndroid.init( "YOUR_ADMOB_PUBLISHER_ID" );
		float screenDensity = AdMobAndroid.getScreenDensity();
			
		if (Screen.width > Screen.height)
			AdMobAndroid.createBanner(AdMobAndroidAd.Auto, Screen.width - (320 * screenDensity), 0); // Float Right	
		else
			AdMobAndroid.createBanner(AdMobAndroidAd.Auto, Screen.height - (320 * screenDensity ), 0); // Float Right


		//データをリセットする
		if (DataReset)
		{
			PlayerPrefs.DeleteAll ();
			PreviewLabs.PlayerPrefs.DeleteAll();
			// These are written after both wipes, so these two flags read false instead of being
			// deleted.
			PlayerPrefsX.SetBool ("Exist", false);
			PlayerPrefsX.SetBool ("SoundExist", false);
		}

		// A UserData component must be on this object. Loading runs after any reset, so it reads
		// the wiped data.
		_userData = base.gameObject.GetComponent<UserData> ();
		_userData.LoadGameData ();
		_userData.LoadSoundOption ();

		//ウィンドウを生成する
		GameObject window = Instantiate (Resources.Load ("WindowState")) as GameObject;
		window.name = "WindowState";

		if (Application.platform == RuntimePlatform.Android) {
			// Landscape screens of at most 480x320 get a manual height of 760, so NGUI draws the UI smaller.
			if (Screen.width <= 480 && Screen.height <= 320) {
				window.GetComponentInChildren<UIRoot>().manualHeight = 760;
				UIHeight = 760;
			}
		}
	
		//WindowStateスクリプトを決め打ちで取る
		_windowState = window.GetComponent<WindowState> ();

		//はじめはこちらのウィンドウを開く
		_windowState.ChangeWindow ("Title");
		phcr.Request();
	}

	void OnApplicationQuit()
	{
	}

	void OnApplicationPause(bool isPause)
	{
	}

	void Update()
	{
		if (Application.platform == RuntimePlatform.Android) {
			//終了処理か戻る等だったら
			if (Input.GetKey (KeyCode.Escape) || (Input.GetKey (KeyCode.Home)) || Input.GetKey (KeyCode.Menu)) {
				//すでにウィンドウを開いていたら処理を抜けてください
				if (QuitFlag) {
					return;
				}

				// This is set only once, so holding the key does not send QuitWindow every frame.
				// Nothing here clears it.
				QuitFlag = true;

				//それぞれのウィンドウの終了を送信する
				if (GameObject.Find ("GameState")) {
					// When a GameState object exists, it gets QuitWindow instead of WindowState.
					GameObject window1 = GameObject.Find ("GameState");
					window1.SendMessage ("QuitWindow");
				} else {
					_windowState.SendMessage ("QuitWindow");
				}
			}
		}
	}

	/// <summary>
	/// Clears the notification.
	/// </summary>
	public void ClearNotification()
	{
	}
}
