// Stand-in for iTween (the tweening library): the calls src/ makes, each run as a component on its
// target over game time, and PointOnPath, the smooth curve every mover follows.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { ScaleTo, Punch, Shake }

	Kind kind;
	Vector3 from, to, amount;
	float time = 1f, delay, elapsed;
	bool local, begun;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>
	/// A Catmull-Rom curve through every node, the first at 0 and the last at 1. Past either end it
	/// goes on along the end segment.
	/// </summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		int n = path.Length;
		if (n == 1) return path[0];
		int sections = n - 1;
		int i = (int)Mathf.Floor(percent * sections);
		i = i < 0 ? 0 : i > sections - 1 ? sections - 1 : i;
		float u = percent * sections - i;
		Vector3 p1 = path[i], p2 = path[i + 1];
		Vector3 p0 = i > 0 ? path[i - 1] : p1 * 2 - p2;
		Vector3 p3 = i + 2 < n ? path[i + 2] : p2 * 2 - p1;
		return 0.5f * ((p0 * -1 + p1 * 3 - p2 * 3 + p3) * (u * u * u) + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p2 - p0) * u + p1 * 2);
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.ScaleTo, args); }

	/// <summary>Sets the given scale at once and tweens back to the object's own.</summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 own = target.transform.localScale;
		iTween t = Add(target, Kind.ScaleTo, args);
		target.transform.localScale = t.to;
		t.to = own;
	}

	public static void PunchScale(GameObject target, Hashtable args) { Add(target, Kind.Punch, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, Kind.Shake, args); }

	static iTween Add(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.time = Number(args, "time", 1f);
		t.delay = Number(args, "delay", 0f);
		t.local = args["islocal"] is bool && (bool)args["islocal"];
		t.amount = args["amount"] is Vector3 ? (Vector3)args["amount"] : new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
		Vector3 s = target.transform.localScale;
		t.to = new Vector3(Number(args, "x", s.x), Number(args, "y", s.y), Number(args, "z", s.z));
		return t;
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key], System.Globalization.CultureInfo.InvariantCulture) : otherwise;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun)
		{
			begun = true;
			from = kind == Kind.Shake ? Position : transform.localScale;
		}
		float f = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		if (kind == Kind.ScaleTo) transform.localScale = Vector3.Lerp(from, to, f);
		else if (kind == Kind.Punch) transform.localScale = from + amount * (Mathf.Sin(f * Mathf.PI * 4) * (1 - f));
		else Position = from + Vector3.Scale(amount, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - f);
		if (f < 1f) return;
		if (kind == Kind.Shake) Position = from;
		Destroy(this);
	}
}
