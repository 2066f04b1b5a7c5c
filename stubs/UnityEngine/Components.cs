// Stand-in for Unity's built-in components: plain box physics (Collider, Rigidbody, Physics.Raycast),
// an orthographic Camera, Animation with clip events, AudioSource that prints what it plays, and
// SkinnedMeshRenderer's material colour. Not Unity: only what the game's scripts and the host call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Impulse }

	// A box around the object's position (scale left out).
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		internal Vector3 Middle(Vector3 at) { return at + center; }
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public bool useGravity = true;
		internal Vector3? lastPosition;
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += force / mass;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Rigidbody rigidbody;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// Where along from + t * move (t in 0..1) a box of half size half first overlaps the collider; -1 for never.
		internal static float Sweep(Vector3 from, Vector3 move, Vector3 half, Collider c)
		{
			Vector3 mid = c.Middle(c.transform.position), reach = half + c.size / 2;
			float enter = 0, leave = 1;
			for (int i = 0; i < 3; i++)
			{
				float lo = mid[i] - reach[i] - from[i], hi = mid[i] + reach[i] - from[i];
				if (Math.Abs(move[i]) < 1e-6f)
				{
					if (lo >= 0 || hi <= 0) return -1;
					continue;
				}
				float a = lo / move[i], b = hi / move[i];
				enter = Math.Max(enter, Math.Min(a, b));
				leave = Math.Min(leave, Math.Max(a, b));
			}
			return enter < leave ? enter : -1;
		}

		// The nearest collider of an active object along the ray; one that holds the ray's start is passed over.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Active().SelectMany(go => go.components.OfType<Collider>()))
			{
				if (Sweep(ray.origin, Vector3.zero, Vector3.zero, c) == 0) continue;
				float t = Sweep(ray.origin, ray.direction * 100000, Vector3.zero, c) * 100000;
				if (t >= 0 && t < best)
				{
					best = t;
					hit.collider = c;
					hit.point = ray.origin + ray.direction * t;
				}
			}
			return hit.collider != null;
		}
	}

	// Orthographic: a screen point maps to the camera's plane, orthographicSize world units above its centre.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.camera; } }

		float Scale { get { return orthographicSize / (Screen.height / 2f); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + transform.right * ((p.x - Screen.width / 2f) * Scale) + transform.up * ((p.y - Screen.height / 2f) * Scale) + transform.forward * p.z;
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) / Scale + Screen.width / 2f, Vector3.Dot(d, transform.up) / Scale + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		internal List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
	}

	// Plays one clip at a time for its length, sending its events to this object as they pass.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		internal List<AnimationState> states = new List<AnimationState>();
		internal AnimationClip playing;
		internal float playTime;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public void AddClip(AnimationClip newClip, string newName) { states.Add(new AnimationState { name = newName, clip = newClip }); }
		public bool isPlaying { get { return playing != null; } }
		public bool Play() { return Start(clip); }
		public bool Play(string animation) { AnimationState s = this[animation]; return s != null && Start(s.clip); }
		public void Stop() { playing = null; }

		bool Start(AnimationClip c)
		{
			if (c == null) return false;
			if (playing != c) { playing = c; playTime = 0; }
			return true;
		}

		internal void Advance(float dt)
		{
			AnimationClip c = playing;
			float from = playTime;
			playTime += dt;
			foreach (AnimationEvent e in c.events.Where(e => e.time > from && e.time <= playTime).ToList())
				if (playing == c) gameObject.SendMessage(e.functionName);
			if (playing == c && playTime >= c.length) playing = null;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Prints each sound as it starts.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; PlayOneShot(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip sound)
		{
			Console.WriteLine("  sound: " + (sound == null ? name : sound.name));
		}
	}

	public struct Material
	{
		public Color color;
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material material = new Material { color = Color.white };
	}
}
