/*
 * Moves a character in a zigzag across the origin. SetPoint lays alternating points 30 degrees
 * either side of the line toward the mirror of the given point, and Update follows them with
 * iTween and flips facing as SusiMove does.
 */
using UnityEngine;

public class SusiMoveJagged : MonoBehaviour {
	
	private float beforeX;
	
	private const float RADIAN_BLUR = 30f;
	
	private bool _pauseFlag;
	private bool _setupFlag;
	private float _percentage;
	private Vector3[] _movepath;
	
	private float _moveTime;
	
	private float radian;
	private float _jaggedLength;
	
	void Awake(){
		_setupFlag = false;
		_pauseFlag = false;
	}
	
	public void SetPoint(float xpos, float ypos, float t){
		_moveTime = t;
		
		
		//角度を求める
		Vector3 point1 = new Vector3(xpos,ypos,0.0f);
		Vector3 point2 = new Vector3(-xpos,-ypos,0.0f);
		Debug.Log("point : "+point1+" / "+point2);
		
		float distance = Mathf.Sqrt((point1.x - point2.x) * (point1.x - point2.x) + (point1.y - point2.y) * (point1.y - point2.y));
		// radian holds degrees; the direction points from (xpos, ypos) to (-xpos, -ypos), and
		// distance is twice that point's length.
		radian = Mathf.Atan2(point2.y - point1.y, point2.x - point1.x) / Mathf.PI * 180;
		
		_jaggedLength = 50f;
		
		// The zigzag starts from the current local position, not from (xpos, ypos).
		float pathX = transform.localPosition.x;
		float pathY = transform.localPosition.y;
		
		int i=0;
		
		//ジグザグに進む長さは70
		int pathCount = (int)(Mathf.Floor(distance / 70f) + 1f);
		Debug.Log("val " + pathCount);
		// Example: from (-300, 0) the distance is 600 and radian is 0; pathCount is
		// floor(600/70)+1 = 9, the loop runs for i 0 to 8, and the final point lands at index 9,
		// the last of ten.
		_movepath = new Vector3[pathCount + 1];
		
		for(;70d * i < distance; i++){
			
			float jaggedX;
			float jaggedY;
			
			// Even steps use +30 degrees and odd steps -30, each 70 from the point reached so far,
			// so points alternate to either side; the base point then advances 70 along the line.
			if(i % 2 == 0){
				jaggedX = pathX + 70f * Mathf.Cos(Mathf.Deg2Rad * (radian + RADIAN_BLUR));
				jaggedY = pathY + 70f * Mathf.Sin(Mathf.Deg2Rad * (radian + RADIAN_BLUR));
			}else{
				jaggedX = pathX + 70f * Mathf.Cos(Mathf.Deg2Rad * (radian - RADIAN_BLUR));
				jaggedY = pathY + 70f * Mathf.Sin(Mathf.Deg2Rad * (radian - RADIAN_BLUR));
			}
			
			pathX = pathX + 70f * Mathf.Cos(Mathf.Deg2Rad * radian);
			pathY = pathY + 70f * Mathf.Sin(Mathf.Deg2Rad * radian);
				
			_movepath[i].Set(jaggedX,jaggedY,100);
		}
		
		// After the loop i equals the number of steps, and the end point lies 70 times that from
		// the start.
		_movepath[i].Set(pathX,pathY,100);
		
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
