/*
 * Pause button handler. It plays a click, pauses the TimeKeeper and opens the pause window through
 * Main.
 */
using UnityEngine;

public class PauseHandler : MonoBehaviour {
	
	private TimeKeeper _timeKeeper;
	private SoundManager _soundManager;
	private Main _main;
	
	/// <summary>
	/// スタート処理
	/// </summary>
	void Start () {
		_timeKeeper = GameObject.Find("GameCore").GetComponent<TimeKeeper>();
		_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		_main = GameObject.Find("Main").GetComponent<Main>();
	}
	
	/// <summary>
	/// サウンドボタン処理
	/// </summary>
	private void OnPauseButton () {
		// A delta of 0 means time is already stopped, so the window is not opened a second time.
		if(TimeKeeper.delta == 0) {
			return;
		}
		_soundManager.PlaySE("03_button1");
		_timeKeeper.PauseGame();
		_main.OpenPauseWindow();
		
	}
}
