/*
 * Handles an item's touch and its removal. The first OnTouchDown spawns a short-lived touch effect
 * and a notice sprite chosen by ItemType, tells ItemManager to act on that type, plays a sound and
 * destroys the item a second later. TouchFlag, set last, makes later touches return early. Update
 * separately destroys the item once it leaves the ±618 by ±380 local area.
 */
using UnityEngine;
using System.Collections;

public class ItemDestroy : MonoBehaviour {
	
	private GameResourcesManager _gameResourcesManager;
	private SoundManager _soundManager;
		
	void Start(){
		_gameResourcesManager = GameObject.Find("GameCore").GetComponent<GameResourcesManager>();
		_soundManager = GameObject.Find ("AppManager").GetComponent<SoundManager>();

	}
	
	void OnTouchDown(){
		
		ItemCore itemCore = gameObject.GetComponent<ItemCore>();
		
		if(itemCore.TouchFlag == true){
			return;
		}
		
		GameObject TouchEffect = Instantiate(_gameResourcesManager.ItemTouchEffect) as GameObject;
		TouchEffect.transform.parent = gameObject.transform.parent.gameObject.transform;
		// Spawned effects share the item's parent so the same local coordinates line up, and z is
		// lowered by 10 so they draw in front; the notice sits 80 higher.
		TouchEffect.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z - 10f);
		Destroy(TouchEffect, 3.0f);
		
		GameObject NoticeObj = Instantiate(_gameResourcesManager.ItemNotice)as GameObject;
		UISprite noticeSprite = NoticeObj.GetComponent<UISprite>();
		NoticeObj.transform.parent = gameObject.transform.parent.gameObject.transform;
		NoticeObj.transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y+80,transform.localPosition.z - 10f);
		noticeSprite.spriteName = ItemNoticeName(itemCore.ItemType);
		noticeSprite.MakePixelPerfect();
		Destroy(NoticeObj, 1.0f);
		
		ItemManager itemManager = GameObject.Find("GameCore").GetComponent<ItemManager>();
		itemManager.ItemAction(itemCore.ItemType);
		
		_soundManager.PlaySE("09_item");

		StartCoroutine("DestroyObject");
		
		itemCore.TouchFlag = true;
		
	}
	
	private IEnumerator DestroyObject(){
		yield return new WaitForSeconds(1.0f);
		
		Destroy(gameObject);
		System.GC.Collect();
	}
	
	/// <summary>
	/// Maps ItemType 0 to 4 to a notice sprite name; any other value gives null.
	/// </summary>
	private string ItemNoticeName(int num){
		
		switch(num){
		case 0: return "notice_hashi_range";
		case 1: return "notice_shoyu_point";
		case 2: return "notice_miso_speed";
		case 3: return "notice_gari_escape";
		case 4: return "notice_ocha_evade";
		}
		return null;
	}
	
	
	void Update () {
		if(transform.localPosition.x < -618f || transform.localPosition.x > 618f  ||
		   transform.localPosition.y < -380f || transform.localPosition.y > 380f){
			Destroy(gameObject);
			System.GC.Collect();
		}
	}
}
