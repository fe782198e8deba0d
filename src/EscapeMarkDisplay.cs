/*
 * Places a mark inside one screen edge, plays a buzzer and destroys the mark after two seconds.
 */
using UnityEngine;

public class EscapeMarkDisplay : MonoBehaviour
{
	GameObject escapeMarkOB;    //プレハブ
	float w;
	SoundManager _soundManager;

	/// <summary>
	/// Start sets w to half the screen width in UI units, computed in whole numbers. For example,
	/// 1136x640 with UIHeight 640 gives 1136*640/640/2 = 568.
	/// </summary>
	void Start(){
		escapeMarkOB = Resources.Load ("Game/EscapeMark") as GameObject;
		_soundManager = GameObject.Find ("AppManager").GetComponent<SoundManager> ();
		//スクリーンの半分の幅
		w = Screen.width * AppManager.UIHeight / Screen.height / 2;
	}


	public void EscapeMarkSet (string position, float x, float y)
	{
		GameObject obj = NGUITools.AddChild (gameObject, escapeMarkOB);
		obj.name = "EscapeMark";
		UISprite sprite = obj.GetComponent<UISprite> ();
		sprite.MakePixelPerfect();	//マークの MakePixelPerfect
		// After MakePixelPerfect, the local scale is used as the mark's width and height.
		float _w = sprite.transform.localScale.x;
		float _h = sprite.transform.localScale.y;

		int uiHeight = AppManager.UIHeight;

		//prefabの置く位置とプラスマイナス（上下左右に半分ずつ調節したい場合）
		switch (position) {
		case "top":
			obj.transform.localPosition = new Vector3 (x, ((uiHeight / 2) - (_h / 2)) , 0);
			break;
		case "bottom":
			obj.transform.localPosition = new Vector3 (x, (-(uiHeight / 2) + (_h / 2)), 0);
			break;
		case "right":
			obj.transform.localPosition = new Vector3 ((w - (_w / 2)), y, 0);
			break;
		case "left":
			obj.transform.localPosition = new Vector3 ((-w + (_w / 2)), y, 0);
			break;
		default:
			break;
		}
		_soundManager.PlaySE("08_buzzer");
		Destroy (obj, 2.0f);
	}
}
