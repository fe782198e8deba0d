/*
 * Once Tracer has been called, places this object at the target's local position plus the given
 * offset each frame. It destroys itself after the target is gone.
 */
using UnityEngine;

/// <summary>
/// 流れるオブジェクトの後について回る
/// </summary>
public class ObjectTracer : MonoBehaviour {
	
	private GameObject _go;
	private float _x;
	private float _y;
	private bool _startFlag;
	
	//スタートやゲームオーバー後に設定
	public void Tracer(GameObject go, float x, float y) {
		_go = go;
		_x = x;
		_y = y;
		_startFlag = true;
	}
	
	void Update() {
		if(_startFlag) {
			// Unity's overloaded null check is also true for a destroyed target, so this object is
			// removed with its target.
			if(_go == null) {
				//寿司が消えたら"Karappo"も消す
				Destroy(this.gameObject);
			} else {
				// Z is one less than the target's. The offsets are added in local coordinates.
				this.gameObject.transform.localPosition = new Vector3(_go.transform.localPosition.x + _x, _go.transform.localPosition.y + _y, _go.transform.localPosition.z - 1);
			}
		}
	}
}
