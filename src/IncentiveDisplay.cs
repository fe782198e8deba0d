/*
 * One handler destroys the popup. The other has the parent remove its scene and then sets the
 * window state to Item.
 */
using UnityEngine;

public class IncentiveDisplay : MonoBehaviour
{

	void OnIncentive ()
	{
		Destroy (gameObject);
	}

	void OnShopButton()
	{
		GameState gameState = GameObject.Find ("GameState").GetComponent<GameState> ();
		transform.parent.SendMessage ("RemoveScene");
		gameState.ChangeWindowState ("Item");
	}
}
