/*
 * Builds the title menu. It adds the leaderboard, Facebook, sound, story and ad buttons, grants
 * the daily login bonus, and starts the menu music after one second. Buttons wired through
 * UIButtonMessage call ShowSwarm or OnStoryButton by name on this object. The start, item and
 * gallery handlers share _CompleteFlag, so only the first of those taps switches windows.
 */
using UnityEngine;
using System.Collections;

public class TitleWindow : UIItemCreator
{
    WindowState _windowState;
    SoundManager _soundManager;
    UserData _userData;
    
    /// <summary>
    /// Set by the first start, item or gallery tap; later taps return early so only one window
    /// change is requested.
    /// </summary>
    bool _CompleteFlag;

    void Awake()
    {
    	Google.analytics.logPageView("/Menu");
    	
        _CompleteFlag = false;
        _windowState = GameObject.Find("WindowState").GetComponent<WindowState>();
        _soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
        
        // Banner を隠す
		AdMobAndroid.hideBanner(true);
		
		// Swarm
		GameObject swarmIcon = NGUITools.AddChild(gameObject, Resources.Load("UI/SwarmIcon") as GameObject);
		swarmIcon.transform.localPosition = new Vector3(360, -54, -100);
		swarmIcon.AddComponent<UIButtonMessage>();
        
        // ButtonMessageにイベントを登録する
        UIButtonMessage buttonMessage = swarmIcon.GetComponent<UIButtonMessage>();
        buttonMessage.target = gameObject;
        buttonMessage.functionName = "ShowSwarm";
		
		// Facebook
		CreateUIItem("UI/FacebookIcon", new Vector3(435, -55, -100), UIItemCreator.UIType.Button, "facebook_icon", "OnFacebookIconPressed", 2);
		
		// Userdata
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();

		// SoundButton
		GameObject soundButton = NGUITools.AddChild(gameObject, Resources.Load("UI/SoundButton") as GameObject);
		soundButton.transform.localPosition = new Vector3(-360, -279, -10);

		// StoryButton
		GameObject storyButton = NGUITools.AddChild(gameObject, Resources.Load("UI/StoryButton") as GameObject);
		storyButton.transform.localPosition = new Vector3(-209, -277, -10);
		storyButton.AddComponent<UIButtonMessage>();
        
        // ButtonMessageにイベントを登録する
        UIButtonMessage buttonMessage2 = storyButton.GetComponent<UIButtonMessage>();
        buttonMessage2.target = gameObject;
        buttonMessage2.functionName = "OnStoryButton";

		// 広告
		CreateUIItem("UI/AdGameBanner", new Vector3(270, 280, -10), UIItemCreator.UIType.Button, ("add_game_gallery" + Random.Range(1, 4)), "OnAdButtonPressed", 0);

		// Bonus
		BonusCount();
		
		// SoungStart
		StartCoroutine("SoundStart");
	} 
    
    /// <summary>
    /// Delays the menu music by one second after the menu appears.
    /// </summary>
    IEnumerator SoundStart(){
    	yield return new WaitForSeconds(1f);
    	_soundManager.PlayBGM("02_menu");
    }
    
	//////////
	// 広告
	void OnAdButtonPressed(){
		Application.OpenURL(AppManager.GWAdLink);
	}
	
