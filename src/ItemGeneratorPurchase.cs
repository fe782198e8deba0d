/*
 * Spawns each purchased item once, at fixed times. Init collects the indices of true purchase
 * flags. Update spawns the next collected item once TimeKeeper.elapsed passes its time in
 * _generateTime: the first after 15, then 20, 25, 30 and 35. Each spawn clears that item's
 * purchase flag in UserData and saves the list.
 */
using UnityEngine;
using System.Collections;
using System;

public class ItemGeneratorPurchase : MonoBehaviour
{
	private const float BASE_SPEED = 5;

	UserData _userData;

	GameObject _charaPanel;					//アイテムを出す親
	GameObject _itemPrefab;					//アイテムのプレハブ収納

	ArrayList _numArray;					//Itemのbool配列の中のtrueのやつのインデックスを見つけ出して詰める配列
	/// <summary>
	/// When this is 0, Update returns immediately and nothing is spawned.
	/// </summary>
	int _itemCount;							//そのTrueのインデックスの数を入れる変数

	/// <summary>
	/// Position in _numArray of the next item to spawn.
	/// </summary>
	int _count;								//trueをみつけるor出現関連に使う
	float _createTime;						//一つ前のに生成した時の時間

	//時間と出現頻度の関連
	float[,] appearPoints = {
		{-284, 380},
		{284, 380},
		{-284, -380},
		{284, -380},
		{-618, 160},
		{-618, -160},
		{618, 160},
		{618, -160}
	};

	//待ち時間
	float[] _generateTime = { 15, 20, 25, 30, 35};

	// Use this for initialization
	void Start ()
	{
		_userData = GameObject.Find ("AppManager").GetComponent<UserData>();
		_charaPanel = GameObject.Find ("CharaPanel");

		GameResourcesManager gameResourcesManager = GameObject.Find ("GameCore").GetComponent<GameResourcesManager> ();
		_itemPrefab = gameResourcesManager.Item;
	}

	

	/// <summary>
	/// Flags false,true,false,true,false give _numArray 1,3, so item 1 appears after 15 and item 3
	/// after 20.
	/// </summary>
	public void Init (bool[] item)
	{
		//配列初期化
		_numArray = new ArrayList ();
		_itemCount = 0;

		//購入されてるものの配列番号だけを順番通りに取り出して動的配列的なものにプラスしていく
		for (int i = 0; i < item.Length; i++) {
			if (item [i]) {
				_numArray.Add (i);
			}
		}
		//表示アイテム数決定
		_itemCount = _numArray.Count;

		//出現時刻の決定
		_createTime = _generateTime [0];
	}


	// Update is called once per frame
	void Update ()
	{
		//何も購入されてないとアウト
		if (_itemCount == 0) {
			return;
		} else {
			if (_createTime < TimeKeeper.elapsed) {
				// Once _count reaches _itemCount, nothing more spawns. _createTime only advances
				// while another item remains.
				if (_count < _itemCount) {
					//出現処理
					GenerateItem ((int)_numArray [_count]);
					_count += 1;
					if (_count < _itemCount) {
						_createTime = _generateTime [_count];
					}
				}
			}
		}
	}

	/// <summary>
	/// num is an item index from 0 to 4. Any other value leaves the sprite and ItemType as the
	/// prefab has them.
	/// </summary>
	void GenerateItem (int num)
	{
		//0-7を出力。出現座標
		int pointRand = UnityEngine.Random.Range (0, 8);
		GameObject ob = NGUITools.AddChild (_charaPanel, _itemPrefab);//prefab元 itemPrefabを、キャラパネルの子に
		ob.transform.localPosition = new Vector3 (appearPoints [pointRand, 0], appearPoints [pointRand, 1], -5);
		ob.name = "Item";
		ItemCore itemCore = ob.GetComponent<ItemCore> ();

		switch (num) {//絵のスプライト
		case 0:
			itemCore.SelectSprite ("item_hashi");
			itemCore.ItemType = 0;
			break;
		case 1:
			itemCore.SelectSprite ("item_shoyu");
			itemCore.ItemType = 1;
			break;
		case 2:
			itemCore.SelectSprite ("item_misoshiru");
			itemCore.ItemType = 2;
			break;
		case 3:
			itemCore.SelectSprite ("item_gari");
			itemCore.ItemType = 3;
			break;
		case 4:
			itemCore.SelectSprite ("item_ocha");
			itemCore.ItemType = 4;
			break;
		default:
			break;
		}
		ob.AddComponent<ItemMove> ();	//移動
		ItemMove itemMove = ob.GetComponent<ItemMove> ();
		itemMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED); //スプライトが小さいためスピードも。キャラは遅めに

		//出現済み表記にするためbool配列
		_userData.ItemPurchaseList [num] = false;
		// Saves straight after clearing the flag, so the cleared flag is already persisted.
		_userData.SaveItemPurchaseList ();
	}
}
