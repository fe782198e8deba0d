using UnityEngine;

public class GalleryPopup : MonoBehaviour {

	//開くファンページリンク
	private string fanPageLink = "http://fanpage.example/pages/game";
	
	/// <summary>
	/// ポップアップ閉じる
	/// </summary>	
	private void OnGalleryPopup () {
		//自身を破棄
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Facebookへ行く
	/// </summary>	
	private void OnFaceBookGo () {
		//ファンページに移動
		Application.OpenURL (fanPageLink);
		
		//自身を破棄
		Destroy (gameObject);
	}
}
