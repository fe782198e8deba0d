using UnityEngine;
using System.Collections;

/// <summary>
/// サウンド管理
/// </summary>
public class SoundManager : MonoBehaviour {
	
	/// <summary>
	/// Clips are looked up by their asset name, so PlaySE must be given the exact clip name.
	/// </summary>
	public AudioClip[] AUDIO_SE;
	private AudioSource _bgmSource;
	private AudioSource _seSource;
	
	private string[] GAME_BGM;
	private string[] GAME_SE;
	private Hashtable _SE = new Hashtable();

	private string _playingBgm;
	private bool _bgmSwitch;
	private bool _seSwitch;

	private UserData _userData;
	
	/// <summary>
	/// アウェイク
	/// </summary>
	void Awake() {
		// Requires scene objects named "BGM" and "SE" with AudioSources when this wakes.
		_bgmSource = GameObject.Find("BGM").GetComponent<AudioSource>();
		_seSource = GameObject.Find("SE").GetComponent<AudioSource>();
		_userData = GetComponent<UserData>();
		
		InitSE();
	}
	
	/// <summary>
	/// サウンドエフェクトの初期化
	/// </summary>
	private void InitSE() {
		foreach (AudioClip se in AUDIO_SE) {
			_SE[se.name] = se;
		}
	}
	
	/// <summary>
	/// BGM再生
	/// </summary>
	/// <param name="bgm">セット名</param>
	public void PlayBGM(string bgm) {
		// Asking for the BGM already playing does nothing, so it does not restart from the start.
		if(_playingBgm != bgm) {
			AudioClip audioClip = Resources.Load("Sound/BGM/" + bgm) as AudioClip;
			_bgmSource.clip = audioClip;
			_bgmSource.audio.Play();
			_playingBgm = bgm;
		}
	}
	
	/// <summary>
	/// SE再生
	/// </summary>
	/// <param name="se">AudioClip</param>
	public void PlaySE(string se) {
		// An unknown name gives a null clip.
		_seSource.PlayOneShot((AudioClip)_SE[se]);
	}
	
	private void PlayLoopSE(string se) {
	}
	
	private void StopLoopSE(string se) {
	}
	
	/// <summary>
	/// BGM　ON/OFF
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SoundBGM(bool flag) {
		// Mute keeps the BGM playing silently, so turning it back on resumes at the current
		// position. The setting is saved on every call.
		Debug.Log(flag);
		if(flag == true) {
			_bgmSource.mute = false;
			_bgmSwitch = true;
			_userData.BGM = true;
		} else {
			_bgmSource.mute = true;
			_bgmSwitch = false;
			_userData.BGM = false;
		}
		_userData.SaveSoundOption();
	}
	
	/// <summary>
	/// SE　ON/OFF
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SoundSE(bool flag) {
		if(flag == true) {
			_seSource.mute = false;
			_seSwitch = true;
			_userData.SE = true;
		} else {
			_seSource.mute = true;
			_seSwitch = false;
			_userData.SE = false;
		}
		_userData.SaveSoundOption();
	}
}
