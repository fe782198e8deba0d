/*
 * Shows a daily bonus popup after a one-second delay. Awake hides every part, and the Start
 * coroutine then shows the background, the popup and the button handler. SetDateNum has to run
 * before that wait ends, because Start reads the day only afterwards. On day 7 the day and count
 * sprites stay hidden and no check marks are made.
 */
using UnityEngine;
using System.Collections;

public class BonusDisplay : MonoBehaviour
{
	/// inspecter アタッチ
	public UISprite popup;
	public UISprite day;
	public UISprite countNum;
	public UIButtonMessage mess;
	public UISprite bg;
	
	public GameObject bonusCheck;
	
	private int _dayNum;
	/// <summary>
	/// These are the X positions for check marks, one for each earlier day. On day 4,
	/// SetCheckMark(3) places marks at -250, -160 and -70, all at y 120.
	/// </summary>
	private float[] checkPosition = {-250, -160, -70, 20, 110, 200 ,290};
	
	// Use this for initialization
	void Awake ()
	{
		bg.alpha = 0;
		popup.enabled = false;
		day.enabled = false;
		countNum.enabled = false;
		mess.enabled = false;
	}
	
	IEnumerator Start ()
	{
		yield return StartCoroutine(MyWaitFunction(1.0f));
		
		bg.alpha = 0.8f;
		popup.enabled = true;
		mess.enabled = true;
		
		if(_dayNum != 7)
		{
			day.enabled = true;
			countNum.enabled = true;
			//今回取得ボーナス以外のチェックマーク表示
			SetCheckMark (_dayNum - 1);
		}
	}
	
	public void SetSprite (string name)
	{
		popup.spriteName = name;
		popup.MakePixelPerfect ();
	}
	
	public void SetDateNum (int num)
	{
		countNum.spriteName = "Number" + num;
		_dayNum = num;
	}
	
	private void SetCheckMark (int num)
	{
		for (int i = 0; i < num; i++) {
			GameObject obj = NGUITools.AddChild (gameObject, bonusCheck);
			UISprite sprite = obj.GetComponent<UISprite> ();
			sprite.MakePixelPerfect ();
			sprite.depth = 1;
			obj.transform.localPosition = new Vector3 (checkPosition [i], 120, 0);
		}
	}
	
	private void ClosePopup ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// Waits until Time.time passes the deadline, checking once per frame, so the wait follows
	/// Time.timeScale.
	/// </summary>
	private IEnumerator MyWaitFunction(float delay){
	        float timer = Time.time + delay;
	        while (Time.time < timer) {
		            yield return null;
	        }
	}
	
}
