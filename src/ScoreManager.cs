/*
 * Holds life and score and updates their displays. Init must run before a game, because
 * ComboAddScore has no fallback lookup. Sushi types become points times the current multiplier,
 * which items set and reset. Type 1 scores nothing but uses up defense if it is on. Life changes
 * go through lifeReflect, and reaching 0 sends GameEnd to Main.
 */
using UnityEngine;

/// <summary>
/// HP・スコアを管理。
/// </summary>
public class ScoreManager : MonoBehaviour {
	
	private Main _main;
	private ScoreDisplay _scoreDisplay;
	
	private const int _MAX_LIFE = 3;	//最大HP
	
	private int _life;					//現在のHP
	private int _score;					//現在のスコア
	
	private bool _defense;				//守る機能の発動状態

	private ItemIconDisplay _itemIconDisplay;
	
	private SoundManager _soundManager;
	
	private int _scoreThreshold = 1;	//初期値1倍

	/// <summary>
	/// Combo bonus per tier, where tier is the combo count / 10, starting at 1.
	/// </summary>
	private int[] comboScore = new int[]{5,5,5,5,30,5,5,5,5,50,5};
	
	/// <summary>
	/// アウェイク処理
	/// </summary>
	void Awake () {
		_life = _MAX_LIFE;
		_score = 0;
		_defense = false;
		_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
	}
	
	/// <summary>
	/// ゲーム開始前の初期化を行う
	/// </summary>
	public void Init() {
		_scoreDisplay = GameObject.Find("Score").GetComponent<ScoreDisplay>();
		_itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		_life = _MAX_LIFE;
		_score = 0;
		_defense = false;
		lifeReflect();
		_scoreDisplay.SetScore(_score);
	}
	
	/// <summary>
	/// ライフを引く
	/// </summary>
	private void LifeSubtract() {
		// At 0 or less, Main receives GameEnd. Main is looked up only at this point.
		_life -= 1;
		lifeReflect();
		if(_life <= 0) {
			_main = GameObject.Find("Main").GetComponent<Main>();
			_main.SendMessage("GameEnd");
		}
	}
	
	/// <summary>
	/// ライフを追加
	/// </summary>
	public void LifeAddition() {
		// Life is capped at 3.
		if(_life < _MAX_LIFE) {
			_life += 1;
			lifeReflect();
		}
	}
	
	/// <summary>
	/// 寿司をスコアに換算
	/// </summary>
	/// <param name="num">Number.</param>
	public void ConvertSusiIntoScore(int num) {
		switch(num) {
		case 0:
			// Points are the base value times the multiplier. Example: with a multiplier of 3,
			// type 6 gives 15.
			_score += 1 * _scoreThreshold;
			break;
		case 1:
			// If defense is on, it is used up: its icon is hidden and a sound plays.
			if(_defense == true) {
				_defense = false;
				if(_itemIconDisplay == null) {
					_itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
				}
				_itemIconDisplay.HideOchaIcon();
				_soundManager.PlaySE ("16_item_effect_2");
			}
			break;
		case 2:
			_score += 1 * _scoreThreshold;
			break;
		case 3:
			_score += 2 * _scoreThreshold;
			break;
		case 4:
			_score += 2 * _scoreThreshold;
			break;
		case 5:
			_score += 3 * _scoreThreshold;
			break;
		case 6:
			_score += 5 * _scoreThreshold;
			break;
		case 7:
			_score += 10 * _scoreThreshold;
			break;
		case 8:
			_score += 30 * _scoreThreshold;
			break;
		}
		if(!_scoreDisplay) {
			_scoreDisplay = GameObject.Find("Score").GetComponent<ScoreDisplay>();
		}
		_scoreDisplay.SetScore(_score);
	}
	
	/// <summary>
	/// コンボ加点処理
	/// </summary>
	public void ComboAddScore(int num) {
		// Example: a combo of 25 gives tier 2, index 1, for 5 points. A combo of 100 gives tier 10
		// for 50. A combo of 150 gives tier 15, clamped to 11, for 5. The combo must be at least
		// 10, because tier 0 would index -1.
		int level = num / 10;
		if(comboScore.Length < level) {
			level = comboScore.Length;
		}
		int score = comboScore[level - 1];
		_score += score;
		_scoreDisplay.SetScore(_score);
	}
	
	/// <summary>
	/// スコアの倍率を変更する(2倍 or 3倍)
	/// </summary>
	public void ChangeThreshold(int num) {
		_scoreThreshold = num;
	}
	
	/// <summary>
	/// スコアの倍率をもとに戻す(1倍)
	/// </summary>
	public void ResetThreshold() {
		_scoreThreshold = 1;
	}
	
	/// <summary>
	/// ライフを画面に反映させる
	/// </summary>
	private void lifeReflect() {
		// The Life object is looked up on every update.
		LifeDisplay _lifeDisplay = GameObject.Find("Life").GetComponent<LifeDisplay>();
		_lifeDisplay.LifeViewSet(_life);
	}
	
	public int Score{
		get {return _score;}
		set {_score = value;}
	}
	
	public bool Defense {
		get {return _defense;}
		set {_defense = value;}
	}
}