	//////////
	// ボーナスのカウント
	void BonusCount()
	{
		// Dates are read through this local lookup, but coins are credited through _userData,
		// which Awake assigns before calling this method.
		UserData userData;
		userData = GameObject.Find("AppManager").GetComponent<UserData>();
		System.DateTime thisDay = System.DateTime.Today;
		
		// この日のボーナスが確認済みならリターン.
		if(userData.GiveBonusDate != string.Empty){
			
			// Continues only if the last grant was exactly yesterday or none was ever given. After
			// a grant on the 3rd, a later visit on the 3rd returns, one on the 4th proceeds, and
			// one on the 5th returns.
			if (System.DateTime.Parse( userData.GiveBonusDate ).AddDays(1) != thisDay ){ 
				return;
			}
			
		}
				
		Debug.Log( System.DateTime.Parse( userData.StartDate ).AddDays(6) + " > " + thisDay );
		
		// Covers the start day plus six more: a start on the 1st grants through the 7th.
		if( thisDay <= System.DateTime.Parse( userData.StartDate ).AddDays(6) ) { //ゲームスタートから日付が6日以内なら
			
			// Bonus日数を増やす
			userData.BonusCount += 1;
			userData.SaveBonusCount();
			
			// Instantiate
			GameObject bonus = NGUITools.AddChild(gameObject, Resources.Load("UI/Bonus") as GameObject);
			BonusDisplay bonusDisplay = bonus.GetComponent<BonusDisplay>();
			
			// BonusDisplayAnimation
			bonusDisplay.SetDateNum( userData.BonusCount );
			
			// The last day gives 1000 coins, the start day 200 and any other day 500.
			if(thisDay == System.DateTime.Parse(userData.StartDate).AddDays(6)){ //最終日
				bonusDisplay.SetSprite( "congratulations" );
				_userData.Coin = _userData.Coin + 1000;
				_userData.SaveCoin();
			
			} else if(thisDay == System.DateTime.Parse(userData.StartDate)){ //初日
				_userData.Coin = _userData.Coin + 200;//.... 200
				_userData.SaveCoin();
				bonusDisplay.SetSprite( "dailybonus" );
				
			} else {	// その他の日
				_userData.Coin = _userData.Coin + 500;//.... 500
				_userData.SaveCoin();
				bonusDisplay.SetSprite( "dailybonus" );

			}
			
			// GAのアクセスページ
			if (1 < userData.BonusCount && userData.BonusCount < 8){
				// Page views are logged for bonus counts 2 through 7 only.
				string LoginBonusVisit = "/LoginBonus" + userData.BonusCount;
				Google.analytics.logPageView(LoginBonusVisit);
			}
			
			// Recording today makes the yesterday test above fail for the rest of the day.
			userData.GiveBonusDate = thisDay.ToString("yyyy/MM/dd");
			userData.SaveGiveBonusDate();
			
			// デバック用.. 一日９９９９コイン
			if(AppManager.isDebug){
				_userData.Coin = 9999;
			}
		}
	}
    
	//////////
	// StartButton
    void OnStartButton()
    {
    	if (_CompleteFlag) return;
				
    	Google.analytics.logEvent("Menu", "Play", "PlayTap");
        _soundManager.PlaySE("03_button1");

        // If the tutorial was not yet seen, the tutorial opens with option 1, which
        // TutorialWindow.Skip treats as continuing to the game.
        if (!_userData.Tutorial){
            _windowState.ChangeWindow("Tutorial", 1);
        } else {
            _windowState.ChangeWindow("Game");        	
        }
        _CompleteFlag = true;
    }
    
	//////////
    // ItemButton
    void OnItemButton()
    {
    	if (_CompleteFlag) return;
        _soundManager.PlaySE("03_button1");
        _windowState.ChangeWindow("Item");
        _CompleteFlag = true;
    }

	//////////
	// GalleryButton
    void OnGalleryButton()
    {
    	if (_CompleteFlag) return;
        _soundManager.PlaySE("03_button1");
        _windowState.ChangeWindow("Gallery");
        _CompleteFlag = true;
    }

	//////////
	// Leaderboard
    void ShowLeaderboard()
    {
    	UnityEngine.Social.ShowLeaderboardUI();
    }
    
	void ShowSwarm() 
	{
	    // A first tap before initialization only initializes; a later tap shows the login, and
	    // once logged in the leaderboards open.
	    if (!Swarm.isLoggedIn()) {
	        if (Swarm.isInitialized()) {
	        	Debug.Log ("Swarm.showLogin");
	            Swarm.showLogin();
	        } else {
	        	Debug.Log ("Swarm.init");
	            Swarm.init(AppManager.applicationId, AppManager.applicationKey);
	        }
	    } else {
	    	Debug.Log ("Swarm.showLeaderboards");
	        Swarm.showLeaderboards();
	    }
	}
   
    private void OnFacebookIconPressed()
    {
    	Google.analytics.logEvent("Menu", "Title", "FacebookTap");
    	Application.OpenURL("http://www.facebook.com/pages/ExampleGame/000000000000000");
    }
	
	//////////
	// Story
    void OnStoryButton()
    {
        _soundManager.PlaySE("03_button1");
        // Option 0 makes TutorialWindow return to the title when it ends.
        _windowState.ChangeWindow("Tutorial", 0);
    }
}
