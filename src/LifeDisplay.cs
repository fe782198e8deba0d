/*
 * Shows lost lives as three marks. LifeViewSet first resets all three to the grey sprite, then
 * turns some red.
 */
using UnityEngine;

public class LifeDisplay : MonoBehaviour {
	
	public UISprite _heart1;
	public UISprite _heart2;
	public UISprite _heart3;
	
	private string _offMark = "batsu_grey";						//スプライト設定
	private string _onMark = "batsu_red";	//スプライト設定
	private static int _MAX_LIFE = 3;	//最大HP
	
	/// <summary>
	/// 初期化
	/// </summary>
	void Start() {
		_heart1.spriteName = _offMark;
		_heart2.spriteName = _offMark;
		_heart3.spriteName = _offMark;
	}
	
	/// <summary>
	/// ライフ表示更新
	/// </summary>
	/// <param name="num">Number.</param>
	public void LifeViewSet(int num) {
		_heart1.spriteName = _offMark;
		_heart2.spriteName = _offMark;
		_heart3.spriteName = _offMark;
		// Red marks fill from the right as lives are lost. A value of 2 gives one red mark
		// (heart3), 1 gives two, and 0 gives all three. A value of 3, or any other value, leaves
		// all three grey.
		switch(num){
		case 2:
			_heart3.spriteName = _onMark;
			break;
		case 1:
			_heart2.spriteName = _onMark;
			_heart3.spriteName = _onMark;
			break;
		case 0:
			_heart1.spriteName = _onMark;
			_heart2.spriteName = _onMark;
			_heart3.spriteName = _onMark;
			break;
		}
	}
	
	
}
