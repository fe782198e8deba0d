// Stand-in for the Unity engine (UnityEngine): Resources and its assets. A prefab is an XML file
// (the format is in the README), a level file a TextAsset, any other file a blank AudioClip.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine
{
	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	public sealed class AudioClip : Object { }

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>The asset at Resources/path, loaded once; null when there is none.</summary>
		public static Object Load(string path)
		{
			if (cache.TryGetValue(path, out var asset)) return asset;
			string file = Path.Combine(root, path), dir = Path.GetDirectoryName(file);
			if (File.Exists(file + ".prefab")) asset = ReadPrefab(file + ".prefab");
			else if (File.Exists(file + ".xml")) asset = new TextAsset { name = Path.GetFileName(file), text = File.ReadAllText(file + ".xml") };
			else if (Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(file) + ".*").Length > 0) asset = new AudioClip { name = Path.GetFileName(file) };
			return cache[path] = asset;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where it frees assets nothing references any
		/// more and returns an AsyncOperation. Here every asset Load has read stays in its cache
		/// for the whole run.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static GameObject ReadPrefab(string file)
		{
			var fields = new List<Tuple<Component, XAttribute>>();
			GameObject prefab = Build(XElement.Load(file), null, fields);
			foreach (var f in fields) Assign(f.Item1, f.Item2, prefab);
			return prefab;
		}

		static GameObject Build(XElement e, Transform parent, List<Tuple<Component, XAttribute>> fields)
		{
			var g = GameObject.Detached((string)e.Attribute("name") ?? "GameObject");
			g.tag = (string)e.Attribute("tag") ?? g.tag;
			if (e.Attribute("pos") != null) g.transform.localPosition = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("pos"), null);
			if (e.Attribute("scale") != null) g.transform.localScale = (Vector3)Parse(typeof(Vector3), (string)e.Attribute("scale"), null);
			if (parent != null) g.transform.SetParent(parent);
			foreach (var child in e.Elements())
			{
				if (child.Name.LocalName == "GameObject") { Build(child, g.transform, fields); continue; }
				Component c = g.AddComponent(Engine.FindType(child.Name.LocalName));
				foreach (var a in child.Attributes()) fields.Add(Tuple.Create(c, a));
			}
			return g;
		}

		static void Assign(Component c, XAttribute a, GameObject prefab)
		{
			var field = c.GetType().GetField(a.Name.LocalName);
			var property = field == null ? c.GetType().GetProperty(a.Name.LocalName) : null;
			if (field == null && property == null) throw new ArgumentException(c.GetType().Name + " has no field " + a.Name.LocalName);
			object value = Parse(field != null ? field.FieldType : property.PropertyType, a.Value, prefab);
			if (field != null) field.SetValue(c, value);
			else property.SetValue(c, value);
		}

		static object Parse(Type type, string text, GameObject prefab)
		{
			if (type.IsArray)
			{
				string[] parts = text.Split(';');
				var array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++) array.SetValue(Parse(type.GetElementType(), parts[i].Trim(), prefab), i);
				return array;
			}
			if (text.StartsWith("@")) return Load(text.Substring(1));
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Transform t = prefab.transform;
				if (text != ".") foreach (string n in text.Split('/')) t = t.Find(n);
				return type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(type);
			}
			float[] f = type == typeof(Vector3) || type == typeof(Color)
				? text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray() : null;
			if (type == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
			if (type.IsEnum) return Enum.Parse(type, text);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
