// Stand-in for NGUI (the user-interface library): widgets keep their state, nothing is drawn.
// A tap goes to the nearest box collider under it as OnClick. Written from what src/ calls.
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab as a child of parent, keeping the prefab's local position and scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) { return Engine.Clone(prefab, parent.transform); }

	public static void Destroy(Object obj) { Object.Destroy(obj); }
}

/// <summary>The click half of NGUI's camera, called by the start program for each tap.</summary>
public static class UICamera
{
	public static void Tap(Vector2 screenPosition)
	{
		var nearest = Collider.At(Camera.ScreenToWorld(screenPosition)).OrderBy(c => c.transform.position.z).FirstOrDefault();
		if (nearest != null) Engine.Send(nearest.gameObject, "OnClick", null, false);
	}
}

/// <summary>The UI's height spans two world units: the root's scale is 2 / manualHeight.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 640;

	void Awake() { Update(); }
	void Update() { transform.localScale = Vector3.one * (2f / manualHeight); }
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int depth;
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>There is no atlas, so the sprite keeps the size (scale) its prefab gives it.</summary>
	public void MakePixelPerfect() { }
}

public class UISlicedSprite : UISprite { }

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled && !string.IsNullOrEmpty(functionName)) (target != null ? target : gameObject).SendMessage(functionName);
	}
}

/// <summary>Runs over duration seconds of game time from its first frame, then sends callWhenFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;
	bool finished;

	void Update()
	{
		if (finished) return;
		elapsed += Time.deltaTime;
		float f = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(f);
		if (f < 1f) return;
		finished = true;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
	}

	protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void Apply(float f)
	{
		Color c = Color.Lerp(from, to, f);
		var sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.color = c;
		var label = GetComponent<UILabel>();
		if (label != null) label.color = c;
	}
}
