/*
 * Runs the end-of-round result screen. It builds the buttons and labels, counts the round score up
 * on screen, then counts that score into the coin total and saves it. On a new high score it also
 * plays a high-score effect and may ask for a wall post. Start launches the score coroutine, and
 * Update then works as a state machine driven by flags that the coroutines and the social-network
 * callbacks set, so each stage begins only after the previous one reports completion. Navigation
 * buttons stay inert until the coin stage finishes, and every exit goes through RemoveScene to
 * detach the static event handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///
/// 結果ウィンドウ
/// 
public class ResultWindow : UIItemCreator
{
	/// <summary>
	/// Prefab spawned by createScoreAnimation once the score count-up ends.
	/// </summary>
	public GameObject starAnim;
	
	// Objects
	GameState gState;
	ScoreManager sManager;
	UserData uData;
	SoundManager soManager;
	Animation anim;
	
	// Toggle
	bool isAnimationStarted;
	/// <summary>
	/// Stage flags read by Update: the coroutines and callbacks set them, and Update clears each
	/// one when it consumes it, so each stage's follow-up runs once.
	/// </summary>
	bool isFinishScoreCounting;
	/// <summary>
	/// Update sets this once the coins and high score are saved; until then every navigation
	/// handler ignores taps.
	/// </summary>
	bool resultWindowAnimationFinished;
	bool isFinishCoinCounting;
	bool isFinishBonusCounting;
	bool isWaiting;
	bool isTimeToPopUp;
	/// <summary>
	/// Set by the Facebook dialog callback; Update turns it into the once-a-day coin bonus.
	/// </summary>
	bool isWallPostDone;
	
	// Variables
	int waitingTime, maxWaitingTime;
	/// <summary>
	/// highScoreDelta is how far this round beat the stored high score, fixed in Start before
	/// SaveScoreData overwrites HighScore.
	/// </summary>
	int popupCount, highScoreDelta;
	string applicationID, applicationLink, applicationTitle, applicationIcon, statusMessage, permissionStr, permissionAct, consumerKey, consumerSecret;
	
	#region Getter / Setter
	
	/// <summary>
	/// Exposes the button gate so other objects can read or override it.
	/// </summary>
	public bool EnableRetry
	{
		get { return resultWindowAnimationFinished; }
		set { resultWindowAnimationFinished = value; }
	}
	
	/// <summary>
	/// Lets other objects report a finished wall post, which feeds the bonus branch of Update.
	/// </summary>
	public bool WallPostDone
	{
		get { return isWallPostDone; }
		set { isWallPostDone = value; }
	}
	
	#endregion // Getter / Setter
	
	#region MonoBehaviour functions
	
	/// Awake
	void Awake()
	{
		// オブジェクトの取得
		gState = GameObject.Find("GameState").GetComponent<GameState>();
		sManager = GameObject.Find("GameCore").GetComponent<ScoreManager>();
		uData = GameObject.Find("AppManager").GetComponent<UserData>();
		soManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		
		// フラグの初期化
		isAnimationStarted = false;
		isFinishScoreCounting = false;
		isFinishCoinCounting = false;
		isFinishBonusCounting = false;
		isWaiting = false;
		isTimeToPopUp = false;
		isWallPostDone = false;
		resultWindowAnimationFinished = false;
		
		// カウンターを初期化
		maxWaitingTime = 50;
		waitingTime = 0;		
		popupCount = 0;
		highScoreDelta = 0;
				
		this.applicationID = "YOUR_FACEBOOK_APP_ID";
		this.applicationLink = "http://www.facebook.com/pages/ExampleGame/000000000000000";
		this.applicationTitle = "SUSHIPANIC: Are you ready for getting into panic!, come and play!";
		this.applicationIcon = "https://images.example/icon.png";
		this.statusMessage = "Current Game Score is: ";
		this.permissionStr = "publish_stream";
		this.permissionAct = "publish_actions";
		
		// for TwitterAndroid
		this.consumerKey = "YOUR_TWITTER_CONSUMER_KEY";
		this.consumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
		
		// The play count is incremented and saved on every result screen, so the tutorial and
		// review checks later already count this round.
		uData.PlayCount += 1;
		uData.SavePlayCount();
		
		uData.SaveGallery();
		// Remind request to the user. 
		// for android
		if ( !uData.Review && (5 <= uData.PlayCount && uData.PlayCount % 5 == 0) ) {
			// Set button active false
			resultWindowAnimationFinished = false;
		}
	}
	
	/// Use this for initialization
	void Start ()
	{
		FacebookAndroid.init(this.applicationID);
		// These are static events, so RemoveScene must remove the handlers; otherwise the events
		// keep calling into a destroyed window.
		FacebookManager.loginSucceededEvent += OnFacebookLoggedIn;
		FacebookManager.dialogCompletedEvent += this.OnPostFacebookCompletionHandler;
		// Banner を隠す
		AdMobAndroid.hideBanner(true);
		
		// for TwitterAndroid
		TwitterAndroid.init(consumerKey, consumerSecret);
		TwitterAndroidManager.loginDidSucceedEvent += this.LoginDidSucceedEvent;
		TwitterAndroidManager.requestSucceededEvent += this.OnWallPostDoneAndroid;
		
		// Instantiate
		GameObject retryButton = CreateUIItem("UI/BlueButton",  		new Vector3(  250, -100, 0), UIItemCreator.UIType.Button, "btn_result_retry", 		"OnRetryButtonPressed", 0);
		// Only the retry button's collider is resized here.
		retryButton.GetComponent<BoxCollider>().size = new Vector3(485, 151, 0);
		
		CreateUIItem("UI/BlueButton",  									new Vector3(   85, -250, 0), UIItemCreator.UIType.Button, "btn_result_item", 		"OnItemButtonPressed", 		0);
		CreateUIItem("UI/BlueButton",  									new Vector3(  252, -250, 0), UIItemCreator.UIType.Button, "btn_result_gallery",   	"OnGalleryButtonPressed", 	0);
		CreateUIItem("UI/BlueButton",  									new Vector3(  415, -250, 0), UIItemCreator.UIType.Button, "btn_result_home",  		"OnHomeButtonPressed", 		0);
		CreateUIItem("UI/BlueButton",  									new Vector3( -380,  180, 0), UIItemCreator.UIType.Button, "facebook", 				"OnFacebookButtonPressed", 	0);
		CreateUIItem("UI/BlueButton",  									new Vector3( -210,  180, 0), UIItemCreator.UIType.Button, "twitter", 				"OnTwitterButtonPressed", 	0);
		// Entries with an empty handler name are labels that respond to no tap.
		CreateUIItem("UI/BlueButton",									new Vector3( -290,  250, 0), UIItemCreator.UIType.Button, "banner_result",			string.Empty, 				0);
		CreateUIItem("UI/BlueButton",									new Vector3(  135,  250, 0), UIItemCreator.UIType.Button, "ninjacoin",				string.Empty, 				0);
		CreateUIItem("UI/BlueButton",									new Vector3(  140,  170, 0), UIItemCreator.UIType.Button, "highscore",				string.Empty, 				0);
		
		// Shows the stored high score, which is the previous best until SaveScoreData replaces it
		// and Update redraws it.
		displayScore(uData.HighScore.ToString(), 						new Vector3(  280,  170, 0), UIItemCreator.ScoreType.HighScore);
		
		CreateUIItem("UI/BlueButton",									new Vector3(  115,  110, 0), UIItemCreator.UIType.Button, "score",					string.Empty, 				0);
		// Random.Range with ints excludes the upper bound, so the banner name ends in 1, 2 or 3.
		CreateUIItem("UI/AdResultBanner",								new Vector3( -275, -270, 0), UIItemCreator.UIType.Button, "ad_result" + Random.Range(1, 4),	"OnAdButtonPressed", 		0);
		CreateUIItem("UI/BlueButton",									new Vector3( -250,  -30, 0), UIItemCreator.UIType.Button, "result_illust",			string.Empty, 				0);
		
		StartCoroutine(ScoreIncrementAnimation());
		
		// Example: a score of 120 against a high score of 100 gives 20; a score at or below the
		// high score gives 0.
		highScoreDelta = (sManager.Score > uData.HighScore) ? (sManager.Score - uData.HighScore) : 0;
	}
	
	/// ScoreIncrementAnimation
	IEnumerator ScoreIncrementAnimation()
	{
		// Steps by 10 while more than 10 remain, then by 1. A score of 25 shows 0, 10, 20, 21 …
		// 25, then i reaches 26 and the loop ends. A score of 0 shows 0 once, and a negative score
		// shows nothing.
		for (int i=0; i<=sManager.Score;)
		{
			// 古いテクスチャを削除
			GameObject[] scores = GameObject.FindGameObjectsWithTag("Score");
			if (scores != null)
			{
				foreach (GameObject score in scores)
				{
					Destroy(score);
				}
			}
			
			// 表示情報の更新
			displayScore(i.ToString(), new Vector3(250, 50, 0), UIItemCreator.ScoreType.Score);
			
			// 数字の変化
			yield return new WaitForSeconds(0.01f);
			i += ((sManager.Score - i) > 10) ? 10 : 1;
		}
		soManager.PlaySE("12_result_score");
		// Hands control to Update, which runs the pause and starts the coin count-up.
		isFinishScoreCounting = true;
	}
	
	/// <summary>
	/// Counts from startValue to endValue with the same 10-then-1 stepping, but redraws only every
	/// third step and alternates the y position, which makes the number jiggle. isBonusCoin picks
	/// which finish flag Update receives.
	/// </summary>
	IEnumerator IncrementNinjaCoin(int startValue, int endValue, bool isBonusCoin)
	{
		int t = 0;
		for (int i=startValue; i<=endValue;)
		{
			if (t % 3 == 0)
			{
				// 古いテクスチャを削除
				GameObject[] scores = GameObject.FindGameObjectsWithTag("Coin");
				if (scores != null)
				{
					foreach (GameObject score in scores)
					{
						Destroy(score);
					}
				}
				
				// 表示情報の更新
				displayScore(i.ToString(), new Vector3(365, ((t % 2 == 0) ? 240 : 260), 0), UIItemCreator.ScoreType.NinjaCoin);
			}
			t++;
			
			// 数字の変化
			yield return new WaitForSeconds(0.001f);
			i += ((endValue - i) > 10) ? 10 : 1;
		}
		// 古いテクスチャを削除
		GameObject[] coinScores = GameObject.FindGameObjectsWithTag("Coin");
		if (coinScores != null)
		{
			foreach (GameObject coinScore in coinScores)
			{
				Destroy(coinScore);
			}
		}
		displayScore(endValue.ToString(), new Vector3(365, 250, 0), UIItemCreator.ScoreType.NinjaCoin);
		if ( !isBonusCoin )
			isFinishCoinCounting = true;
		else
			isFinishBonusCounting = true;
		soManager.PlaySE("14_ninjacoin");
	}
	
	/// RemoveScene
	void RemoveScene()
	{
		// Detaches the four handlers added in Start, then destroys the ResultAnim-tagged effects
		// and this window.
		FacebookManager.loginSucceededEvent -= OnFacebookLoggedIn;
		FacebookManager.dialogCompletedEvent -= this.OnPostFacebookCompletionHandler;
		TwitterAndroidManager.loginDidSucceedEvent -= this.LoginDidSucceedEvent;
		TwitterAndroidManager.requestSucceededEvent -= this.OnWallPostDoneAndroid;

		GameObject[] anims = GameObject.FindGameObjectsWithTag("ResultAnim");
		if (anims != null)
		{
			foreach (GameObject anim in anims)
			{
				Destroy(anim);
			}
		}
		Destroy(gameObject);
		
	}
	
	#endregion // MonoBehaviour functions
	
	#region UI Event functions
	
	/// OnRetryButtonPressed
	void OnRetryButtonPressed()
	{
		// Each navigation handler checks this gate so taps during the count-ups are ignored, and
		// each calls RemoveScene before changing state.
		if (resultWindowAnimationFinished)
		{
			Google.analytics.logEvent("Game", "Result", "ReplayTap");
			soManager.PlaySE("03_button1");
			RemoveScene();
		
			gState.ChangeGameState("Main");
		}
	}
	
	/// OnItemButtonPressed
	void OnItemButtonPressed()
	{
		if (resultWindowAnimationFinished)
		{
			soManager.PlaySE("03_button1");
			RemoveScene();
			gState.ChangeWindowState("Item");
		}
	}
	
	/// OnGalleryButtonPressed
	void OnGalleryButtonPressed()
	{
		if (resultWindowAnimationFinished)
		{
			soManager.PlaySE("03_button1");
			RemoveScene();
			gState.ChangeWindowState("Gallery");
		}
	}
	
	/// OnHomeButtonPressed
	void OnHomeButtonPressed()
	{
		if (resultWindowAnimationFinished)
		{
			soManager.PlaySE("03_button1");
			RemoveScene();
			gState.ChangeWindowState("Title");
		}
	}
	
	/// OnFacebookButtonPressed
	void OnFacebookButtonPressed()
	{
		// Without a valid session, login is requested and the loginSucceededEvent handler posts
		// afterward; with one, the dialog opens at once.
		if (!FacebookAndroid.isSessionValid())
		{
			FacebookAndroid.loginWithRequestedPermissions( new string[] { permissionStr, permissionAct } );
		}
		else
		{
			PostOnFacebook();
		}
	}
	
	/// OnFacebookLoggedIn
	void OnFacebookLoggedIn()
	{
		PostOnFacebook();
	}
	
	/// PostOnFacebook
	void PostOnFacebook()
	{
		// Opens the share dialog with the link, title, icon and this round's score in the caption;
		// completion comes back through dialogCompletedEvent.
		string method = "stream.publish";
        Dictionary<string,string> args = new Dictionary<string,string>();
        
        // For social sharings, display the image stored online.
        args.Add( "link", applicationLink);
        args.Add( "name", applicationTitle);
        args.Add( "picture", applicationIcon);
        args.Add( "caption", statusMessage + sManager.Score.ToString());
        
        FacebookAndroid.showDialog(method, args);
	}
	
	public void OnPostFacebookCompletionHandler()
	{
		Google.analytics.logEvent("Game", "Result", "FacebookWallPost");
		// Update picks this up once the buttons are enabled and grants the daily bonus.
		isWallPostDone = true;
	}
	
	/// OnTwitterButtonPressed
	void OnTwitterButtonPressed()
	{
		// When not logged in, the login dialog opens and loginDidSucceedEvent posts later; when
		// logged in, the same handler is called at once with an empty argument.
		if (!TwitterAndroid.isLoggedIn ()) {
			TwitterAndroid.showLoginDialog();
		}
		else {
			LoginDidSucceedEvent("");
		}
		// Logged on every tap, whether or not a tweet is sent.
		Google.analytics.logEvent("Game", "Result", "TwitterTap");
	}
	
	void OnAdButtonPressed()
	{
		Google.analytics.logEvent("Game", "Result", "ResultAdTap");
		Application.OpenURL(AppManager.GWAdLink);
	}
	
	#endregion // UI Event functions
	
	#region Animation functions
	
	/// SaveScoreData
	void SaveScoreData()
	{
		// ハイスコアの更新
		if (uData.HighScore < sManager.Score)
		{
			uData.HighScore = sManager.Score;
			anim = CreateUIItem("Effect/HighScore", new Vector3(440, 170, 0), UIItemCreator.UIType.Sprite, "highscore_anim", string.Empty, 0).GetComponentInChildren<Animation>();
			isAnimationStarted = true;
			
			// UserData保存
			uData.SaveHighScore();
			
			// Submits unless the service is initialized but logged out; when it is not
			// initialized, submission is still attempted.
			if (Swarm.isInitialized() && !Swarm.isLoggedIn()) {
				// Do nothing
			} else {
				SwarmLeaderboard.submitScore(AppManager.leaderboardId, sManager.Score);
			}
			
			// Add Event Log
			Google.analytics.logEvent("Game", "Result", "Clear", "HighScore", uData.HighScore);
		}
	}
	
	/// createScoreAnimation
	void createScoreAnimation()
	{
		// Instantiate takes a world position; this passes the window's local position offset by
		// 1.0 on x and 0.3 on y.
		Instantiate(starAnim, new Vector3(transform.localPosition.x + 1.0f, transform.localPosition.y + 0.3f, transform.localPosition.z), Quaternion.identity);
	}
	
	/// ShakeScreenOnHighScore
	void ShakeScreenOnHighScore()
	{
    	Hashtable ht = new Hashtable();
    	ht.Add("x", 0.1f);
    	ht.Add("y", 0.1f);
    	ht.Add("time", 0.1f);
    	
    	// Shakes the camera by 0.1 on x and y for 0.1 seconds.
    	iTween.ShakePosition(GameObject.Find("GameCamera"), ht);
	}
	
	#endregion // Animation functions
	
	#region Social APIs
	
	// for twitterAndroid
	void LoginDidSucceedEvent(string str)
	{
      	// Posts a status with the current score; str is ignored, which lets OnTwitterButtonPressed
      	// call this directly.
      	TwitterAndroid.postUpdate( "@examplegame " + statusMessage + sManager.Score );
	}
	
	void LoginDidSucceedEventiOS()
	{
		//Do nothing
	}
	
	private void OnWallPostDone()
	{
	  	GameObject wall = NGUITools.AddChild(gameObject, Resources.Load("UI/WallpostThanks") as GameObject);
	  	wall.transform.localPosition = new Vector3(0, 0, -320);
	}
	
	/// <summary>
	/// Runs on any successful request and shows the thanks popup; it does not set isWallPostDone.
	/// </summary>
	private void OnWallPostDoneAndroid(object response)
	{
		GameObject wall = NGUITools.AddChild(gameObject, Resources.Load("UI/WallpostThanks") as GameObject);
	  	wall.transform.localPosition = new Vector3(0, 0, -320);
	}
	
	#endregion // Social APIs
	
	#region Instantiate
	
	///  makeWallPostRequestOnHighScore
	private void makeWallPostRequestOnHighScore()
	{
		// Placed at z -320, the same depth as the thanks popup.
		GameObject wall = NGUITools.AddChild(gameObject, Resources.Load("UI/WallpostRequest") as GameObject);
	  	wall.transform.localPosition = new Vector3(0, 0, -320);
	}
	
	/// gameReviewPopups
	void gameReviewPopups()
	{
		// The item tutorial appears on exactly the third play.
		if(uData.PlayCount == 3 ){
			NGUITools.AddChild(gameObject, Resources.Load("UI/ItemTutorial") as GameObject);
			Google.analytics.logPageView("/Play3");
		}
		
		// The review prompt appears on every fifth play from the fifth while no review is
		// recorded.
		if ( !uData.Review && (5 <= uData.PlayCount && uData.PlayCount % 5 == 0) ) {
			NGUITools.AddChild(gameObject, Resources.Load("Game/Review") as GameObject);
		}
	}
	
	#endregion // Instantiate
	
	#region MonoBehaviour functions
	
	/// Update
	void Update()
	{
		// Update is an else-if chain, so at most one stage runs per frame and later stages wait
		// while an earlier flag is set: score pause, coin save, high-score effect, wall-post
		// bonus, bonus save.
		if (isFinishScoreCounting)													// 現在スコアのアニメーションが終了した場合
		{
			if (!isWaiting)															// まだ待機時間が決められていない場合
			{
				StopCoroutine("ScoreIncrementAnimation");
				createScoreAnimation();
				isWaiting = true;
			}
			// With maxWaitingTime at 50, the coin count starts on the 50th frame after the score
			// count-up finishes.
			waitingTime++;
			if (waitingTime >= maxWaitingTime)										// 待機時間より経過時間が長くなった場合
			{
				isFinishScoreCounting = false;
				GameObject[] anims = GameObject.FindGameObjectsWithTag("ResultAnim");
				if (anims != null)
				{
					foreach (GameObject anim in anims)
					{
						Destroy(anim);
					}
				}
				// Counts the displayed coins from the current balance up by this round's score;
				// the balance itself changes only once counting ends.
				StartCoroutine(IncrementNinjaCoin(uData.Coin, uData.Coin + sManager.Score, false));					// NinjaCoinのアニメーションを開始
			}
		}
		else if (isFinishCoinCounting)												// NinjaCoinのアニメーションが終了した場合
		{
			isFinishCoinCounting = false;
			StopCoroutine("IncrementNinjaCoin");
			
			// Without a new high score the popups show now; with one, they wait until the
			// high-score effect ends in the branch below.
			if (sManager.Score <= uData.HighScore)	{
				gameReviewPopups();
			}
			
			uData.Coin += sManager.Score;											// NinjaCoinの増減
			uData.SaveCoin();
			// Follows the coin save and may set isAnimationStarted, which the next frame's branch
			// handles; the buttons are enabled before any high-score effect plays.
			SaveScoreData();
			resultWindowAnimationFinished = true;
		}
		else if (isAnimationStarted)												// ハイスコアアニメーションが開始された場合
		{
			// On the first frame after the effect stops, this shakes the screen, redraws the new
			// high score and plays the sound; isTimeToPopUp then switches to the countdown below.
			if (!anim.isPlaying && !isTimeToPopUp)									// HighScoreテキスト＋アニメーションが再生終了した場合
			{
				isTimeToPopUp = true;
				ShakeScreenOnHighScore();											// スコア画面を振るわせる
				displayScore(uData.HighScore.ToString(), new Vector3(280, 170, 0), UIItemCreator.ScoreType.HighScore);
				
				soManager.PlaySE("13_highscore");
			}
			else if (!anim.isPlaying && isTimeToPopUp)								// ポップアップ
			{
				popupCount++;
				
				// ポップアップ後に終了
				if (popupCount >= 40)												// 最後にポップアップ
				{
					isAnimationStarted = false;
					popupCount = 0;
					
					gameReviewPopups();
					
					// Asks for a wall post only after more than five plays and a margin of at
					// least 5 points, and not on a play count where the review prompt was shown.
					if (uData.PlayCount > 5 && highScoreDelta >= 5)
					{
						if ( !uData.Review && (5 <= uData.PlayCount && uData.PlayCount % 5 == 0) ) {
						} else {
							makeWallPostRequestOnHighScore();
						}
					}
				}
			}
		}
		else if ( isWallPostDone && resultWindowAnimationFinished )					// Wall Post後のボーナスコイン増加処理
		{
			isWallPostDone = false;
			
			// Bonus dates are compared as yyyy/MM/dd strings, so the 300-coin bonus is granted at
			// most once per calendar day.
			if ( !uData.BonusDate.Equals(System.DateTime.Today.ToString("yyyy/MM/dd")) )
			{
				uData.BonusDate = System.DateTime.Today.ToString("yyyy/MM/dd");
				StartCoroutine(IncrementNinjaCoin(uData.Coin, uData.Coin + 300, true));
				// Coin is raised at once but saved, together with the bonus date, only when the
				// bonus count-up finishes in the last branch.
				uData.Coin += 300;
			}
		}
		else if ( isFinishBonusCounting )
		{
			isFinishBonusCounting = false;
			
			StopCoroutine("IncrementNinjaCoin");
			uData.SaveCoin();
			uData.SaveBonusDate();
		}
	}
	
	#endregion // MonoBehaviour functions
	
}
