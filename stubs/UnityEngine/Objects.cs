// Stand-in for the game engine (Unity): objects, components, transforms and scripts. Objects live in
// the scene that Engine holds; a destroyed or missing object tests false, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get => _name; set => _name = value; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object o) { if (o) Engine.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { if (o) Engine.Destroy(o, t); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
		public static T FindObjectOfType<T>() where T : Object => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public string tag = "Untagged";
		public Transform transform { get; }
		/// <summary>Set on the blank objects the engine makes for unassigned slots.</summary>
		public bool isPlaceholder { get; internal set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			// Every object gets a RectTransform in this stub, whereas a plain Unity object gets an
			// ordinary Transform.
			transform = new RectTransform();
			transform.Attach(this);
			components.Add(transform);
			Engine.Register(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			Engine.LiveChanged(this, was);
		}

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t);
			c.Attach(this);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type t)
		{
			foreach (var c in components) if (t.IsInstanceOfType(c)) return c;
			// A missing component of an engine type that CarriedByArt accepts is added blank here,
			// whereas Unity returns null for any component the object lacks.
			return CarriedByArt(t) ? AddComponent(t) : null;
		}
		/// <summary>An engine component the object's art would carry, made blank when missing; colliders and scripts never are.</summary>
		internal static bool CarriedByArt(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t.Namespace != null && t.Namespace.StartsWith("UnityEngine")
			&& !typeof(Collider).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T GetComponentInChildren<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			for (int i = 0; i < transform.childCount; i++)
			{
				var g = transform.GetChild(i).gameObject;
				if (!g.activeInHierarchy) continue;
				T found = g.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default;
		}

		/// <summary>
		/// Only whole names match here; Unity's Find also accepts paths with '/' through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		GameObject _gameObject;
		internal virtual void Attach(GameObject g) => _gameObject = g;
		public GameObject gameObject => _gameObject;
		public Transform transform => _gameObject.transform;
		public override string name { get => _gameObject.name; set => _gameObject.name = value; }
		public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
		public Component GetComponent(Type t) => _gameObject.GetComponent(t);
		public T GetComponent<T>() => _gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => _gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal bool done;
		internal string methodName;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakeDone, started, live;
		internal List<(string name, double at)> invokes = new List<(string, double)>();
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal void Fresh()
		{
			awakeDone = started = live = false;
			invokes = new List<(string, double)>();
			coroutines = new List<Coroutine>();
		}

		public void Invoke(string method, float time) => invokes.Add((method, Time.time + Math.Max(0, time)));
		public void CancelInvoke(string method) => invokes.RemoveAll(i => i.name == method);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string method) => StartCoroutine(method, null);
		public Coroutine StartCoroutine(string method, object value)
		{
			var m = Engine.FindMethod(GetType(), method);
			if (m == null) throw new MissingMethodException(GetType().Name, method);
			var args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), method);
		}
		public void StopCoroutine(string method)
		{
			foreach (var c in coroutines.Where(c => c.methodName == method)) c.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => _parent;
			set => SetParent(value, true);
		}
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			// Only world position and rotation are restored; localScale is left unchanged, whereas
			// Unity also keeps the world scale when worldPositionStays is true.
			if (worldPositionStays) { position = pos; rotation = rot; }
		}
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);
		internal IEnumerable<Transform> Descendants() => new[] { this }.Concat(children.SelectMany(c => c.Descendants()));
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

		internal Vector3 worldScale => _parent == null ? localScale : Vector3.Scale(_parent.worldScale, localScale);
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(worldScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = rotation.inverse * (p - position), s = worldScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : _parent.rotation.inverse * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate(Vector3 v) => Translate(v, Space.Self);
		public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.World ? v : rotation * v;
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform t) => LookAt(t.position);
		public void LookAt(Vector3 p) => rotation = Quaternion.LookRotation(p - position);
	}

	public enum Space { World, Self }

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
