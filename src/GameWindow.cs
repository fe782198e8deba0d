/*
 * Shows a loading overlay at once, then creates the GameState object and relays its end-of-game
 * messages to WindowState, using "Title" when the game simply ends.
 */
using UnityEngine;

public class GameWindow : MonoBehaviour {
	
	private WindowState _windowState;
	
	void Awake()
	{
		// ローディング生成
		NGUITools.AddChild(gameObject, Resources.Load("Game/Loading") as GameObject);
	}
	
	void Start () {
		// WindowStateの取得
		_windowState = GameObject.Find("WindowState").GetComponent<WindowState>();
		
		// GameStateオブジェクトの生成
		var gameState = Instantiate (Resources.Load ("Game/GameState")) as GameObject;
		// Main and other code look this object up by the name "GameState".
		gameState.name = "GameState";
	}
	
	// ゲーム終了
	public void EndGame()
	{
		_windowState.ChangeWindow("Title");
	}
	
	// ウィンドウに変更する
	public void ChangeWindowFromGame(string window)
	{
		_windowState.ChangeWindow(window);
	}
}
