/*
 * Runs one round of the game. Start replaces the score, combo and item components on GameCore and
 * builds the HUD anchors under GameState. Init then clears leftovers, creates three hazard
 * generators and an item generator, and starts a countdown that ends in TimeKeeper.OnGameStart;
 * Restart reruns Init from the pause menu. GameEnd fires once per round, plays the game-over
 * tween, and its callback tears the scene down and shows "Result", while GotoTitle tears down the
 * same way but goes to "Title". characterSpeed is a shared static set by SlowGameSpeed and
 * NormalGameSpeed.
 */
using UnityEngine;
using System.Collections;

public class Main : MonoBehaviour {
	
    private GameObject _gameStateObject; 
    private UserData _userData;
    private TimeKeeper _timeKeeper;
    private GameState _gameState;
	private GameObject _gameCore;
	private GameResourcesManager _gameResourcesManager;
	private ScoreManager _scoreManager;
	private ComboManager _comboManager;
	private ItemManager _itemManager;
	private Generator _generator;
	private SoundManager _soundManager;
	private GameObject _speedUpAnchor;
	/// <summary>
	/// Static, so it is shared across instances and is not reset by Init; 1.0 is the normal speed.
	/// </summary>
	public static float characterSpeed = 1.0f;
	
	/// <summary>
	/// Set false by Init and true by the first GameEnd, so game over fires once per round.
	/// </summary>
	private bool _gameOverFlag;
	private int _highScore;
    
    // Use this for initialization
    void Start () {
		// adMob
		AdMobAndroid.hideBanner (true);
	
		_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		_soundManager.PlayBGM("05_gameplay");
		
		_gameCore = GameObject.Find("GameCore");
		// DestroyImmediate removes managers left on GameCore from an earlier round within this
		// frame, before the replacements are added below.
		if(_gameCore.GetComponent<ScoreManager>())
			DestroyImmediate(_gameCore.GetComponent<ScoreManager>());
		if(_gameCore.GetComponent<ComboManager>())
			DestroyImmediate(_gameCore.GetComponent<ComboManager>());
		if(_gameCore.GetComponent<ItemManager>())
			DestroyImmediate(_gameCore.GetComponent<ItemManager>());
		_gameResourcesManager = _gameCore.GetComponent<GameResourcesManager>();
		// GameResourceの初期化
		_gameResourcesManager.Init();
		
		// The old ones are already gone, so GetComponent returns these new instances from here on.
		_gameCore.AddComponent<ScoreManager>();
		_gameCore.AddComponent<ComboManager>();
		_gameCore.AddComponent<ItemManager>();
		
        // GameWindow creates this object and gives it exactly this name.
        _gameStateObject = GameObject.Find("GameState");
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();
        _gameState = _gameStateObject.GetComponent<GameState>();
		_timeKeeper = _gameCore.GetComponent<TimeKeeper>();
		
		// ハイスコアの取得
		_highScore = _userData.HighScore;
		
		// GameStateにスコア管理アンカーの生成
		var scorePanel = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/ScoreAnchor") as GameObject);
		scorePanel.name = "ScoreAnchor";

		// GameStateにライフ管理アンカーの生成
		var lifePanel = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/LifeAnchor") as GameObject);
		lifePanel.name = "LifeAnchor";

		// GameStateにゲーム管理アンカーの生成
		var gamePanel = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/GameAnchor") as GameObject);
		gamePanel.name = "GameAnchor";

		// GameStateにポーズボタン管理アンカーの生成
		var pausePanel = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/PauseButtonAnchor") as GameObject);
		pausePanel.name = "PauseButtonAnchor";
		
		// GameStateにアイテムアイコン管理アンカーの生成
		var itemIconPanel = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/ItemIconAnchor") as GameObject);
		itemIconPanel.name = "ItemIconAnchor";
		
		// GameStateにスピードアップアイコン管理アンカーの生成
		_speedUpAnchor = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/SpeedUpAnchor") as GameObject);
		_speedUpAnchor.name = "SpeedUpAnchor";
		
		// Main
		if(AppManager.isDebug)
		{
			var MainObject = GameObject.Find("Main");
			
			var itemTest = NGUITools.AddChild(MainObject, Resources.Load ("Test/ItemTest") as GameObject);
			itemTest.name = "ItemTest";
			// This is half the screen width in UI units, less 90. For example, a 1136x640 screen
			// with a UI height of 640 gives 1136*640/640/2 - 90 = 478.
			float width = Screen.width*AppManager.UIHeight/Screen.height/2 - 90;
			itemTest.transform.localPosition = new Vector3(width, 320, 0);
			itemTest.transform.localScale = new Vector3(2, 2, 0);
		}
		
		Init();
    }
	
