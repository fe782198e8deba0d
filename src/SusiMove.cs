/*
 * Moves a character along a six-point iTween path built by SetPoint, like the item mover, and
 * turns it to face its horizontal motion. Update advances progress until the character is touched
 * or the path is finished, then on every frame compares x with the previous frame's x.
 */
using UnityEngine;

public class SusiMove : MonoBehaviour {
	
	private float beforeX;
	
	
	private bool _pauseFlag;
	private bool _setupFlag;
	private float _percentage;
	private Vector3[] _movepath = new Vector3[6];
	
	private float _moveTime;

	private float[,] appearPoints = {
		{-284f,390f},
		{284f,390f},
		{-284f,-390f},
		{284f,-390f},
		{-628f,160f},
		{-628f,-160f},
		{628f,160f},
		{628f,-160f}

	};
	
	void Awake(){
		_setupFlag = false;
		_pauseFlag = false;
	}
	
	public void SetPoint(float xpos, float ypos, float t){
		_moveTime = t;
		
		_movepath[0].Set(xpos,ypos,100);
		float distance = 0f;	//距離の加算用
		for(int i=1; i<5; i++){
			//制御点の座標
			float vx = Random.Range(-200f,200f);
			float vy = Random.Range(-130f,130f);
			_movepath[i].Set(vx,vy,100);
			distance = distance + Mathf.Sqrt( (vx - xpos) * (vx - xpos) + (vy - ypos) * (vy - ypos) );
			xpos = vx;
			ypos = vy;
		}
		// The end point is one of eight appearPoints, each outside the ±618 by ±380 area checked
		// by SusiDestroy.
		int appear = Random.Range (0, 8);
		_movepath[5].Set(appearPoints[appear,0],appearPoints[appear,1],100);
		
		_setupFlag = true;
	}
	
	void OnTouchDown(){
		_pauseFlag = true;
	}
		
	
	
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
			// A zero beforeX, as on the first frame, is replaced by the current x, so no turn
			// happens that frame.
			beforeX = transform.localPosition.x;
		}
		
		// Moving right sets y rotation to 180 and moving left sets it to 0; with no x change the
		// rotation is kept.
		if(beforeX < transform.localPosition.x){
			gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x,180,gameObject.transform.rotation.eulerAngles.z);
		}
		else if(beforeX > transform.localPosition.x){
			gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x,0,gameObject.transform.rotation.eulerAngles.z);
		}
		
		beforeX = transform.localPosition.x;
		
	}
	
}
