/*
 * Plays the story intro as a timed coroutine of sliding, fading and shaking slide sprites, then
 * lets the player leave. Start sets _skipFlag only at the end, and OnScreen skips only after that,
 * while Skip can be called at any time and logs an early skip. StateOption stores where Skip goes
 * next: option 0 returns to the title, and any other value continues to the game with the tutorial
 * marked as seen.
 */
using UnityEngine;
using System.Collections;

public class TutorialWindow : MonoBehaviour
{
    /// <summary>
    /// Full-screen object tinted white over the slides on layouts whose UIHeight is not 760.
    /// </summary>
    public GameObject fade;

    SoundManager        _soundManager;
    
    int                 _option;
    
    GameObject _slide;
    bool _skipFlag;

    IEnumerator Start()
    {	
        AdMobAndroid.hideBanner(true);
        _skipFlag = false;
        
    	_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
        _soundManager.PlayBGM("01_story");
        
        
        // Prefab reused by every AddSlide call.
        _slide = (GameObject)Resources.Load("Game/Slide");
        
        // The waits add up to 13.6 seconds before slide05, or 11.1 seconds when UIHeight is 760
        // and the two fade waits are skipped.
        yield return StartCoroutine(MyWaitFunction(1f));

        // １枚目
        GameObject slide1 = AddSlide("slide01", new Vector3(-764, 140, 0), new Vector3(-200, 140, 0), 1f, 0f);
    
        yield return StartCoroutine(MyWaitFunction(2f));
        
        // すすっていると押すスライド
        UISprite uiSprite = slide1.GetComponent<UISprite>();
        // The first slide's sprite is swapped in place instead of adding a new slide.
        uiSprite.spriteName = "slide02";       

        yield return StartCoroutine(MyWaitFunction(2f));

        // ３枚目スライド1
        GameObject slide3_1 = AddSlide("slide03-1", new Vector3(764, 140, 0), new Vector3(117, 140, 0), 1f, 0f);

        yield return StartCoroutine(MyWaitFunction(0.8f));

        // ３枚目スライド2
        GameObject slide3_2 = AddSlide("slide03-2", new Vector3(764, 140, 0), new Vector3(275, 140, 0), 0.8f, 0f);
        
        yield return StartCoroutine(MyWaitFunction(1.8f));
        
        // 揚げて
        iTween.ShakePosition( slide3_1 , iTween.Hash("islocal", true , "time", 0.8f , "amount" , new Vector3( 15 ,15 ,0 ) ) );
        iTween.ShakePosition( slide3_2 , iTween.Hash("islocal", true , "time", 0.8f , "amount" , new Vector3( 15 ,15 ,0 ) ) );
        
        yield return StartCoroutine(MyWaitFunction(1f));
        
        if(AppManager.UIHeight != 760){
	        fade.AddComponent<TweenColor>();
	        TweenColor _tColor = fade.GetComponent<TweenColor>();
	        _tColor.duration = 0.8f;
	        _tColor.from = new Color(1,1,1,0);
	        _tColor.to = new Color(1,1,1,1);
	        
	        yield return StartCoroutine(MyWaitFunction(1));
	        // Removing the finished tween lets a fresh TweenColor be added for the fade back out
	        // below.
	        Destroy(_tColor);
        }
		
		//サクッと揚がってのところをシェイク
        GameObject slide4 = AddSlide("slide04", new Vector3(-200, -140, 0), new Vector3(-200, -140, 0), 0, 0);
		iTween.ShakePosition( slide4 , iTween.Hash("islocal", true , "time", 3.3f , "amount" , new Vector3( 15 ,15 ,0 ) ) );
		
		if(AppManager.UIHeight != 760){
	        yield return StartCoroutine(MyWaitFunction(1.5f));
	        
	        // FadeOut
	        fade.AddComponent<TweenColor>();
	        TweenColor _tColor2 = fade.GetComponent<TweenColor>();
	        _tColor2.duration = 0.8f;
	        _tColor2.from = new Color(1,1,1,1);
	        _tColor2.to = new Color(1,1,1,0);
        }
         
        yield return StartCoroutine(MyWaitFunction(2.5f));

        // 食べて楽しんじゃおう。
        AddSlide("slide05", new Vector3(0, -140, 0), new Vector3(200, -140, 0), 1, 1);

        _skipFlag = true;
    }

    /// <summary>
    /// Adds a slide as a child and sizes it to its sprite. It slides from pos to pos2 over duration
    /// seconds when duration is positive, and fades in from alpha 0 over fade seconds when fade is
    /// positive. The fade parameter hides the field of the same name.
    /// </summary>
    GameObject AddSlide(string name, Vector3 pos, Vector3 pos2, float duration, float fade)
    {
        GameObject obj = NGUITools.AddChild(gameObject, _slide);
        obj.transform.localPosition = pos;
        UISprite uiSprite = obj.GetComponent<UISprite>();
        uiSprite.spriteName = name;
        uiSprite.MakePixelPerfect();

        if (0 < duration)
        {
            obj.AddComponent<TweenPosition>();
            TweenPosition t = obj.GetComponent<TweenPosition>();
            t.duration = duration;
            t.from = pos;
            t.to = pos2;
        }

        if (0< fade)
        {
            uiSprite.alpha = 0;
            obj.AddComponent<TweenColor>();
            TweenColor tColor = obj.GetComponent<TweenColor>();
            tColor.duration = fade;
            tColor.from = new Color(1,1,1,0);
            tColor.to = new Color(1,1,1,1);

        }
        return obj;
    }

    public void Skip()
    {
    	// Logged only when the intro is skipped before it finished.
    	if(!_skipFlag){
		    Google.analytics.logEvent("Game", "Story", "Skip");
    	}
    	
        WindowState windowState = GameObject.Find("WindowState").GetComponent<WindowState>();

        if (_option == 0)
        {
            // メニュー画面に戻る
            windowState.ChangeWindow("Title");
        }
        else
        {
            // ゲーム画面に進む前提
            UserData userData = GameObject.Find("AppManager").GetComponent<UserData>();
            // Saved before switching, so the title's start button goes straight to the game next
            // time.
            userData.Tutorial = true;
            userData.SaveTutorial();
            windowState.ChangeWindow("Game");
        }

    	RemoveScene();
    }

    void OnScreen()
    {
        // 発光次第に解除可能
        if (_skipFlag) Skip();
    }

    void RemoveScene()
    {
        // After destroying this window, unused assets are unloaded and a garbage collection is
        // forced to free memory from the intro.
        Destroy(gameObject);
        
        // GarbageCollect the Memory from previous window.
        Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	IEnumerator MyWaitFunction(float delay)
	{
		// Polls Time.time each frame and ends once game time passes delay seconds from the call.
		var timer=Time.time+delay;
		while(Time.time<timer)
			yield return null;
	}
	
    void StateOption(int option)
    {
        // Stored for Skip, where 0 means back to the title.
        _option = option;
    }
}
