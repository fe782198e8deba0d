/*
 * Moves a character on a straight two-point path from (xpos, ypos) through the origin to (-xpos,
 * -ypos), stopping when touched, and turns it to face its horizontal motion as SusiMove does.
 */
using UnityEngine;

public class SusiMoveStraight : MonoBehaviour {
	
	private float beforeX;
	
	private bool _pauseFlag;
	private bool _setupFlag;
	private float _percentage;
	private Vector3[] _movepath = new Vector3[2];

	
	private float _moveTime;
	
	void Awake(){
		_setupFlag = false;
		_pauseFlag = false;
	}
	
	public void SetPoint(float xpos, float ypos, float t){
		// SetPoint must run before Update moves anything, as it sets _setupFlag.
		_moveTime = t;
		
		_movepath[0].Set(xpos,ypos,100);
		_movepath[1].Set(-xpos,-ypos,100);
		
		_setupFlag = true;
	}
	
	void OnTouchDown(){
		Debug.Log("OnTouchDown2");
		_pauseFlag = true;
	}
		
	
	
	/// <summary>
	/// Progress rises each frame by TimeKeeper.delta times Main.characterSpeed over _moveTime; with
	/// a zero product the object stays still, and beyond 1 Update stops moving it.
	/// </summary>
	void Update () {
		//seTupFlagがtrueかつ、経過確率が1を超えていない時
		if(_setupFlag == true && _pauseFlag == false && _percentage < 1f){
			
			//経過確率を加算しつつ経過確率によってベジエ曲線での座標を取得する。
			_percentage = _percentage + ((1f/_moveTime) * (TimeKeeper.delta * Main.characterSpeed));
			
			//もしこのスクリプトの経過確率が1ではなく_pauseFlag がtrueになったなら、このスクリプトの経過確率だけが止まっている。
			
			transform.localPosition = iTween.PointOnPath(_movepath,_percentage);	//現経過確率によってベジエ曲線での座標を取得。

		}
		
		//向き変更処理
		if(beforeX == 0){
			beforeX = transform.localPosition.x;
		}
		
		if(beforeX < transform.localPosition.x){
			gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x,180,gameObject.transform.rotation.eulerAngles.z);
		}
		else if(beforeX > transform.localPosition.x){
			gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x,0,gameObject.transform.rotation.eulerAngles.z);
		}
		
		beforeX = transform.localPosition.x;
		
	}
	
}
