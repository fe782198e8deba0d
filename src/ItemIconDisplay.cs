/*
 * Shows up to four item icons in a row, each in the leftmost free slot at the moment it appears.
 * Each icon index from 0 to 3 has a Show/Hide pair. Show clones the ItemIcon prefab from the
 * GameResourcesManager found in Start, sets its sprite and claims a slot through IconPosition.
 * Hide destroys the icon and frees its slot through emptyPosition. The four arrays share the icon
 * index as key, and Show needs Start to have run first.
 */
using UnityEngine;

public class ItemIconDisplay : MonoBehaviour {
	
	private GameResourcesManager _gameResourcesManager;
	
	/// <summary>
	/// True while the icon with that index is on screen. This makes a repeated Show or Hide a
	/// no-op.
	/// </summary>
	private bool[] _flagArray = new bool[4];
	/// <summary>
	/// X offsets of the four slots, 50 units apart.
	/// </summary>
	private float[] _position = new float[]{0f, 50f, 100f, 150f};
	/// <summary>
	/// Holds, for each slot, the icon index in it, or -1 if the slot is free. Example: show index
	/// 0, then index 1, giving [0,1,-1,-1]; hide 0, giving [-1,1,-1,-1]; the next icon shown takes
	/// slot 0 at x 0, and icons already shown never move.
	/// </summary>
	private int[] _positionArray = new int[]{-1, -1, -1, -1};
	private GameObject[] _itemIconArray = new GameObject[4];

	/// <summary>
	/// スタート処理
	/// </summary>
	void Start () {
		_gameResourcesManager = GameObject.Find("GameCore").GetComponent<GameResourcesManager>();
	}
	
	/// <summary>
	/// 指定した数値のポジションIDを空白にする
	/// </summary>
	/// <param name="num">Number.</param>
	private void emptyPosition(int num) {
		// Frees every slot holding num. Because Show places an index only while its flag is false,
		// at most one slot matches.
		for(int i = 0; i < _positionArray.Length; i++) {
			if(_positionArray[i] == num) {
				_positionArray[i] = -1;
			}
		}
	}
	
	/// <summary>
	/// 表示位置を取得する
	/// </summary>
	/// <returns>The position.</returns>
	private int IconPosition(int num) {
		// Scans from the left, so the leftmost free slot wins, and records num there. The flag
		// guard lets at most three other icons be shown when this runs, so one of the four slots
		// is always free.
		for(int i = 0; i < _positionArray.Length; i++) {
			if(_positionArray[i] == -1) {
				_positionArray[i] = num;
				return i;
			}
		}
		return _positionArray.Length;
	}
	
	/// <summary>
	/// おちゃ
	/// </summary>
	public void ShowOchaIcon() {
		if(_flagArray[0] == true) {	//すでに表示済みだった場合、強制終了
			return;
		}
		GameObject go = NGUITools.AddChild(this.gameObject, _gameResourcesManager.ItemIcon);
		UISprite s = go.GetComponent<UISprite>();
		s.spriteName = "itemicon_ocha";
		s.MakePixelPerfect();
		// The slot is claimed only after the flag check above, so one icon never takes two slots.
		// Y is fixed at 10.
		go.transform.localPosition = new Vector3(_position[IconPosition(0)], 10f, 0f);
		_itemIconArray[0] = go ;
		_flagArray[0] = true;
	}
	/// <summary>
	/// Does nothing if the icon is not shown. Otherwise it frees the slot so the next Show can
	/// reuse it.
	/// </summary>
	public void HideOchaIcon() {
		if(_flagArray[0] == false) {
			return;
		}
		Destroy(_itemIconArray[0]);
		_flagArray[0] = false;
		emptyPosition(0);
	}

	/// <summary>
	/// 醤油
	/// </summary>
	public void ShowShoyuIcon() {
		if(_flagArray[1] == true) {	//すでに表示済みだった場合、強制終了
			return;
		}
		GameObject go = NGUITools.AddChild(this.gameObject, _gameResourcesManager.ItemIcon);
		UISprite s = go.GetComponent<UISprite>();
		s.spriteName = "itemicon_shoyu";
		s.MakePixelPerfect();
		// Same flow as ShowOchaIcon, for index 1 and its sprite.
		go.transform.localPosition = new Vector3(_position[IconPosition(1)], 10f, 0f);
		_itemIconArray[1] = go ;
		_flagArray[1] = true;
	}
	public void HideShoyuIcon() {
		if(_flagArray[1] == false) {
			return;
		}
		Destroy(_itemIconArray[1]);
		_flagArray[1] = false;
		emptyPosition(1);
	}
	
	/// <summary>
	/// 味噌汁
	/// </summary>
	public void ShowMisoshiruIcon() {
		if(_flagArray[2] == true) {	//すでに表示済みだった場合、強制終了
			return;
		}
		GameObject go = NGUITools.AddChild(this.gameObject, _gameResourcesManager.ItemIcon);
		UISprite s = go.GetComponent<UISprite>();
		s.spriteName = "itemicon_miso";
		s.MakePixelPerfect();
		// Same flow, for index 2.
		go.transform.localPosition = new Vector3(_position[IconPosition(2)], 10f, 0f);
		_itemIconArray[2] = go ;
		_flagArray[2] = true;
	}
	public void HideMisoshiruIcon() {
		if(_flagArray[2] == false) {
			return;
		}
		Destroy(_itemIconArray[2]);
		_flagArray[2] = false;
		emptyPosition(2);
	}
	
	/// <summary>
	/// 間食
	/// </summary>
	public void ShowHashiIcon() {
		if(_flagArray[3] == true) {	//すでに表示済みだった場合、強制終了
			return;
		}
		GameObject go = NGUITools.AddChild(this.gameObject, _gameResourcesManager.ItemIcon);
		UISprite s = go.GetComponent<UISprite>();
		s.spriteName = "itemicon_hashi";
		s.MakePixelPerfect();
		// Same flow, for index 3.
		go.transform.localPosition = new Vector3(_position[IconPosition(3)], 10f, 0f);
		_itemIconArray[3] = go ;
		_flagArray[3] = true;
	}
	public void HideHashiIcon() {
		if(_flagArray[3] == false) {
			return;
		}
		Destroy(_itemIconArray[3]);
		_flagArray[3] = false;
		emptyPosition(3);
	}
}
