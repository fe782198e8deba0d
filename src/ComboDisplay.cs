/*
 * Draws a combo count as one digit sprite per slot. Slot 0 holds the ones digit, slot 1 the tens,
 * and so on. The slot transforms are then shifted so that one, two or three digits sit centred
 * near x -27.
 */
using UnityEngine;

public class ComboDisplay : MonoBehaviour
{
	
	public Transform[] comboTransform;		//座標調整用トランスフォーム
	public UISprite[] comboNumSprite;		//表示数値用スプライト
	private int figure;//桁数
	
	//String型を文字列判定して桁数分のスプライト名を特定数ずらしながら表示。
	public void SetComboDisplay (int num)
	{
		figure = 0;
		// Zero shows a single 0 sprite and hides the other slots, and the slot positions keep
		// their previous values.
		if (num == 0) {
			//コンボが０だったら０を表示
			comboNumSprite [0].spriteName = "combo_" + 0;
			
			for (int i =  1; i < comboNumSprite.Length; i++) {
				//働いてないスプライトは消す（非表示に）
				comboNumSprite [i].enabled = false;
			}
			return;
		}
		
		string comboNum = num.ToString ();
		
		for (int i = 0; i < comboNumSprite.Length; i++) {
			
			if (comboNum.Length <= i) {
				//コンボ文字列の長さ以上はスプライトを非表示
				comboNumSprite [i].enabled = false;
				continue;
			} else {
				comboNumSprite [i].enabled = true;
				//コンボ文字列の桁数を取得して-i番目だけ取り出す。それをスプライト名に挿入
				comboNumSprite [i].spriteName = "combo_" + comboNum.Substring (comboNum.Length - (i + 1), 1);
				figure++;
			}
		}
		//桁数に応じて位置決め
		switch (figure) {
		case 1:
			comboTransform [0].localPosition = new Vector3 (-27, 0, 0);
			break;
		case 2:
			comboTransform [0].localPosition = new Vector3 (-13, 0, 0);
			comboTransform [1].localPosition = new Vector3 (-40, 0, 0);
			break;
		case 3:
			comboTransform [0].localPosition = new Vector3 (0, 0, 0);
			comboTransform [1].localPosition = new Vector3 (-27, 0, 0);
			comboTransform [2].localPosition = new Vector3 (-54, 0, 0);
			break;
		default:
			break;
		}
	}
}