	// 初期化
	void Init()
	{
		// These are the components added in Start; on Restart the same instances are fetched
		// again.
		_scoreManager = _gameCore.GetComponent<ScoreManager>();
		_comboManager = _gameCore.GetComponent<ComboManager>();
		_itemManager = _gameCore.GetComponent<ItemManager>();

		// 生成オブジェクトの削除
		var generatorObjs = GameObject.FindGameObjectsWithTag("Generator");
        // Generators from a previous run are cleared first, so a restart does not run two sets at
        // once.
        foreach(var obj in generatorObjs) {
            Object.Destroy(obj.gameObject);
        }
		
		// エフェクトオブジェクトの削除
		var effectObjs = GameObject.FindGameObjectsWithTag("Effect");
        foreach(var obj in effectObjs) {
            Object.Destroy(obj.gameObject);
        }
		
		// CharaPanel内の子供の削除
		GameObject charaPanel = GameObject.Find("CharaPanel");
		int childs = charaPanel.transform.GetChildCount();
		// Destroy is deferred to the end of the frame, so the child count and indices stay valid
		// while this loop runs.
		for(int j=0; j<childs; j++){
			Object.Destroy(charaPanel.transform.GetChild(j).gameObject);
		}
		
		// TimeKeeper初期化
		_timeKeeper.ResetGame();
		
		// スピードダウンエフェクト初期化
		SpeedUpDisplay dis = _speedUpAnchor.GetComponent<SpeedUpDisplay>();
		dis.Init();
				
		GameObject generator = (GameObject)Resources.Load("Generator");
		GameObject itemGeneratorObj = (GameObject)Resources.Load("Game/ItemGenerator");
		
		// しすben(激辛)
		// 生成
		var SusiIncidenceObj = (GameObject)Instantiate(generator);
		Generator SusiIncidence = SusiIncidenceObj.GetComponent<Generator>();
		SusiIncidence.name = "SusiIncidence";
		SusiIncidence.Init("SusiIncidence");
		
		// しすben(普通)
		// 生成
		var SusiOtherObj = (GameObject)Instantiate(generator);
		Generator SusiOtherIncidence = SusiOtherObj.GetComponent<Generator>();
		SusiOtherIncidence.name = "SusiOtherIncidence";
		SusiOtherIncidence.Init("SusiOtherIncidence");
		
		// わさびオブジェクト
		// 生成
		var WasabiIncidenceObj = (GameObject)Instantiate(generator);
		Generator WasabiIncidence = WasabiIncidenceObj.GetComponent<Generator>();
		WasabiIncidence.name = "WasabiIncidence";
		WasabiIncidence.Init("WasabiIncidence");
		
		// アイテム発生オブジェクト
		// 制御用オブジェクトの生成
		var ItemIncidenceObj = (GameObject)Instantiate(itemGeneratorObj);
		ItemGenerator ItemIncidence = ItemIncidenceObj.GetComponent<ItemGenerator>();
		ItemIncidence.name = "ItemIncidence";

		// 購入済みアイテムがある場合
		foreach( bool purchase in _userData.ItemPurchaseList )
		{
			if( purchase == true )
			{
				// アイテム出現制御
				ItemIncidenceObj.AddComponent<ItemGeneratorPurchase>();
				ItemGeneratorPurchase ItemPurchase = ItemIncidenceObj.GetComponent<ItemGeneratorPurchase>();
				ItemPurchase.Init(_userData.ItemPurchaseList);
				
				break;
			}
		}
		
		// ScoreManager初期化
		_scoreManager.Init();
		
		// ハイスコア設定
		var highScoreObj = GameObject.Find("HighScore").GetComponent<ScoreDisplay>();
		highScoreObj.SetScore(_userData.HighScore);
		
		// Each call to Init, including through Restart, starts a new countdown; a countdown
		// already running is not stopped here.
		StartCoroutine("CountDownStart");
		
        _gameOverFlag=false;
	}
	
