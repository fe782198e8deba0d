/*
 * Two toggle buttons for sound effects and music. Start applies the saved settings. Each press
 * passes the opposite of the current stored value to the matching change method. That method sets
 * the button's sprites and calls SoundManager, which mutes or unmutes the sound, writes the value
 * back to UserData and saves it. The next press reads that stored value, so the toggle alternates.
 */
using UnityEngine;

public class SoundDisplay : MonoBehaviour {
	
	public UIImageButton seImageButton;
	public UISprite seSprite;
	public UIImageButton bgmImageButton;
	public UISprite bgmSprite;
	
	private SoundManager _soundManager;
	private UserData _userData;
	
	/// <summary>
	/// スタート処理
	/// </summary>
	void Start () {
		_soundManager = GameObject.Find("AppManager").GetComponent<SoundManager>();
		_userData = GameObject.Find("AppManager").GetComponent<UserData>();
		ButtonSpriteChangeSE(_userData.SE);
		ButtonSpriteChangeBGM(_userData.BGM);
	}
	
	/// <summary>
	/// ボタンの見た目を変える。
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void ButtonSpriteChangeSE(bool flag) {
		// Normal, hover and pressed all get the same sprite, so the button's look depends only on
		// the setting.
		if(flag) {
			seImageButton.normalSprite = "button_sound_on";
			seImageButton.hoverSprite = "button_sound_on";
			seImageButton.pressedSprite = "button_sound_on";
			seSprite.spriteName = "button_sound_on";
			// SoundSE updates UserData.SE, and OnSEButton reads that value on the next press.
			_soundManager.SoundSE(true);
		} else {
			seImageButton.normalSprite = "button_sound_off";
			seImageButton.hoverSprite = "button_sound_off";
			seImageButton.pressedSprite = "button_sound_off";
			seSprite.spriteName = "button_sound_off";
			_soundManager.SoundSE(false);
		}
	}
	
	/// <summary>
	/// ボタンの見た目を変える。
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void ButtonSpriteChangeBGM(bool flag) {
		if(flag) {
			bgmImageButton.normalSprite = "button_music_on";
			bgmImageButton.hoverSprite = "button_music_on";
			bgmImageButton.pressedSprite = "button_music_on";
			bgmSprite.spriteName = "button_music_on";
			_soundManager.SoundBGM(true);
		} else {
			bgmImageButton.normalSprite = "button_music_off";
			bgmImageButton.hoverSprite = "button_music_off";
			bgmImageButton.pressedSprite = "button_music_off";
			bgmSprite.spriteName = "button_music_off";
			_soundManager.SoundBGM(false);
		}
	}
	
	/// <summary>
	/// SEのサウンドボタン処理
	/// </summary>
	private void OnSEButton () {
		// Flips the value held in UserData, not a local flag.
		ButtonSpriteChangeSE(!_userData.SE);
	}
	
	/// <summary>
	/// BGMのサウンドボタン処理
	/// </summary>
	private void OnBGMButton () {
		// Same toggle pattern for music, using UserData.BGM.
		ButtonSpriteChangeBGM(!_userData.BGM);
	}
}
