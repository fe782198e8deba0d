/*
 * Destroys its own GameObject when the OnWallpostRequest message arrives.
 */
using UnityEngine;

public class WallpostRequestPopup : MonoBehaviour {
    void OnWallpostRequest()
    {
      Destroy(this.gameObject);
    }
}
