/*
 * Handles touches on a character object and its exit from play. OnTouchDown runs once per object:
 * it records the type in the gallery, plays effects and sound, then either ends the game (type 1
 * outside Defense) or animates and destroys the object, shows the combo count and scores the
 * touch. Update removes any object beyond the ±618 by ±380 area, and for types other than 1 it
 * costs a life, cancels items, resets the combo and marks the exit edge.
 */
using UnityEngine;
using System.Collections;

public class SusiDestroy : MonoBehaviour {
	
	private ScoreManager _scoreManager;
	private ComboManager _comboManager;
	private UserData _userData;
	private GameResourcesManager _gameResourcesManager;
	private SoundManager _soundManager;
	
	
	void Awake(){
		
		_scoreManager = GameObject.Find("GameCore").GetComponent<ScoreManager>();
		_comboManager = GameObject.Find("GameCore").GetComponent<ComboManager>();
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();
		_gameResourcesManager = GameObject.Find("GameCore").GetComponent<GameResourcesManager>();
		_soundManager = GameObject.Find ("AppManager").GetComponent<SoundManager>();
	}
	
	void OnTouchDown(){
		SusiCore susiCore = gameObject.GetComponent<SusiCore>();
		
		// TouchFlag is set only at the end of this method, so every later touch is ignored.
		if(susiCore.TouchFlag == true){
			return;
		}

		susiCore.TouchReaction();
		
		int charaType = susiCore.GetCharaType();		
		
		//アンロック処理
		bool[] newGallery = _userData.Gallery;
		// The array is written back through the Gallery setter after the change; the unlock effect
		// plays only the first time a type is touched.
		if(newGallery[charaType] == false){
			newGallery[charaType] = true;
			_userData.Gallery = newGallery;
			
			GameObject TouchEffect = Instantiate(_gameResourcesManager.CharacterTouchEffect) as GameObject;
			TouchEffect.transform.parent = gameObject.transform.parent.gameObject.transform;
			TouchEffect.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z - 10f);
			Destroy(TouchEffect, 3.0f);
			
			System.GC.Collect();
		}
		
		//スタンプ処理とわさび処理
		if(charaType == 1){
			GameObject circleObj = NGUITools.AddChild(gameObject.transform.parent.gameObject,_gameResourcesManager.CircleEffect);
			circleObj.transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
			// Width is the screen width in UI units, computed in integers: with UIHeight 768 on a
			// 2048×1536 screen, 2048*768/1536 = 1024.
			circleObj.transform.localScale = new Vector3(Screen.width * AppManager.UIHeight / Screen.height ,640,0);
			UISlicedSprite s = circleObj.GetComponent<UISlicedSprite>();
			s.color = new Color(0f,1f,0f);
			Destroy(circleObj, 0.5f);
			System.GC.Collect();
			
			_soundManager.PlaySE("10_wasabi");
		}else{
			_soundManager.PlaySE("06_sushitap");
		}
		
		//伸びるアニメーション
		if(charaType == 1 && _scoreManager.Defense == false){
			// This branch does not destroy the object; the game is paused and GameEnd follows
			// after 0.7 seconds.
			StartCoroutine ("touchGameEnd");
			iTween.PunchScale(gameObject, iTween.Hash("y", 1.3, "x", 1.1, "time", 0.9));
		}else{
			Animation animation = gameObject.GetComponent<Animation>();
			animation.enabled = true;
			animation.Play("TouchCharacter");
			StartCoroutine("touchCallback");
		}
		
		
		//コンボの数だけ表示
		GameObject comboPrefab = _comboManager.CountCombo();
		// CountCombo may return no prefab, in which case nothing is shown.
		if(comboPrefab){
			GameObject touchCombo = NGUITools.AddChild(gameObject.transform.parent.gameObject,comboPrefab);
			touchCombo.transform.localPosition = new Vector3(transform.localPosition.x - 40f,transform.localPosition.y +70f,-0.5f);
			//伸びるアニメーション
			iTween.ScaleTo(touchCombo, iTween.Hash("y", 1.9, "x", 1.9, "time", 0.2));
			iTween.ScaleTo(touchCombo, iTween.Hash("y", 1.1, "x", 1.1, "time", 0.2,"delay",0.1));
			
			Destroy(touchCombo, 0.5f);
			System.GC.Collect();
		}


		//GameCoreのScoreManagerを呼び出し、スコアの処理をする。
		_scoreManager.ConvertSusiIntoScore(charaType);
		
		
		// Set last, so the whole touch handling runs at most once per object.
		susiCore.TouchFlag = true;
		
	}
	
	private IEnumerator touchCallback(){
		
		yield return new WaitForSeconds (1.0f);
		
		Destroy(gameObject);
		System.GC.Collect();
		
	}
	
	private IEnumerator touchGameEnd(){
		
		TimeKeeper _timeKeeper = GameObject.Find("GameCore").GetComponent<TimeKeeper>();
		_timeKeeper.PauseGame();
		
		yield return new WaitForSeconds(0.7f);	//アニメーションが終わるより前に実行させるために0.7秒。
		
		Main main = GameObject.Find("Main").GetComponent<Main>();
		
		main.SendMessage("GameEnd");
	}
	
	
	void Update(){
		
		if(transform.localPosition.x < -618f || transform.localPosition.x > 618f ||
			transform.localPosition.y < -380f || transform.localPosition.y > 380f){
				
			SusiCore susiCore = gameObject.GetComponent<SusiCore>();
			
			//わさび以外は逃走
			if(susiCore.GetCharaType() != 1){
				
				GameObject GameCore = GameObject.Find("GameCore");
				GameCore.SendMessage("LifeSubtract");
				GameCore.SendMessage("ItemCancel");	//錆びの結果画面でアイテムを使用しているとフリーズしてしまう問題を防ぐ
				
				//逃走時にはコンボを解除
				_comboManager.ComboReset();
				
				Escape();
					
			}
				
			// Every object outside the area is destroyed, type 1 included, but type 1 costs no
			// life.
			Destroy(gameObject);
			System.GC.Collect();
		}
	}
	
	
	/* 画面端から出た時、どの方向に出たのかに応じて、画面端に赤い影で通知 */
	private void Escape(){
		
		// No mark is shown while TimeKeeper.delta is zero.
		if(TimeKeeper.delta == 0){
			return;
		}

		Debug.Log(transform.localPosition.x+" / "+transform.localPosition.y);

		EscapeMarkDisplay escapeMarkDisplay = GameObject.Find("CharaPanel").GetComponent<EscapeMarkDisplay>();
		
		int top = AppManager.UIHeight;
		// right is half the screen width in UI units, e.g. 2048*768/1536/2 = 512 with the figures
		// above.
		int right = Screen.width * AppManager.UIHeight / Screen.height / 2;
		
		// Tests run top, bottom, right, left and the first match wins, so a corner exit is
		// reported as top or bottom; the mark is pinned to that edge. If none holds, no mark is
		// set.
		if(top / 2 < transform.localPosition.y){
			escapeMarkDisplay.EscapeMarkSet("top", transform.localPosition.x, top / 2);
		}else if(transform.localPosition.y < -(top / 2)){
			escapeMarkDisplay.EscapeMarkSet("bottom", transform.localPosition.x, -(top / 2));
		}else if(right < transform.localPosition.x){
			escapeMarkDisplay.EscapeMarkSet("right", right, transform.localPosition.y);
		}else if(transform.localPosition.x < -right){
			escapeMarkDisplay.EscapeMarkSet("left", -right, transform.localPosition.y);
		}
	}

}
