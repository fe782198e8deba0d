/*
 * Spawns sushi characters over time from a level table read from an XML resource. Init turns each
 * enemy row into a 14-slot array: time, min, max, interval, speedup, then nine ratios. Update
 * keeps the reached row as the current parameters, counts the spawn interval down with
 * TimeKeeper.delta and calls Generate when it runs out. Generate decides how many to spawn, picks
 * each character by weight, places it at one of eight edge points and adds a mover with a speed.
 */
using UnityEngine;
using System.Collections;
using System;

//空のタグのGameMamangerにアタッチして使用する
public class Generator : MonoBehaviour
{
	/// <summary>
	/// These are base speeds per character number. Generate subtracts the current row's speedup
	/// from each before passing it to SetPoint.
	/// </summary>
	private const float BASE_SPEED_MAGURO = 5;
	private const float BASE_SPEED_WASABI = 4.2f;
	private const float BASE_SPEED_TAMAGO = 5;
	private const float BASE_SPEED_EBI = 3.9f;
	private const float BASE_SPEED_ANAGO = 4.2f;
	private const float BASE_SPEED_SARMON = 2.1f;
	private const float BASE_SPEED_KANI = 4;
	private const float BASE_SPEED_IKURA = 3.8f;
	private const float BASE_SPEED_OOTORO = 6.5f;

	/// <summary>
	/// Eight spawn points as x,y pairs: four above and below the field at x ±284, and four at the
	/// sides at x ±618.
	/// </summary>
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
	
	//Prefab
	GameResourcesManager _gameResourcesManager;

	GameObject susiPrefab;                  //画像の大本
	UserData _userData;
	
	GameObject _charaPanel;                 //スシの置き場
	float _interval;                        //Generate の間隔
	/// <summary>
	/// Indexed by the same character numbers 0..8 as Generate's switch.
	/// </summary>
	bool[] gallery;                         //図鑑コンプ用
	/// <summary>
	/// Becomes true after the first wasabi gets its target mark and is never reset, so one
	/// Generator makes at most one such mark.
	/// </summary>
	bool wasabiTarget;                      //わさびのターゲットマークをつける用
	
	#region//スシの存在判定
	bool tamagoFlag;
	bool ebiFlag;
	bool anagoFlag;
	bool sarmonFlag;
	bool kaniFlag;
	bool ikuraFlag;
	bool ootoroFlag;
	#endregion

	#region//xml読み込み関連
	/// <summary>
	/// Holds one object[14] per XML enemy row, in file order.
	/// </summary>
	ArrayList _gameData = new ArrayList ();  //出現データ格納用
	/// <summary>
	/// Index of the row in use; it only ever increases.
	/// </summary>
	int _dataIndex;                         //出現データ読み込み配列No
	float _incidenceTime;                   //画像を出す間隔
	int _incidenceMin;                          //一回の出現個数最小値
	int _incidenceMax;                          //一回の出現個数最大値
	float _incidenceInterval;
	float _charaSpeedup;                        //時間の経過とともにスピードアップする数値
	/// <summary>
	/// Nine boxed floats, one per character number, rebuilt from the current row every frame.
	/// </summary>
	object[] _charaRatio;                    //各キャラの出現確率
	#endregion
	
	void Awake ()
	{
		_gameResourcesManager = GameObject.Find ("GameCore").GetComponent<GameResourcesManager> ();
		susiPrefab = _gameResourcesManager.Character;
		_userData = GameObject.Find ("AppManager").GetComponent<UserData> ();
		gallery = _userData.Gallery;

		wasabiTarget = false;
	}


