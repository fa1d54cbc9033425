// Stand-in for the Unity engine's objects and frame loop: only what the game's scripts call, plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original)
		{
			Transform t = ((GameObject)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}
		/// <summary>
		/// Unlike Unity, which clones every component and child and adds "(Clone)" to the name,
		/// this makes a bare object with the original's name, tag and transform; a non-GameObject
		/// original fails the cast.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject o = (GameObject)original;
			GameObject copy = new GameObject(o.name);
			copy.tag = o.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = o.transform.localScale;
			return copy;
		}
		public static void Destroy(Object obj, float t = 0) { Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj) { (obj as GameObject ?? ((Component)obj).gameObject).keep = true; }
		/// <summary>
		/// Unity leaves inactive objects out; this returns them too.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool keep, active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public void SetActive(bool value) { active = value; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		/// <summary>
		/// A message with no such method is dropped silently, where Unity's default logs a
		/// no-receiver error.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);
		public Quaternion rotation;

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
		public static void print(object message) { Console.WriteLine(message); }

		// Calls a message such as Update by name, private too; like the engine, an error is logged and the frame goes on.
		internal void call(string methodName, object value = null)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			catch (Exception e) { Console.Error.WriteLine(GetType().Name + "." + methodName + ": " + e); }
		}
	}

	// The host's side of the loop: one frame at a time, and the scene cleared for a new load but for the
	// DontDestroyOnLoad objects.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();

		static T[] active<T>() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray(); }

		public static void frame()
		{
			Time.time += Time.deltaTime;
			var waiting = routines.ToArray();
			foreach (MonoBehaviour b in active<MonoBehaviour>())
			{
				if (!b.started) { b.started = true; b.call("Start"); }
			}
			foreach (MonoBehaviour b in active<MonoBehaviour>())
			{
				b.call("Update");
				// FixedUpdate runs once a frame right after Update; Unity runs it on its own fixed
				// step, before Update.
				b.call("FixedUpdate");
			}
			// Every yield waits exactly one frame, whatever it yields; Unity would honour wait
			// objects such as WaitForSeconds.
			foreach (var r in waiting)
			{
				if (r.Key.destroyed || !r.Value.MoveNext()) routines.Remove(r);
			}
			foreach (Rigidbody body in active<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
			destroyDue();
			Input.keyDown = null;
			Input.mouseDown = false;
		}

		public static void clear()
		{
			foreach (GameObject g in objects.Where(g => !g.keep && g.transform.parent == null).ToArray()) kill(g);
			destroyDue();
		}

		static void destroyDue()
		{
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				kill(d.Key);
			}
		}

		static void kill(Object o)
		{
			if (o == null || o.destroyed) return;
			o.destroyed = true;
			Component c = o as Component;
			if (c != null)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour) ((MonoBehaviour)c).call("OnDestroy");
				return;
			}
			GameObject g = (GameObject)o;
			objects.Remove(g);
			foreach (Transform t in g.transform.children.ToArray()) kill(t.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (Component part in g.components.ToArray()) kill(part);
		}
	}
}
