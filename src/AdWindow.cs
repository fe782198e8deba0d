/*
 * Handles an ad window's two buttons. The ad button logs an analytics tap event, opens a store
 * page and returns to Title. The close button only returns to Title. Both use the WindowState
 * found in Awake.
 */
using UnityEngine;

public class AdWindow : MonoBehaviour {
	
	//ウインドウ状態を変えるためのスクリプト
	private WindowState _windowState;

	private void Awake () {
		//オブジェクトファインド
		_windowState = GameObject.Find("WindowState").GetComponent<WindowState>();
	}

	/// <summary>
	/// 広告ボタン
	/// </summary>
	private void OnAd1 () {
		
		//Googleアナリティクス
		Google.analytics.logEvent ("Menu", "Ad", "OpeningAdTap");
		
		string url = "https://store.example/apps/details?id=com.example.game";
		Application.OpenURL(url);			
		
		//ウインドウ変更（タイトルへ）
		_windowState.ChangeWindow ("Title");		
	}
	
	/// <summary>
	/// 閉じるボタン
	/// </summary>
	private void OnCloseButton () {
		
		//ウインドウ変更（タイトルへ）
		_windowState.ChangeWindow ("Title");
	}
}