	/// <summary>
	/// The xml name both picks the file under Resources/Xml and decides which ratio slots are
	/// filled. SusiIncidence fills slot 5 (maguro), SusiOtherIncidence fills slots 7-13, and
	/// WasabiIncidence fills slot 6. Unfilled slots stay null, and Convert.ToSingle turns null into
	/// 0, which gives those characters no weight.
	/// </summary>
	public void Init (string xml)
	{

		_charaPanel = GameObject.Find ("CharaPanel");
		
		XMLParser xmlParser = new XMLParser ();
		TextAsset textAsset = Resources.Load ("Xml/" + xml) as TextAsset;
		Hashtable levelData = xmlParser.Parse (textAsset.ToString ()) as Hashtable;
		
		// Takes the first LevelData node and its list of enemy children.
		XMLNodeList levelDataList = ((levelData ["LevelData"] as XMLNodeList) [0] as Hashtable) ["enemy"] as XMLNodeList;

		foreach (XMLNode node in levelDataList) {
			object[] floatData = new object[14];
			
			// Appending an empty string turns the attribute value into text before it is trimmed.
			floatData [0] = (node ["@time"] + "").Trim ();
			floatData [1] = (node ["@min"] + "").Trim ();
			floatData [2] = (node ["@max"] + "").Trim ();
			floatData [3] = (node ["@interval"] + "").Trim ();
			floatData [4] = (node ["@speedup"] + "").Trim ();
			
			if (xml == "SusiIncidence") {
				floatData [5] = node.GetValue ("maguro>0>@ratio");
				
			} else if (xml == "SusiOtherIncidence") {
				floatData [7] = node.GetValue ("tamago>0>@ratio");
				floatData [8] = node.GetValue ("ebi>0>@ratio");
				floatData [9] = node.GetValue ("anago>0>@ratio");
				floatData [10] = node.GetValue ("sarmon>0>@ratio");
				floatData [11] = node.GetValue ("kani>0>@ratio");
				floatData [12] = node.GetValue ("ikura>0>@ratio");
				floatData [13] = node.GetValue ("ootoro>0>@ratio");
				
			} else if (xml == "WasabiIncidence") {
				floatData [6] = node.GetValue ("wasabi>0>@ratio");
			}
			_gameData.Add (floatData);
		}
	}
	
	/// <summary>
	/// Makes a weighted pick. It sums all ratios, draws a whole number below the sum and returns
	/// the first index whose running total exceeds that draw. With ratios 0,0,3,1,0,0,0,0,0 the sum
	/// is 4: a draw of 2 returns 2, because 0+0+3 &gt; 2, and a draw of 3 returns 3. It returns -1
	/// when the sum is 0.
	/// </summary>
	public int CharacterRatio ()
	{
		float max = 0;
		
		for (int i = 0; i < _charaRatio.Length; i++) {
			float num = (float)_charaRatio [i];
			max = max + num;
		}
		
		//どうしたーー？
		if (max == 0) {
			return -1;
		}
		
		// Random.Range(0, 1.0f) can return 1.0, so the draw is capped at max-1 to stay inside the
		// last band.
		float _rand = Mathf.Min (Mathf.Floor (UnityEngine.Random.Range (0, 1.0f) * max), max - 1);
		
		float total = 0;
		int maxIndex;
		for (maxIndex = 0; maxIndex < _charaRatio.Length; maxIndex++) {
			float rand = (float)_charaRatio [maxIndex];
			total = total + rand;
			
			if (_rand < total) {
				break;
			}
		}
		return maxIndex;
	}
	
