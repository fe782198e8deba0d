/*
 * Listens for finger-down events while enabled. When the game is running, a ray from the camera
 * (up to 200 units) sends OnTouchDown to each hit object named Susi, Wasabi or Item. While wide
 * touch is on (ItemManager turns it on for an item), every object tagged Susi and named Susi
 * within the wide radius of the touch also gets OnTouchDown.
 */
using UnityEngine;

public class TouchEvent : MonoBehaviour {
	
	public Camera gameCamera;		//ゲームカメラを設定
	
	private bool wideFlag;
	private float wide = 150f;
	
	/// <summary>
	/// Raises the enable event
	/// </summary>
	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable keeps handlers from being added twice
		// and stops events reaching a disabled component.
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
	}
	
	/// <summary>
	/// Raises the disable event
	/// </summary>
	void OnDisable() {
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
	}
	
	/// <summary>
	/// Raises the finger down event
	/// </summary>
	/// <param name="fingerIndex">Finger index.</param>
	/// <param name="fingerPos">Finger position.</param>
	void FingerGestures_OnFingerDown(int fingerIndex, Vector2 fingerPos) {
		Ray ray;
		RaycastHit[] hits;
		// Touches are ignored both when TimeKeeper is paused and when Unity's time scale is 0.
		if(TimeKeeper.delta == 0) {	//ポーズ中はreturn
			return;
		}
		if(Time.timeScale == 0) {
			return;
		}
		ray = gameCamera.ScreenPointToRay (fingerPos);
		hits = Physics.RaycastAll (ray, 200f);
		foreach (RaycastHit hit in hits) {
			// Names must match exactly. Other colliders the ray hits are skipped.
			if(hit.collider.gameObject.name == "Susi" || hit.collider.gameObject.name == "Wasabi" || hit.collider.gameObject.name == "Item") {
				hit.collider.gameObject.SendMessageUpwards ("OnTouchDown");
			}
		}
		if(wideFlag) {
			GameObject[] objs = GameObject.FindGameObjectsWithTag("Susi");
			foreach(GameObject o in objs) {
				Vector3 v = new Vector3(fingerPos.x, fingerPos.y, 0f);
				Vector2 p = gameCamera.ScreenToWorldPoint(v);
				// Turns the world point into local UI units by scaling it by UIHeight / 2, then
				// takes the straight-line distance to the sushi's local position and compares it
				// with wide.
				float hypo = Mathf.Sqrt((o.transform.localPosition.x - p.x * (AppManager.UIHeight / 2))*(o.transform.localPosition.x - p.x * (AppManager.UIHeight / 2)) + (o.transform.localPosition.y - p.y * (AppManager.UIHeight / 2))*(o.transform.localPosition.y - p.y * (AppManager.UIHeight / 2)));
				if(hypo < wide && o.name == "Susi") {
					o.collider.gameObject.SendMessageUpwards ("OnTouchDown");
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the radius, which stays until the next call. WideTouchOFF keeps the radius and only
	/// clears the flag.
	/// </summary>
	public void WideTouchON(float d) {
		wide = d;
		wideFlag = true;
	}
	public void WideTouchOFF() {
		wideFlag = false;
	}
}
