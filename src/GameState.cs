/*
 * Builds and swaps the in-game screens under one UI root. Start waits 2.5 seconds, adds the
 * background (and, on small Android screens, a black fill), then shows the "Main" window through
 * ChangeGameState. ChangeGameState loads a prefab from "Window/Game/", and _beforeStateName
 * records the current window so the next call can find and destroy it. RemoveGame and
 * ChangeWindowState tear this whole object down and hand control back to the object found as
 * "Game" by message, while QuitWindow freezes time and overlays a quit panel.
 */
using UnityEngine;
using System.Collections;

public class GameState : MonoBehaviour {

	public GameObject _gameCore;

	private GameObject _gameRoot;	
	private GameObject _game;
	private GameObject _gameBg;
	private string _beforeStateName = string.Empty;
	
	void Awake()
	{
		// On Android screens of 480x320 or smaller, the UIRoot of the GameState-tagged object gets
		// a manual height of 760, matching the 760-high black panel that Start adds for the same
		// screens.
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Screen.width <= 480 && Screen.height <= 320)
			{
				var gameState = GameObject.FindGameObjectWithTag("GameState");
				var gameStateUIRoot = gameState.GetComponent<UIRoot>();
				gameStateUIRoot.manualHeight = 760;
			}
		}
	}
	
	IEnumerator Start() {
		
		_game = GameObject.Find("Game");
		var userData = GameObject.Find("AppManager").GetComponent<UserData>();
		
		yield return StartCoroutine(MyWaitFunction(2.5f));
		
		// 背景の生成
		_gameBg = NGUITools.AddChild(gameObject, Resources.Load ("Game/BackGround") as GameObject);
		// The background sits at z 500, deeper than windows placed at z 200 and shallower than the
		// small-screen fill at z 600.
		_gameBg.transform.localPosition = new Vector3(0,0,500);
		
		// 余りスペースを黒に
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Screen.width <= 480 && Screen.height <= 320)
			{
				var bg = NGUITools.AddChild(gameObject, Resources.Load ("UI/DotPanel") as GameObject);
				var bgSprite = bg.GetComponent<UISprite>();
				bgSprite.color = new Color(0, 0, 0, 255);
				bg.transform.localScale = new Vector3(1138, 760, 1);
				bg.transform.localPosition = new Vector3(0, 0, 600);
			}
		}
		
		// ウィンドウ生成
		ChangeGameState("Main");
	}
	
    IEnumerator MyWaitFunction( float delay )
    {
        // Time.time is scaled game time. For example, called at 10.0 with a delay of 2.5, this
        // yields every frame until Time.time reaches 12.5, and while timeScale is 0 it does not
        // advance at all.
        float timer = Time.time + delay;
        while( Time.time < timer )
        {
            yield return null;
        }
    }
	
	// ゲーム中の状態遷移
    public void ChangeGameState(string windowName){
		// The new window is created before the old one is destroyed, so the screen never goes
		// empty; the old one is found by name before the new one takes a name.
		var window = NGUITools.AddChild(gameObject, Resources.Load("Window/Game/" + windowName) as GameObject);
		
		window.transform.parent = gameObject.transform;
		window.transform.localPosition = new Vector3(0, 0, 200);
		DestroyGameState();
		window.name = windowName;
		
		_beforeStateName = windowName;
    }
	
	void DestroyGameState()
	{
		// 生成した画像の削除
		if(_beforeStateName != string.Empty)
			Destroy(GameObject.Find(_beforeStateName));
		
		// ガーベジコレクション
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	// Gameシーンの削除
	public void RemoveGame()
	{
		// ゲーム生成オブジェクトの削除
		_gameBg = null;
		
		// Destroy takes effect at the end of the frame, so the message below still runs; EndGame
		// and ChangeWindowFromGame are the handlers GameWindow defines.
		Destroy(gameObject);
		// ガーベジコレクション
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		_game.SendMessage("EndGame");
	}
	
	// ウィンドウに戻る
	public void ChangeWindowState(string window)
	{
		// ゲーム生成オブジェクトの削除
		_gameBg = null;

		Destroy(gameObject);
		// ガーベジコレクション
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		_game.SendMessage("ChangeWindowFromGame", window);
	}
	
	// ウィンドウを戻る
	public void QuitWindow() {
		// ポーズボタンを押させない
		UnityEngine.Time.timeScale = 0f;
		var quitPanel = NGUITools.AddChild(gameObject, Resources.Load("UI/Quit") as GameObject);
		// z -500 puts the quit panel in front of every other piece this class places.
		quitPanel.transform.localPosition = new Vector3(0, 0, -500);
		quitPanel.name = "quit";
	}
}
