/*
 * Quit confirmation dialog. Cancel clears the quit flag, sets the time scale back to 1 and closes
 * the dialog. OK quits the app.
 */
using UnityEngine;

public class QuitDisplay : MonoBehaviour {
	
	/// <summary>
	/// キャンセルボタン処理
	/// </summary>
	private void OnBatsuButton () {
		AppManager.QuitFlag = false;
		Time.timeScale = 1.0f;
		NGUITools.Destroy(this.gameObject);
	}
	
	/// <summary>
	/// OKボタン処理
	/// </summary>
	private void OnCheckButton () {
		Application.Quit();
	}
}
