// Jobs 19 and 21: the ad window, and the FingerGestures toolbox components called as FingerGestures calls them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdAndToolboxTests
{
	[Fact]
	public void AdWindowOpensTheStoreOrClosesToTheTitle()
	{
		using (var s = new Session(Session.PlayedSave()))
		{
			// The second on the title comes first, then the ad window is opened by sending
			// ChangeWindow Ad to WindowState.
			s.Do("wait 1", "send WindowState ChangeWindow Ad", "wait 0.1");
			Assert.True(s.Shows("ad_opening"));
			string ad = s.Do("click AdBanner", "wait 0.1");
			Assert.Contains("analytics event Menu Ad OpeningAdTap", ad);
			Assert.Contains("OpenURL https://store.example/apps/details?id=com.example.game", ad);
			// Tapping the banner logs the tap, opens the store link and also closes the window
			// back to the title.
			Assert.True(s.Shows("btn_start") && !s.Shows("ad_opening"));
			// The second pass closes with AdClose instead and must land on the title too.
			s.Do("send WindowState ChangeWindow Ad", "wait 0.1", "click AdClose", "wait 0.1");
			Assert.True(s.Shows("btn_start") && !s.Shows("ad_opening"));
		}
	}

	/// <summary>
	/// Shared by the Listener below and the test's own handlers and never cleared, so the exact
	/// sequence checked later holds only while nothing else writes here.
	/// </summary>
	static readonly List<string> heard = new List<string>();

	/// <summary>
	/// Reached only by message name, OnTap and OnLongPress, with the toolbox component as the
	/// argument.
	/// </summary>
	class Listener : MonoBehaviour
	{
		void OnTap(TBTap sender) { heard.Add("OnTap " + sender.FingerIndex + " " + sender.FingerPos); }
		void OnLongPress(TBLongPress sender) { heard.Add("OnLongPress " + sender.FingerIndex + " " + sender.FingerPos); }
	}

	[Fact]
	public void ToolboxRaisesItsEventThenSendsItsMessageAndMoveToFingerFollowsTheFinger()
	{
		var target = new GameObject("Toolbox");
		target.AddComponent<Listener>();
		var tap = target.AddComponent<TBTap>();
		var press = target.AddComponent<TBLongPress>();
		tap.OnTap += t => heard.Add("tap event " + t.FingerIndex);
		press.OnLongPress += t => heard.Add("press event " + t.FingerPos);
		Assert.True(tap.RaiseTap(1, new Vector2(10, 20)));
		Assert.True(press.RaiseLongPress(2, new Vector2(30, 40)));
		// For each gesture, the event handler runs before the OnTap or OnLongPress message.
		Assert.Equal(new[] { "tap event 1", "OnTap 1 (10.0, 20.0)", "press event (30.0, 40.0)", "OnLongPress 2 (30.0, 40.0)" }, heard);

		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		var mover = new GameObject("Mover");
		mover.transform.position = new Vector3(3, 3, 5);
		mover.AddComponent<MoveToFinger>();
		// On the 960 by 640 screen the finger lands at (640, 160), 160 px right of and below the
		// centre (480, 320). The mover is expected at x 0.5, y -0.5 and keeps its own z of 5.
		FingerGestures.RaiseFingerDown(0, new Vector2(Screen.width / 2f + Screen.height / 4f, Screen.height / 4f));
		Assert.Equal("(0.5, -0.5, 5.0)", mover.transform.position.ToString());
	}
}
