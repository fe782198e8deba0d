/*
 * Removes its own object when it receives the OnItemTutorialClick message.
 */
using UnityEngine;

public class ItemTutorial : MonoBehaviour {
	
	void OnItemTutorialClick()
	{
		Destroy(gameObject);
	}
}
