using UnityEngine;

/// <summary>
/// タイムキーパー
/// </summary>
public class TimeKeeper : MonoBehaviour {
	//デルタを毎回計算するのは無駄なので　各スクリプトで参照するために。
	public static float delta;
	public static float elapsed;
	
	private bool paused;
	
	/// <summary>
	/// アウェイク
	/// </summary>
	void Awake () {
		//fpsを60指定
		Application.targetFrameRate = 60;
		elapsed = 0f;
		// Starts paused. The game clock only runs after OnGameStart.
		PauseGame();
	}
	
	/// <summary>
	/// ゲーム開始時
	/// </summary>
	public void OnGameStart() {
		paused = false;
		elapsed = 0f;
	}
	
	/// <summary>
	/// ゲームリスタート
	/// </summary>
	public void ResetGame() {
		paused = true;
		elapsed = 0f;
	}
	
	/// <summary>
	/// ポーズ
	/// </summary>
	public void PauseGame() {
		paused = true;
	}
	
	/// <summary>
	/// リスタート
	/// </summary>
	public void ResumeGame() {
		paused = false;
	}
	
	/// <summary>
	/// 永久ループ
	/// </summary>
	void Update () {
		if(paused) {
			delta = 0f;
		} else {
			// smoothDeltaTime evens out frame spikes so timers do not jump.
			delta = Time.smoothDeltaTime;
		}
		elapsed += delta;
	}
}
