// Stand-in for the Unity player loop, for the host program and the tests only: it keeps the scene's
// objects and prefabs, copies prefabs in, and runs game time in fixed frames in Unity's order (Starts,
// Updates, physics, coroutines and invokes, animations, pending destroys). As in Unity, an exception in a
// script's message is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float time)> destroys = new List<(Object, float)>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		static bool loaded;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public float wake; public int frame; }
		internal class Invoke { public MonoBehaviour owner; public string name; public float next, rate; }

		static int frameCount;

		public static IEnumerable<GameObject> Live() { return objects.Where(go => !go.prefab && !go.destroyed).ToList(); }
		internal static List<GameObject> Active() { return Live().Where(go => go.isActive).ToList(); }

		static void Gone(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		// Keeps the object and its children out of the scene until Instantiate copies them in.
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in go.Tree()) o.prefab = true;
			return go;
		}

		// Unity's scene load: every active object's behaviours get their first OnEnable.
		public static void Begin()
		{
			loaded = true;
			foreach (GameObject go in Active()) Enable(go, true);
		}

		// Unloads the whole scene (OnDisable, then every object goes) and reads the stored preferences again, as on a restart.
		public static void Reset()
		{
			foreach (GameObject go in Active()) Enable(go, false);
			objects.ForEach(Gone);
			objects.Clear(); destroys.Clear(); routines.Clear(); invokes.Clear(); touching.Clear();
			loaded = false;
			Time.time = 0; Time.timeScale = 1; frameCount = 0;
			PlayerPrefs.Load(PlayerPrefs.path);
		}

		internal static void Enable(GameObject go, bool on)
		{
			if (!on) routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().Where(b => b.isEnabled).ToList()) Toggle(b, on);
		}

		internal static void Toggle(MonoBehaviour b, bool on)
		{
			if (!loaded || b.gameObject.prefab || b.destroyed || b.live == on) return;
			b.live = on;
			b.Call(on ? "OnEnable" : "OnDisable");
		}

		internal static void Run(MonoBehaviour owner, string name, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, name = name, body = body };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r)
		{
			bool more = false;
			try { more = r.body.MoveNext(); }
			catch (Exception error) { Debug.LogError(r.owner.GetType().Name + "." + r.name + ": " + error.Message); }
			if (!more) { routines.Remove(r); return; }
			r.wake = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			r.frame = frameCount;
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Step();
		}

		public static void Step()
		{
			DestroyDue();
			frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
				if (Alive(b)) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (Alive(b) && b.started) b.Call("Update");
			Physics(Time.deltaTime);
			foreach (Routine r in routines.ToList())
				if (routines.Contains(r) && r.frame < frameCount && Time.time >= r.wake - 1e-4f) Resume(r);
			foreach (Invoke i in invokes.ToList())
				if (!i.owner.destroyed && i.owner.gameObject.isActive && Time.time >= i.next - 1e-4f) { i.next += i.rate; i.owner.Call(i.name); }
			invokes.RemoveAll(i => i.owner.destroyed);
			foreach (Animation a in Active().SelectMany(go => go.components.OfType<Animation>()).ToList())
				if (a.isPlaying) a.Advance(Time.deltaTime);
			DestroyDue();
			Input.buttonDown = false;
		}

		// Destroys fall due at the end of the frame that asks for them; those asked for between frames go before the next frame.
		static void DestroyDue()
		{
			foreach (var d in destroys.Where(d => d.time <= Time.time + 1e-4f).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj as GameObject);
			}
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.isEnabled && b.gameObject.isActive; }

		static void DestroyNow(GameObject go)
		{
			if (go == null) return;
			go.transform.parent = null;
			foreach (GameObject o in go.Tree().ToList())
			{
				if (o.isActive) Enable(o, false);
				Gone(o);
				objects.Remove(o);
			}
		}

		// Bodies move; a body that starts to touch a collider (also passing through it, or moved onto it) tells both.
		static void Physics(float dt)
		{
			List<GameObject> active = Active();
			List<Collider> colliders = active.SelectMany(go => go.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Rigidbody body, Collider mine, Collider other, float t, Vector3 from)> contacts = new List<(Rigidbody, Collider, Collider, float, Vector3)>();
			foreach (Rigidbody body in active.Select(go => go.rigidbody).Where(r => r != null).ToList())
			{
				if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
				body.transform.position += body.velocity * dt;
				Vector3 to = body.transform.position, from = body.lastPosition ?? to;
				body.lastPosition = to;
				Collider mine = body.collider;
				if (mine == null) continue;
				foreach (Collider other in colliders.Where(c => c.gameObject != body.gameObject))
				{
					float t = UnityEngine.Physics.Sweep(mine.Middle(from), to - from, mine.size / 2, other);
					if (t < 0 || now.Contains((other, mine))) continue;
					now.Add((mine, other));
					if (!touching.Contains((mine, other)) && !touching.Contains((other, mine))) contacts.Add((body, mine, other, t, from));
				}
			}
			touching = now;
			HashSet<Rigidbody> stopped = new HashSet<Rigidbody>();
			foreach (var c in contacts.OrderBy(c => c.t))
			{
				if (stopped.Contains(c.body) || c.body.destroyed || c.other.destroyed) continue;
				if (c.mine.isTrigger || c.other.isTrigger)
				{
					c.other.gameObject.SendMessage("OnTriggerEnter", c.mine, SendMessageOptions.DontRequireReceiver);
					c.mine.gameObject.SendMessage("OnTriggerEnter", c.other, SendMessageOptions.DontRequireReceiver);
					continue;
				}
				// No bounce: a moving body that meets a solid collider stops short of it, where its step began.
				if (c.body.velocity != Vector3.zero)
				{
					c.body.velocity = Vector3.zero;
					c.body.transform.position = c.from;
					c.body.lastPosition = c.from;
					stopped.Add(c.body);
				}
				c.other.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = c.mine, rigidbody = c.body }, SendMessageOptions.DontRequireReceiver);
				c.mine.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = c.other, rigidbody = c.other.rigidbody }, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Copies the object with its children and components; references into the copied tree lead to the copies.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(original, null, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (t != typeof(MonoBehaviour)) f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			return root;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, isActive = original.isActive };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				copy.name = c.name;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is AnimationState s) return new AnimationState { name = s.name, clip = s.clip, speed = s.speed };
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Map(item, map));
				return copy;
			}
			return value;
		}
	}
}
