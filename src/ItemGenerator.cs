/*
 * Spawns one item type, chosen by itemName, on a timetable read from itemXml. Awake maps the name
 * to an index, removes this component when the player's list holds 0 for that item, and parses the
 * rows of time and ratio. Update waits until the current row's time has passed, makes at most one
 * spawn attempt per row and then moves on. ItemRatio decides each attempt as a percentage: the
 * row's ratio plus a bonus from ItemParam chosen by the player's value for the item.
 */
using UnityEngine;
using System.Collections;
using System;

public class ItemGenerator : MonoBehaviour
{
	//inspector
	public TextAsset itemXml;
	public string itemName;

	private const float BASE_SPEED = 5;
	
	ItemParam _itemParam;
	UserData _userData;
	int[] _itemList;
	
	GameResourcesManager _gameResourcesManager;
	
	GameObject itemPrefab;
	int _itemNum;                           //数値判定用
	
	GameObject _charaPanel;                 //スシの置き場
	float _createTime;                      //一つ前のに生成した時の時間
	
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
	
	#region//xml
	ArrayList _itemData = new ArrayList ();  //出現データ格納用
	int _dataIndex;                         //出現データ読み込み配列No
	float _incidenceTime;                   //画像を出す間隔
	object[] _itemRatio;
	#endregion
	
	void Awake (){
		_userData = GameObject.Find ("AppManager").GetComponent<UserData>();
		// When AppManager.isDebug is set, the list is replaced by AppManager.DebugItem.
		_itemList = _userData.ItemList;
		if (AppManager.isDebug) {
			_itemList = AppManager.DebugItem;
		}
		
		_gameResourcesManager = GameObject.Find ("GameCore").GetComponent<GameResourcesManager> ();
		itemPrefab = _gameResourcesManager.Item;

		ItemToNumber ();
		
		//アイテム0の資産はもちません
		if (_itemList [_itemNum] == 0) {
			Destroy (this);
		}
		_itemParam = GameObject.Find ("AppManager").GetComponent<ItemParam> ();
		Init ();
	}
	
	void Init ()
	{
		
		_charaPanel = GameObject.Find ("CharaPanel");
		
		XMLParser xmlParser = new XMLParser ();
		Hashtable levelData = xmlParser.Parse (itemXml.ToString ()) as Hashtable;
		XMLNodeList levelDataList = levelData ["item"] as XMLNodeList;
		
		foreach (XMLNode node in levelDataList) {
			// Slot 0 is the trimmed time text and slot 1 is the raw ratio attribute; SetData
			// converts both with Convert.ToSingle.
			object[] floatData = new object[2];
			floatData [0] = (node ["@time"] + "").Trim ();
			
			floatData [1] = node ["@ratio"];
			
			_itemData.Add (floatData);
			
		}
		// Loads the first row so that _incidenceTime is set before Update first runs.
		SetData ();
	}
	
	/// <summary>
	/// An unrecognised name leaves _itemNum at 0, which is the hashi index.
	/// </summary>
	void ItemToNumber ()
	{
		switch (itemName) {
		case "hashi":
			_itemNum = 0;
			break;
		case "shoyu":
			_itemNum = 1;
			break;
		case "miso":
			_itemNum = 2;
			break;
		case "gari":
			_itemNum = 3;
			break;
		case "ocya":
			_itemNum = 4;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// _createTime is recorded even when the ratio check fails, so each row gets a single attempt.
	/// </summary>
	void Generate ()
	{
		//生成した時間記録
		_createTime = _incidenceTime;
		
		//確率判定をここでではさみこむ
		if (!ItemRatio ()) {
			return;
		}
		
		//出現させる座標のランダム、今は八箇所限定
		int pointRand = UnityEngine.Random.Range (0, 8);
		
		GameObject ob = NGUITools.AddChild (_charaPanel, itemPrefab);//prefab元 itemPrefabを、キャラパネルの子に
		
		ob.transform.localPosition = new Vector3 (appearPoints [pointRand, 0], appearPoints [pointRand, 1], -5);
		
		ob.name = "Item";
		
		ItemCore itemCore = ob.GetComponent<ItemCore> ();
		
		switch (itemName) {
		case "hashi":                
			itemCore.SelectSprite ("item_hashi");
			itemCore.ItemType = 0;
			break;
		case "shoyu":
			itemCore.SelectSprite ("item_shoyu");
			itemCore.ItemType = 1;
			break;
		case "miso":
			itemCore.SelectSprite ("item_misoshiru");
			itemCore.ItemType = 2;
			break;
		case "gari":
			itemCore.SelectSprite ("item_gari");
			itemCore.ItemType = 3;
			break;
		case "ocya":
			itemCore.SelectSprite ("item_ocha");
			itemCore.ItemType = 4;
			break;
		default:
			break;
		}
		
		ob.AddComponent<ItemMove> ();
		ItemMove itemMove = ob.GetComponent<ItemMove> ();
		//スプライトが小さいためスピードも。キャラは遅めに
		itemMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED);
	}
	
	/// <summary>
	/// Returns true when a floored draw from 0 to 100 is at or below the total. With a row ratio of
	/// 30 and a bonus of 10 the total is 40, and draws 0 to 40 pass. A total of 100 or more always
	/// spawns.
	/// </summary>
	public bool ItemRatio ()
	{
		//判定用
		float max = 100;
		
		//デフォルト度数をとりだす
		float total = (float)_itemRatio [0];
		
		//度数配列取り出す
		int i = _itemList [_itemNum];//全部の値はそれぞれ1から
		// The player's value for this item is a 1-based index into ratioData, so a value of 2
		// reads ratioData[1].
		int[] ratioData = _itemParam.ItemRatio (itemName);
		
		//度数が用意されてあるなら
		if (ratioData != null) {
			total += ratioData [i - 1];										//アイテムが持つ度数を最大値の要領に加算
		}
		
		//度数がMAX以上ならば出現させたいなら
		if (max <= total) {
			return true;
		} else {
			//0から100までの間で最大値を作る
			float _rand = Mathf.Floor (UnityEngine.Random.Range (0, 1.0f) * max);
			
			//現在の値が作られた最大値以下で有れば
			if (_rand <= total) {
				return true;
			} else {
				return false;
			}
		}	
	}
	
	void Update ()
	{
		// Comparing _createTime with _incidenceTime stops a second attempt for the same row,
		// including after the last row, where the index can no longer advance.
		if (_incidenceTime < TimeKeeper.elapsed) {
			if (_createTime != _incidenceTime) {
				Generate ();
			}
			SetData ();
		}
	}
	
	/// <summary>
	/// Loads the current row and refreshes _itemRatio only if that row has not been tried yet. It
	/// steps to the next row once that row's time is reached, using &lt;= where Generator uses
	/// &lt;. An empty table leaves every value at 0.
	/// </summary>
	void SetData ()
	{
		if (_dataIndex < _itemData.Count) {
			object[] itemData = (object[])_itemData [_dataIndex];
			
			_incidenceTime = Convert.ToSingle (itemData [0]);
			if (_createTime != _incidenceTime) {
				_itemRatio = new object[1];
				_itemRatio [0] = Convert.ToSingle (itemData [1]);
			}
			
			if (_dataIndex < (_itemData.Count - 1)) {
				object[] nextData = (object[])_itemData [_dataIndex + 1];
				if (Convert.ToSingle (nextData [0]) <= TimeKeeper.elapsed) {
					_dataIndex++;
				}
			}
		}
	}
}
