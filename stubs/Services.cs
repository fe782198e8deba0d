// Stand-ins for the services that can't be had here (AdMob ads, PlayHaven, Google Analytics, Swarm,
// Facebook, Twitter): each prints what it is asked; logins and posts succeed at once and raise the
// events the game listens to. Written from what src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { Auto }

public static class AdMobAndroid
{
	public static void init(string publisherId) { Engine.Output("AdMob init " + publisherId); }
	/// <summary>
	/// Always 1 in this stub, whereas the real plugin reports the device's screen density.
	/// </summary>
	public static float getScreenDensity() { return 1f; }
	public static void createBanner(AdMobAndroidAd type, float x, float y) { Engine.Output("AdMob createBanner " + type + " " + x + " " + y); }
	public static void hideBanner(bool hide) { Engine.Output("AdMob hideBanner " + hide); }
}

public class PlayHavenContentRequester : MonoBehaviour
{
	public void Request() { Engine.Output("PlayHaven request"); }
}

public static class Google
{
	public static class analytics
	{
		public static void logPageView(string page) { Engine.Output("analytics page " + page); }
		public static void logEvent(string category, string action, string label) { Engine.Output("analytics event " + category + " " + action + " " + label); }
		public static void logEvent(string category, string action, string label, string name, int value)
		{
			Engine.Output("analytics event " + category + " " + action + " " + label + " " + name + " " + value);
		}
	}
}

public static class Swarm
{
	static bool initialized, loggedIn;

	public static void init(int applicationId, string applicationKey) { initialized = true; Engine.Output("Swarm init " + applicationId); }
	public static bool isInitialized() { return initialized; }
	public static bool isLoggedIn() { return loggedIn; }
	public static void showLogin() { loggedIn = true; Engine.Output("Swarm login"); }
	public static void showLeaderboards() { Engine.Output("Swarm leaderboards"); }
}

public static class SwarmLeaderboard
{
	public static void submitScore(int leaderboardId, float score) { Engine.Output("Swarm submitScore " + leaderboardId + " " + score); }
}

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action dialogCompletedEvent;
	internal static void LoggedIn() { if (loginSucceededEvent != null) loginSucceededEvent(); }
	internal static void DialogCompleted() { if (dialogCompletedEvent != null) dialogCompletedEvent(); }
}

public static class FacebookAndroid
{
	static bool session;

	public static void init(string appId) { Engine.Output("Facebook init"); }
	public static bool isSessionValid() { return session; }
	public static void loginWithRequestedPermissions(string[] permissions)
	{
		session = true;
		Engine.Output("Facebook login " + string.Join(",", permissions));
		FacebookManager.LoggedIn();
	}
	public static void showDialog(string method, Dictionary<string, string> args)
	{
		Engine.Output("Facebook " + method + " " + args["caption"]);
		FacebookManager.DialogCompleted();
	}
}

public static class TwitterAndroidManager
{
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<object> requestSucceededEvent;
	internal static void LoggedIn(string user) { if (loginDidSucceedEvent != null) loginDidSucceedEvent(user); }
	internal static void RequestSucceeded(object response) { if (requestSucceededEvent != null) requestSucceededEvent(response); }
}

public static class TwitterAndroid
{
	static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret) { Engine.Output("Twitter init"); }
	public static bool isLoggedIn() { return loggedIn; }
	public static void showLoginDialog()
	{
		loggedIn = true;
		Engine.Output("Twitter login");
		// Listeners get the fixed user name "player" here, not the account that signed in.
		TwitterAndroidManager.LoggedIn("player");
	}
	public static void postUpdate(string status)
	{
		Engine.Output("Twitter post " + status);
		// Listeners get the posted text back as the response, not a reply from the service.
		TwitterAndroidManager.RequestSucceeded(status);
	}
}