	void Generate ()
	{
		// The int overload of Random.Range excludes its upper bound, so the +1 makes _incidenceMax
		// itself possible.
		int rand = UnityEngine.Random.Range (_incidenceMin, (_incidenceMax + 1));
		
		for (int i = 0; i < rand; i++) {
			
			int random = CharacterRatio ();		//キャラの出現のさせ方
			// When every ratio is zero, the rest of this batch is skipped.
			if (random < 0) {
				return;
			}
			// A value from 0 to 7, one row of appearPoints.
			int pointRand = UnityEngine.Random.Range (0, 8);	//出現させる座標のランダム、今は八箇所限定
			
			GameObject ob = NGUITools.AddChild (_charaPanel, susiPrefab);	//prefab元 susiPrefabを、キャラパネルの子に
			ob.transform.localPosition = new Vector3 (appearPoints [pointRand, 0], appearPoints [pointRand, 1], -5);
			SusiCore susiCore = ob.GetComponent<SusiCore> ();
			
			// The index picks the sprite, the type and the mover. Speed values are a base minus
			// the row's speedup.
			switch (random) {
			case 0:
				ob.name = "Susi";
				susiCore.SelectSprite ("maguro");
				susiCore.SetCharaType (0);
				ob.AddComponent<SusiMove> ();
				SusiMove maguroSU_susiMove = ob.GetComponent<SusiMove> ();
				maguroSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_MAGURO - _charaSpeedup);
				break;
			case 1:
				ob.name = "Wasabi";
				susiCore.SelectSprite ("wasabi");
				susiCore.SetCharaType (1);
				ob.AddComponent<SusiMove> ();
				SusiMove wasaSU_susiMove = ob.GetComponent<SusiMove> ();
				//ターゲットマークをわさびが出現した時のみ生成
				if (!wasabiTarget) {
					GameObject targetMark = NGUITools.AddChild (_charaPanel, Resources.Load ("Game/TargetMark") as GameObject);
					targetMark.transform.localPosition = new Vector3 (appearPoints [pointRand, 0], appearPoints [pointRand, 1], -6);

					UISprite targetSprite = targetMark.GetComponent<UISprite> ();
					targetSprite.spriteName = "target";
					targetSprite.MakePixelPerfect ();

					targetMark.AddComponent<ObjectTracer> ();
					ObjectTracer objectTracer = targetMark.GetComponent<ObjectTracer> ();
					// The marker is its own child of the panel at z -6, and ObjectTracer is handed
					// the wasabi object with -20, 0.
					objectTracer.Tracer (ob, -20, 0);
					wasabiTarget = true;
				}
				wasaSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_WASABI - _charaSpeedup);
				break;
			case 2:
				ob.name = "Susi";
				susiCore.SelectSprite ("tamago");
				susiCore.SetCharaType (2);
				ob.AddComponent<SusiMove> ();
				SusiMove tamaSU_susiMove = ob.GetComponent<SusiMove> ();
				tamaSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_TAMAGO - _charaSpeedup);
				break;
			case 3:
				ob.name = "Susi";
				susiCore.SelectSprite ("ebi");
				susiCore.SetCharaType (3);
				// Ebi gets SusiMoveJagged and sarmon gets SusiMoveStraight; every other case uses
				// SusiMove.
				ob.AddComponent<SusiMoveJagged> ();
				SusiMoveJagged ebiSU_susiMove = ob.GetComponent<SusiMoveJagged> ();
				ebiSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1],BASE_SPEED_EBI - _charaSpeedup);
				break;
			case 4:
				ob.name = "Susi";
				susiCore.SelectSprite ("anago");
				susiCore.SetCharaType (4);
				ob.AddComponent<SusiMove> ();
				SusiMove anaSU_susiMove = ob.GetComponent<SusiMove> ();
				anaSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_ANAGO - _charaSpeedup);
				break;
			case 5:
				ob.name = "Susi";
				susiCore.SelectSprite ("sarmon");
				susiCore.SetCharaType (5);
				ob.AddComponent<SusiMoveStraight> ();
				SusiMoveStraight sarmonSU_susiMove = ob.GetComponent<SusiMoveStraight> ();
				sarmonSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_SARMON - _charaSpeedup);
				break;
			case 6:
				ob.name = "Susi";
				susiCore.SelectSprite ("kani");
				susiCore.SetCharaType (6);
				ob.AddComponent<SusiMove> ();
				SusiMove kaniSU_susiMove = ob.GetComponent<SusiMove> ();
				kaniSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_KANI - _charaSpeedup);
				break;
			case 7:
				ob.name = "Susi";
				susiCore.SelectSprite ("ikura");
				susiCore.SetCharaType (7);
				ob.AddComponent<SusiMove> ();
				SusiMove ikuraSU_susiMove = ob.GetComponent<SusiMove> ();
				ikuraSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_IKURA - _charaSpeedup);
				break;	
			case 8:
				ob.name = "Susi";
				susiCore.SelectSprite ("ootoro");
				susiCore.SetCharaType (8);
				ob.AddComponent<SusiMove> ();
				SusiMove ootoroSU_susiMove = ob.GetComponent<SusiMove> ();
				ootoroSU_susiMove.SetPoint (appearPoints [pointRand, 0], appearPoints [pointRand, 1], BASE_SPEED_OOTORO - _charaSpeedup);
				break;
			default:
				break;
			}

			// Any character not yet in the gallery, other than wasabi, gets a "new" marker that is
			// handed the character with -80, 80.
			if (!gallery [random] && random != 1) {
				GameObject targetMark = NGUITools.AddChild (_charaPanel, Resources.Load ("Game/TargetMark") as GameObject);
				targetMark.transform.localPosition = new Vector3 (appearPoints [pointRand, 0], appearPoints [pointRand, 1], -6);

				UISprite targetSprite = targetMark.GetComponent<UISprite> ();
				targetSprite.spriteName = "new";
				targetSprite.MakePixelPerfect ();

				targetMark.AddComponent<ObjectTracer> ();
				ObjectTracer objectTracer = targetMark.GetComponent<ObjectTracer> ();
				objectTracer.Tracer (ob, -80, 80);
			}
		}
	}
	
	/// <summary>
	/// Each frame reloads the current row into the working fields, then advances the index by at
	/// most one row when the next row's time is below TimeKeeper.elapsed. A row reached this frame
	/// takes effect on the next frame. Init must have filled _gameData before the first spawn,
	/// because Generate reads _charaRatio.
	/// </summary>
	void Update ()
	{
		// After the last row the index stops moving, and that row keeps being reloaded.
		if (_dataIndex < _gameData.Count) {
			object[] itemData = (object[])_gameData [_dataIndex];
			
			_incidenceTime = Convert.ToSingle (itemData [0]);
			_incidenceMin = Convert.ToInt32 (itemData [1]);								
			_incidenceMax = Convert.ToInt32 (itemData [2]);
			_incidenceInterval = Convert.ToSingle (itemData [3]);
			_charaSpeedup = Convert.ToSingle (itemData [4]);
			
			// The slot order matches Generate's switch cases.
			_charaRatio = new object[9];
			_charaRatio [0] = Convert.ToSingle (itemData [5]);							//maguro
			_charaRatio [1] = Convert.ToSingle (itemData [6]);							//wasabi
			_charaRatio [2] = Convert.ToSingle (itemData [7]);							//tamago
			_charaRatio [3] = Convert.ToSingle (itemData [8]);							//ebi
			_charaRatio [4] = Convert.ToSingle (itemData [9]);							//anago
			_charaRatio [5] = Convert.ToSingle (itemData [10]);						//sarmon
			_charaRatio [6] = Convert.ToSingle (itemData [11]);						//kani
			_charaRatio [7] = Convert.ToSingle (itemData [12]);						//ikura
			_charaRatio [8] = Convert.ToSingle (itemData [13]);						//ootoro
			
			if (_dataIndex < (_gameData.Count - 1)) {
				object[] nextData = (object[])_gameData [_dataIndex + 1];
				if ((Convert.ToSingle (nextData [0]) < TimeKeeper.elapsed)) {
					_dataIndex++;
				}
			}
		}
		
		// _interval starts at 0, so the first frame with a positive delta spawns at once. Each
		// spawn then resets it to the current row's interval; with interval 2, for example, the
		// next spawn comes after 2 units of TimeKeeper.delta.
		_interval -= TimeKeeper.delta;

		if (_interval < 0) {
			Generate ();
			_interval = _incidenceInterval;
		}
	}
}
