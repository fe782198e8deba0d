using UnityEngine;

public class ReviewDisplay : MonoBehaviour {
	
	private UserData _userData;
	private ResultWindow _resultWindow;
	private string _urlIos = "itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_IOS_APP_ID";
	private string _urlAndroid = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID";

	/// <summary>
	/// アウェイク処理
	/// </summary>
	private void Awake () {
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();
		_resultWindow = GameObject.Find("Result").GetComponent<ResultWindow>();
		Google.analytics.logPageView("/Review");
	}
	
	/// <summary>
	/// はいボタン処理
	/// </summary>
	private void OnYesButton() {
		_userData.Review = true;
		_userData.Coin = _userData.Coin + 1000;
		CloseWindow();
		Google.analytics.logEvent("Game", "Review", "YesTap");
#if UNITY_IPHONE
		Application.OpenURL(_urlIos);
#else
		Application.OpenURL(_urlAndroid);
#endif
	}
	
	/// <summary>
	/// いいえボタン処理
	/// </summary>
	private void OnNoButton() {
		Google.analytics.logEvent("Game", "Review", "NoTap");
		_userData.Review = true;
		CloseWindow();
	}
	
	/// <summary>
	/// 後でボタン処理
	/// </summary>
	private void OnLaterButton() {
		if(_userData.PlayCount == 5) {
			Google.analytics.logEvent("Game", "Review", "LaterTap");
		}
		CloseWindow();
	}
	
	private void CloseWindow() {
		_userData.SaveReview();
		_userData.SaveCoin();
		_resultWindow.EnableRetry = true;
		Destroy(this.gameObject);
	}
}
