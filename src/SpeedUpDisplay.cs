using UnityEngine;

/// <summary>
/// Raises the level every 30 seconds of game time and shows the matching LevelUp banner for 1
/// second with a rise and fade tween.
/// </summary>
public class SpeedUpDisplay : MonoBehaviour {
	
	public GameObject Image;
	private UISprite _imageSprite;
	private TweenPosition _tPos;
	private TweenColor _tColor;
	
	private float nextTime;
	private float upTime = 30f;
	private bool displayFlag;
	private float desTime = 1f;//表示時間
	private int level = 1;
	private int maxLevel = 8;
	
	// Use this for initialization
	void Start () {
		_imageSprite = Image.GetComponent<UISprite>();
		_imageSprite.depth = 1;
		Init();
	}
	
	public void Init () {
		nextTime = upTime;
		desTime = 1f;
		level = 1;
		displayFlag = false;
	}
	
	// Update is called once per frame
	void Update () {
		// nextTime grows by a fixed step, so a long frame covering two thresholds raises the level
		// once per frame. The level stops at maxLevel, the last banner.
		if(nextTime < TimeKeeper.elapsed && level < maxLevel) {
			level++;
			Debug.Log("Level UP!!!" + level);
			_imageSprite.spriteName = "LevelUp" + level;
			_imageSprite.MakePixelPerfect();
			_imageSprite.enabled = true;
			// The tweens are added fresh for each banner and destroyed after it shows, so each one
			// plays from its start.
			Image.AddComponent<TweenPosition>();
			_tPos = Image.GetComponent<TweenPosition>();
			_tPos.from = new Vector3(-95f, -90f, 0f);
			_tPos.to = new Vector3(-95f, -20f, 0f);
			Image.AddComponent<TweenColor>();
			_tColor = Image.GetComponent<TweenColor>();
			_tColor.from = new Color(1,1,1,1);
			_tColor.to = new Color(1,1,1,0);
			displayFlag = true;
			nextTime += upTime;
		}
		if(displayFlag) {
			desTime -= TimeKeeper.delta;//表示時間のカウントダウン
			if(desTime < 0f) {
				_imageSprite.enabled = false;
				Destroy(_tPos);
				Destroy(_tColor);
				displayFlag = false;
				desTime = 1f;
			}
		}
	}
}
