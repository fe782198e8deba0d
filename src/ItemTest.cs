/*
 * Test panel that starts item effects directly with fixed values, bypassing ItemManager and its
 * timers. Buttons 2, 4 and 5 toggle their effect and icon and tint their label red while the
 * effect is on. Button 1 only turns defense on. Button 3 adds a life. Update shows the current
 * defense state on the button 1 label every frame.
 */
using UnityEngine;

public class ItemTest : MonoBehaviour {
	
	private GameObject gameCore;
	private ScoreManager scoreManager;
	private TimeKeeper timeKeeper;
	private TouchEvent touchEvent;
	private ItemIconDisplay itemIconDisplay;
	
	public UILabel onbtn1Label;
	public UILabel onbtn2Label;
	public UILabel onbtn4Label;
	public UILabel onbtn5Label;
	
	/// <summary>
	/// Toggle states for the buttons. onbtn5Flag is not set in Awake and starts at the C# default,
	/// false.
	/// </summary>
	private bool onbtn2Flag;
	private bool onbtn4Flag;
	private bool onbtn5Flag;
	// Use this for initialization
	void Awake () {
		gameCore = GameObject.Find("GameCore");
		scoreManager = gameCore.GetComponent<ScoreManager>();
		timeKeeper = gameCore.GetComponent<TimeKeeper>();
		touchEvent = gameCore.GetComponent<TouchEvent>();
		itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		onbtn2Flag = false;
		onbtn4Flag = false;
	}
	
	/// <summary>
	/// Only turns defense on. It goes off when ScoreManager uses it up, and Update then restores
	/// the label color.
	/// </summary>
	private void onbtn1() {
		Debug.Log("onbtn1");
		if(scoreManager == null) {
			scoreManager = gameCore.GetComponent<ScoreManager>();
		}
		scoreManager.Defense = true;
		if(itemIconDisplay == null) {
			itemIconDisplay = GameObject.Find("ItemIcon").GetComponent<ItemIconDisplay>();
		}
		itemIconDisplay.ShowOchaIcon();
	}
	
	private void onbtn2() {
		Debug.Log("onbtn2");
		if(scoreManager == null) {
			scoreManager = gameCore.GetComponent<ScoreManager>();
		}
		// The toggle follows its own flag, not the threshold held in ScoreManager.
		if(onbtn2Flag == true) {
			scoreManager.ResetThreshold();
			onbtn2Label.color = new Color(255f, 255f, 255f, 255f);
			onbtn2Flag = false;
			itemIconDisplay.HideShoyuIcon();
		} else {
			// Fixed score multiplier of 3 while the button is on.
			scoreManager.ChangeThreshold(3);
			onbtn2Label.color = new Color(1f, 0.2f, 0.2f, 255f);
			onbtn2Flag = true;
			itemIconDisplay.ShowShoyuIcon();
		}
	}
	
	private void onbtn3() {
		Debug.Log("onbtn3");
		if(scoreManager == null) {
			scoreManager = gameCore.GetComponent<ScoreManager>();
		}
		scoreManager.LifeAddition();
	}
	
	private void onbtn4() {
		Debug.Log("onbtn4");
		if(onbtn4Flag == true) {
			Main.NormalGameSpeed();
			onbtn4Label.color = new Color(255f, 255f, 255f, 255f);
			onbtn4Flag = false;
			itemIconDisplay.HideMisoshiruIcon();
		} else {
			// Fixed argument of 0.2 while the button is on.
			Main.SlowGameSpeed(0.2f);
			onbtn4Label.color = new Color(1f, 0.2f, 0.2f, 255f);
			onbtn4Flag = true;
			itemIconDisplay.ShowMisoshiruIcon();
		}
	}
	
	private void onbtn5() {
		Debug.Log("onbtn5");
		if(onbtn5Flag == true) {
			touchEvent.WideTouchOFF();
			onbtn5Label.color = new Color(255f, 255f, 255f, 255f);
			onbtn5Flag = false;
			itemIconDisplay.HideHashiIcon();
		} else {
			// Fixed radius of 150, the same as TouchEvent's starting value.
			touchEvent.WideTouchON(150f);
			onbtn5Label.color = new Color(1f, 0.2f, 0.2f, 255f);
			onbtn5Flag = true;
			itemIconDisplay.ShowHashiIcon();
		}
	}
	
	void Update () {
		if(scoreManager == null) {
			scoreManager = gameCore.GetComponent<ScoreManager>();
		}
		// Checked every frame because defense can be cleared elsewhere, by ScoreManager when it is
		// used.
		if(scoreManager.Defense == true) {
			onbtn1Label.color = new Color(1f, 0.2f, 0.2f, 255f);
		} else {
			onbtn1Label.color = new Color(255f, 255f, 255f, 255f);
		}
	}
}
