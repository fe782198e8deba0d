// Stand-in for the Unity engine (UnityEngine): camera, colliders and raycasts, animation, audio.
// Written from what src/ calls; nothing is drawn or heard, a played sound is printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic: world = (screen point - screen centre) / (Screen.height / 2) + camera position.</summary>
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				var g = GameObject.FindGameObjectWithTag("MainCamera");
				return g != null ? g.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ScreenToWorld(p) + transform.position; }

		/// <summary>A screen point (origin bottom left) in world units, for a camera at the origin.</summary>
		public static Vector3 ScreenToWorld(Vector3 p)
		{
			float half = Screen.height / 2f;
			return new Vector3((p.x - Screen.width / 2f) / half, (p.y - half) / half, p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }

		/// <summary>Where a world point shows on the screen (origin bottom left).</summary>
		public static Vector2 WorldToScreen(Vector3 p)
		{
			float half = Screen.height / 2f;
			return new Vector2(p.x * half + Screen.width / 2f, p.y * half + half);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>A hit for every active box that holds the ray's point.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			return Collider.At(ray.origin).Select(c => new RaycastHit { collider = c }).ToArray();
		}
	}

	public class Collider : Component
	{
		/// <summary>Every active BoxCollider whose box (size times world scale, centred on its object) holds p.</summary>
		internal static IEnumerable<BoxCollider> At(Vector3 p)
		{
			return Engine.Objects.SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.Holds(p)).ToList();
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		internal bool Holds(Vector3 p)
		{
			Vector3 c = transform.position, s = Vector3.Scale(size, transform.lossyScale);
			return Mathf.Abs(p.x - c.x) <= Mathf.Abs(s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(s.y) / 2;
		}
	}

	/// <summary>No motion: a clip only counts as playing for the length the prefab gives it.</summary>
	public sealed class Animation : Behaviour
	{
		public string clip;
		public float length = 1f;
		public bool playAutomatically;
		float end = -1f;

		public bool isPlaying { get { return Time.time < end; } }
		public bool Play(string animation) { end = Time.time + length; return true; }
		internal override void Woken() { if (playAutomatically) Play(clip); }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;

		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip sound)
		{
			if (!mute) Engine.Output(name + " play " + (sound == null ? "(none)" : sound.name));
		}
	}
}