	// リスタート(ポーズからのリスタート)
	public void Restart()
	{
		// Init first re-fetches the managers and clears the board; only then are item and combo
		// state reset on those managers.
		Init();

		_itemManager.ItemCancel();
		_comboManager.ComboReset();
	}
		
	
	IEnumerator CountDownStart()
	{
		yield return new WaitForSeconds(1.0f);
		
		var CountDown = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/Count") as GameObject);

		var sprite = CountDown.transform.Find("Sprite").GetComponent<UISprite>();
		// Shows count3, count2 and count1 one second apart, then "start". From the coroutine's
		// start to GameStart this takes 1 + 3 + 1 + 1.5 = 6.5 seconds.
		for(var i=3;i>0;i--)
		{
			Debug.Log(i);
			sprite.spriteName = "count" + i;
			yield return new WaitForSeconds(1.0f);
		}
		
		sprite.spriteName = "start";
		sprite.MakePixelPerfect();
		yield return new WaitForSeconds(1.0f);
		Destroy(CountDown);
		// ガーベジコレクション
		System.GC.Collect();
		
		yield return new WaitForSeconds(1.5f);
		GameStart();	
	}
	
	// Gameスタート
	void GameStart()
	{
		Debug.Log("GameStart");
		_timeKeeper.OnGameStart();
	}
	
	// ポーズオブジェクトの生成
	public void OpenPauseWindow() {
		NGUITools.AddChild(_gameStateObject, Resources.Load("Window/Game/Pause") as GameObject);
	}
	
	// ゲーム終了
	void GameEnd()
	{
		// Repeated game-over calls within one round return here.
		if(_gameOverFlag)
			return;
		_gameOverFlag=true;
		
		_gameCore.SendMessage("ItemCancel");
		_timeKeeper.PauseGame();
		
		var gameOverObj = NGUITools.AddChild(_gameStateObject, Resources.Load("Game/GameOver") as GameObject);
		gameOverObj.name = "GameOver";

		// ゲームオーバーアニメーション
		var pos = gameOverObj.GetComponent<TweenPosition>();
		// When the slide finishes, the tween calls GameEndEffectCallBack on this object.
		pos.eventReceiver = gameObject;
		pos.callWhenFinished = "GameEndEffectCallBack";
		
		_soundManager.PlaySE("11_gameover_01");
		
	}
	
	IEnumerator GameEndEffectCallBack()
	{
		yield return new WaitForSeconds(1.5f);
		
		Destroy(GameObject.Find("GameOver"));
		
		// RemoveScene destroys this object, but Destroy is deferred, so the line below still runs
		// in the same frame.
		RemoveScene();
		_gameState.ChangeGameState("Result");
	}
	
	// タイトルへ
	public void GotoTitle()
	{
		// ゲームストップ
		_timeKeeper.PauseGame();
		
		// ゲームシーンの削除
		RemoveScene();
		_gameState.ChangeWindowState("Title");
	}
	
	// シーンの削除
	void RemoveScene()
	{
		// 生成オブジェクトの削除
		var generatorObjs = GameObject.FindGameObjectsWithTag("Generator");
        foreach(var obj in generatorObjs) {
            Object.Destroy(obj.gameObject);
        }
		
		// UIオブジェクトの削除
		Destroy(GameObject.Find("GameOver"));
		Destroy(GameObject.Find("GameAnchor"));		
		Destroy(GameObject.Find("PauseButtonAnchor"));
		Destroy(GameObject.Find("ScoreAnchor"));
		Destroy(GameObject.Find("LifeAnchor"));
		Destroy(GameObject.Find("ItemIconAnchor"));
		
		// Cleared before the anchor is destroyed; Init reads SpeedUpDisplay from this field.
		_speedUpAnchor = null;
		Destroy(GameObject.Find("SpeedUpAnchor"));
		
		// 画像アトラスの削除
		_gameResourcesManager.RemoveResources();
		
		// mainObject削除
		Destroy(gameObject);
		
		// リソースUnload
    	Resources.UnloadUnusedAssets();
		
		// ガーベジコレクション
		System.GC.Collect();
	}
	
	// ゲームスピードの変動
	public static void SlowGameSpeed(float time)
	{
		// The argument becomes characterSpeed directly; for example, 0.5 is half of the normal 1.0
		// that NormalGameSpeed restores.
		characterSpeed = time;
	}
	
	public static void NormalGameSpeed()
	{
		characterSpeed = 1.0f;
	}
}
