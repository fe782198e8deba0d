/*
 * Drives the pause panel. Start wires its three buttons to OnPlayButton, OnRetryButton and
 * OnMenuButton and logs a page view. Each handler plays a sound, destroys the panel, and then
 * resumes the TimeKeeper, restarts the round through Main, or reloads gallery data and goes to the
 * title. The four ad handlers log distinct tap events and open the same address.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
	
	private Main _main;
	private TimeKeeper _timeKeeper;
	private SoundManager _soundManager;
	
	public UIButtonMessage _playButton;
	public UIButtonMessage _retryButton;
	public UIButtonMessage _menuButton;
	
	private string _adurl = "https://play.google.com/store/apps/details?id=com.unity3d.CrayzCars";
	
	void Start() {
		// Main取得
		_main = GameObject.Find("Main").GetComponent<Main>();
		// TimeKeeper取得
		_timeKeeper = GameObject.Find("GameCore").GetComponent<TimeKeeper>();
		// データ取得
		var appManager = GameObject.Find("AppManager");
		_soundManager = appManager.GetComponent<SoundManager>();
		
		// プレイボタンのセット
		_playButton.target = gameObject;
		_playButton.functionName = "OnPlayButton";
		
		// リトライボタンのセット
		_retryButton.target = gameObject;
		_retryButton.functionName = "OnRetryButton";
		
		// メニューボタンのセット
		_menuButton.target = gameObject;
		_menuButton.functionName = "OnMenuButton";
		
		
		Google.analytics.logPageView("/Pause");
	}
	
	void OnPlayButton()
	{
		// サウンド
		_soundManager.PlaySE("03_button1");
		
		_timeKeeper.ResumeGame();
		DestroyPause();
	}
	
	void OnRetryButton()
	{
		// サウンド
		_soundManager.PlaySE("03_button1");

		// シーン初期化
		DestroyPause();
		// Restart rebuilds the round through Init and its countdown instead of resuming time here.
		_main.Restart();
	}
	
	void OnMenuButton()
	{
		// サウンド
		_soundManager.PlaySE("04_button2cancel");

		// ユーザー情報の取得
		var userData = GameObject.Find("AppManager").GetComponent<UserData>();

		// Gallery data is loaded before GotoTitle tears the game down.
		userData.LoadGallery();
		
		DestroyPause();
		_main.GotoTitle();
	}
	
	// ポーズの削除
	void DestroyPause()
	{
		Destroy(gameObject);
		
		// ガーベジコレクション
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	// Bunner1
	void OnAd1() {
		// 広告計測
		Google.analytics.logEvent("Game", "Ad", "Ad01Tap");	
		Application.OpenURL(_adurl);
	}
	
	// Bunner2
	void OnAd2() {
		// 広告計測
		Google.analytics.logEvent("Game", "Ad", "Ad02Tap");	
		Application.OpenURL(_adurl);
	}
	
	// Bunner3
	void OnAd3() {
		// 広告計測
		Google.analytics.logEvent("Game", "Ad", "Ad03Tap");	
		Application.OpenURL(_adurl);
	}
	
	// Bunner4
	void OnAd4() {
		// 広告計測
		Google.analytics.logEvent("Game", "Ad", "Ad04Tap");	
		Application.OpenURL(_adurl);
	}
}
