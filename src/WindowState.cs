/*
 * Keeps one window under _windowRoot by loading the new one from Window/, then destroying the
 * previous one by name and freeing unused assets. QuitWindow overlays a quit panel. Small Android
 * screens also get a black panel added at Awake.
 */
using UnityEngine;

public class WindowState : MonoBehaviour {
	public GameObject _windowRoot;
	string _temporaryWindowName = null;
	string _beforeWindowName = null;

	void Awake(){
		_beforeWindowName = string.Empty;
		if(Application.platform == RuntimePlatform.Android
		   && Screen.width <= 320 && Screen.height <= 480){
			GameObject dotControl = NGUITools.AddChild(_windowRoot,Resources.Load("UI/DotPanel") as GameObject);
			//Color setting
			UISprite sprite = dotControl.GetComponent<UISprite>();
			sprite.color = new Color(0,0,0,255);
			//Size setting
			dotControl.transform.localScale = new Vector3(1138,760,1);
			dotControl.transform.localPosition = new Vector3(0,0,600);
		}
	}
	/// <summary>
	/// Asking for the current name again returns at once. When n is given, it is sent to the new
	/// window as a StateOption message.
	/// </summary>
	public void ChangeWindow(string windowName , int? n = null){if(_temporaryWindowName == windowName){return;}	//double check prevention
		Debug.Log(windowName);
		_temporaryWindowName = windowName;
		GameObject window = NGUITools.AddChild(_windowRoot,Resources.Load("Window/" + windowName) as GameObject);
		window.name = windowName;
		if(n != null){
			window.SendMessage("StateOption",n);
		}
		
		UISprite sprite = window.GetComponentInChildren<UISprite>();
		if(sprite){
			sprite.depth = -1;
		}
		// Runs before _beforeWindowName is updated, so it finds and destroys the previous window
		// by its name, not the new one.
		DestroyWindow();
		_beforeWindowName = windowName;
	}
	void DestroyWindow(){
		// On the first change there is no previous window to remove.
		if(_beforeWindowName == string.Empty){return;}
		Destroy(GameObject.Find(_beforeWindowName));
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	public void QuitWindow(){
		GameObject window = NGUITools.AddChild(_windowRoot,Resources.Load("UI/Quit") as GameObject);
		window.transform.localPosition = new Vector3(0,0,-500);
		window.name = "quit";
	}
}
