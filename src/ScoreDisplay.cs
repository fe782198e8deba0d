/*
 * Shows a score as one digit sprite per element, starting with the rightmost digit.
 */
using UnityEngine;

public class ScoreDisplay : MonoBehaviour {
	
	public UISprite[] scoreNumSprite;
	
	/// <summary>
	/// スコア表示更新
	/// </summary>
	/// <param name="score">Score.</param>
	public void SetScore(int score) {
		string str = score.ToString();
		for(int i = 0; i < scoreNumSprite.Length; i++) {
			if(str.Length <= i) {
				scoreNumSprite[i].spriteName = "Number0";
			} else {
				// Sprite i shows digit i counted from the right. Sprites past the end of the
				// number show 0. Example: 47 on four sprites gives 7, 4, 0, 0. Digits beyond the
				// number of sprites are not shown.
				scoreNumSprite[i].spriteName = "Number"+str.Substring(str.Length - (i+1),1);
			}
		}
	}
}
