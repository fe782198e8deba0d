/*
 * Starts item effects by number and runs their timers down. ItemAction reads the player's level
 * for the item, looks up a duration and a strength in ItemParam tables, applies the effect and
 * shows its icon. Items 0 to 2 also add one shared circle effect. Update lowers each timer by
 * TimeKeeper.delta, so timers stop during a pause. When a timer runs out, Update undoes that
 * effect and hides its icon. CheckEffect removes the circle only after all three timers are out.
 * ItemCancel turns every effect off at once.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
	
	private UserData _userData;
	private ItemParam _itemParam;
	private ScoreManager _scoreManager;
	private TimeKeeper _timeKeeper;
	private TouchEvent _touchEvent;
	private GameResourcesManager _gameResourcesManager;
	private ItemIconDisplay _itemIconDisplay;
	private SoundManager _soundManager;
	
	private GameObject _circleEffect;
	
	private bool _effectFlag;
	
	/// <summary>
	/// Levels per item, where index 0 is hashi, 1 is shoyu and 2 is miso. Levels start at 1,
	/// because level minus 1 indexes the ItemParam tables.
	/// </summary>
	private int[] _itemList;		//セットしてあるアイテムリスト
	/// <summary>
	/// Seconds left for each timed effect. Zero or less means the effect is not active.
	/// </summary>
	private float shoyuEffect;
	private float misoEffect;
	private float hashiEffect;

	/// <summary>
	/// スタート処理
	/// </summary>
	void Start() {
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();
		_itemParam = GameObject.Find("AppManager").GetComponent<ItemParam>();
		_scoreManager = this.gameObject.GetComponent<ScoreManager>();
		_timeKeeper = this.gameObject.GetComponent<TimeKeeper>();
		_touchEvent = this.gameObject.GetComponent<TouchEvent>();
		_gameResourcesManager = GameObject.Find("GameCore").GetComponent<GameResourcesManager>();
		_itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		
		_effectFlag = false;
		
		_itemList = _userData.ItemList;
		if(AppManager.isDebug) {
			_itemList = AppManager.DebugItem;
		}
	}
	
	/// <summary>
	/// アイテムの効果を発動
	/// </summary>
	/// <param name="num">Number.</param>
	public void ItemAction(int num) {
		// Covers a call that arrives before Start has run: missing references are looked up, and
		// Start runs if the item list is not loaded yet.
		if(!_scoreManager) {
			_scoreManager = GameObject.Find("GameCore").GetComponent<ScoreManager>();
		}
		if(!_itemIconDisplay) {
			_itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		}
		if(_itemList == null) {
			Start();
		}
		// Only the timed items get the circle. The flag in AddEffect stops a second circle when
		// one timed item is already running.
		if(num == 0 || num == 1 || num == 2) {
			AddEffect();
		}
		Debug.Log(num);
		switch(num){
		case 0:
			// Example: level 2 reads index 1 of HashiLevelTime and of HashiLevelEffect. The level
			// must be 1 or more.
			int hashiLevel = _itemList[0];
			// The timer is set, not added to, so triggering the item again restarts it at full
			// length.
			hashiEffect = _itemParam.HashiLevelTime[hashiLevel - 1];
			_touchEvent.WideTouchON(_itemParam.HashiLevelEffect[hashiLevel - 1]);
			_itemIconDisplay.ShowHashiIcon();
			break;
		case 1:
			int shoyuLevel = _itemList[1];
			shoyuEffect = _itemParam.ShoyuLevelTime[shoyuLevel - 1];
			_scoreManager.ChangeThreshold(_itemParam.ShoyuLevelEffect[shoyuLevel - 1]);
			_itemIconDisplay.ShowShoyuIcon();
			break;
		case 2:
			int misoLevel = _itemList[2];
			misoEffect = _itemParam.MisoLevelTime[misoLevel - 1];
			Main.SlowGameSpeed(_itemParam.MisoLevelEffect[misoLevel - 1]);
			_itemIconDisplay.ShowMisoshiruIcon();
			break;
		// Item 3 takes effect at once, with no timer or icon.
		case 3:
			_scoreManager.LifeAddition();
			_soundManager.PlaySE ("16_item_effect_2");
			break;
		// Defense has no timer here. It lasts until ScoreManager uses it up.
		case 4:
			_scoreManager.Defense = true;
			_itemIconDisplay.ShowOchaIcon();
			break;
		}
	}
	
	/// <summary>
	/// エフェクト追加
	/// </summary>
	private void AddEffect() {
		if(_effectFlag) {
			return;
		}
		// The circle is attached to this object's parent. Its width is the screen width in UI
		// units (Screen.width × UIHeight / Screen.height). Example: on a 16:9 screen the width is
		// 16/9 of UIHeight.
		_circleEffect = NGUITools.AddChild(this.gameObject.transform.parent.gameObject, _gameResourcesManager.CircleEffect);
		_circleEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
		_circleEffect.transform.localScale = new Vector3(Screen.width*AppManager.UIHeight/Screen.height, 640, 0); 
		UISlicedSprite s = _circleEffect.GetComponent<UISlicedSprite>();
		s.color = new Color(255f, 255f, 255f);
		_effectFlag = true;
	}
	/// <summary>
	/// エフェクト削除判定
	/// </summary>
	private void CheckEffect() {
		// Removes the circle only when all three timers are out. The sound plays only if a circle
		// existed and the game is not paused. Clearing the flag lets AddEffect create a new circle
		// later.
		if(shoyuEffect <= 0 && misoEffect <= 0 && hashiEffect <= 0) {
			Destroy(_circleEffect);
			System.GC.Collect();
			if(_effectFlag && TimeKeeper.delta != 0) {
				_soundManager.PlaySE ("15_item_effect_1");
			}
			_effectFlag = false;
		}
	}
	/// <summary>
	/// アイテムを止める(画面遷移時に呼び出す)
	/// </summary>
	public void ItemCancel() {
		if(!_scoreManager) {
			_scoreManager = GameObject.Find("GameCore").GetComponent<ScoreManager>();
		}
		if(!_itemIconDisplay) {
			_itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		}
		// The timers are zeroed before CheckEffect runs, so the circle is always removed. Every
		// effect is reset, whether active or not. The Hide calls do nothing for icons that are not
		// shown.
		shoyuEffect = 0;
		misoEffect = 0;
		hashiEffect = 0;
		_scoreManager.Defense = false;
		_scoreManager.ResetThreshold();
		Main.NormalGameSpeed();
		_touchEvent.WideTouchOFF();
		CheckEffect();
		_itemIconDisplay.HideOchaIcon();
		_itemIconDisplay.HideShoyuIcon();
		_itemIconDisplay.HideMisoshiruIcon();
		_itemIconDisplay.HideHashiIcon();
	}

	/// <summary>
	/// 永久ループ
	/// </summary>
	void Update() {
		// Each timer counts only while it is positive. Example: a 5-second effect at 60 fps (delta
		// about 0.0167) ends after about 300 frames, and it does not count down while delta is 0
		// during a pause.
		if(0 < shoyuEffect) {
			shoyuEffect -= TimeKeeper.delta;
			if(shoyuEffect <= 0) {
				_scoreManager.ResetThreshold();
				CheckEffect();
				_itemIconDisplay.HideShoyuIcon();
			}
		}
		if(0 < misoEffect) {
			misoEffect -= TimeKeeper.delta;
			if(misoEffect <= 0) {
				Main.NormalGameSpeed();
				CheckEffect();
				_itemIconDisplay.HideMisoshiruIcon();
			}
		}
		if(0 < hashiEffect) {
			hashiEffect -= TimeKeeper.delta;
			if(hashiEffect <= 0) {
				_touchEvent.WideTouchOFF();
				CheckEffect();
				_itemIconDisplay.HideHashiIcon();
			}
		}
	}
}
