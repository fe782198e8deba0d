/*
 * Caches the ResultWindow from the object named Result at Awake; OnWallpostThanks sets its
 * WallPostDone flag and destroys this popup.
 */
using UnityEngine;

public class WallpostThanksPopup : MonoBehaviour {
		private ResultWindow result;
		void Awake(){
				result = GameObject.Find("Result").GetComponent<ResultWindow>();
		}

    void OnWallpostThanks()
    {
				result.WallPostDone = true;
        Destroy(this.gameObject);
    }
}
