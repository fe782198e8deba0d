/*
 * Counts hits, and on every tenth one it writes the count into the combo prefab's display, adds a
 * combo score and returns that prefab to the caller. Any other count returns null.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour
{
	int _combo;					//総コンボ数
	GameObject _comboObject;	//コンボ用のPrefab
	ScoreManager _scoreManager;	//コンボ連動して点数を加算するため


	GameResourcesManager _gameResourcesManager;

	void Awake ()
	{
		_gameResourcesManager = GameObject.Find ("GameCore").GetComponent<GameResourcesManager> ();
		_comboObject = _gameResourcesManager.Combo;
		_scoreManager = GameObject.Find ("GameCore").GetComponent<ScoreManager> ();
		ComboReset ();
	}
	
	//コンボを数える
	public GameObject CountCombo ()
	{
		_combo += 1;
		
		//通常のコンボ表示
		if (1 < _combo && _combo % 10 == 0) {
			
			// This changes the ComboDisplay on the prefab asset itself, so copies made from it
			// afterwards carry the new digits.
			ComboDisplay comboDisplay = _comboObject.GetComponent<ComboDisplay> ();
			comboDisplay.SetComboDisplay (_combo);				//Generaor側から通常コンボをカウント	
			
			// Looks ScoreManager up again if the cached reference is null or destroyed.
			if (!_scoreManager) {
				_scoreManager = GameObject.Find ("GameCore").GetComponent<ScoreManager> ();
			}
			_scoreManager.ComboAddScore (_combo);				//アイテム使用のスコアプラスマイナスにComboDisplayの数の情報をプラス
			return _comboObject;
		}
		return null;
	}


	public void ComboReset ()
	{
		_combo = 0;
	}
	
	public int Combo {
		get {
			return this._combo;
		}
		set {
			this._combo = value;
		}
	}
}
