// Stand-in for the game engine (Unity) itself: the scene, the build list, the life cycle of scripts,
// the frame loop, the simple box physics, blank placeholders for unassigned slots and the screen
// print. The host registers the scenes, feeds input and advances frames; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
		static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<GameObject, Action> taps = new Dictionary<GameObject, Action>();
		static readonly List<string> drawn = new List<string>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static int pendingLoad = -1;
		static bool building;

		public static int loadedLevel { get; private set; } = -1;
		public static string loadedLevelName => loadedLevel < 0 ? "" : buildList[loadedLevel].name;
		/// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
		public static bool quitRequested;
		/// <summary>Where Debug.Log and print write; the host's console by default.</summary>
		public static Action<string> log = Console.WriteLine;

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
		public static IReadOnlyList<GameObject> All => objects;

		// ---- the build list and loading ----
		public static void ClearScenes() { buildList.Clear(); }
		public static void AddScene(string name, Action build) => buildList.Add((name, build));
		public static int SceneIndex(string name)
		{
			int i = buildList.FindIndex(s => s.name == name);
			if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build list");
			return i;
		}
		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= buildList.Count) throw new ArgumentException("No scene " + index + " in the build list");
			pendingLoad = index;
			foreach (var op in loads) { op.progress = 1f; op.isDone = true; }
			loads.Clear();
		}
		internal static AsyncOperation RequestLoadAsync(int index)
		{
			var op = new AsyncOperation { scene = index };
			loads.Add(op);
			return op;
		}

		/// <summary>Loads a scene at once: the old scene goes, the builder runs, slots are filled, then Awake and OnEnable.</summary>
		public static void LoadNow(int index)
		{
			pendingLoad = -1;
			ClearScene();
			loadedLevel = index;
			log("[scene] " + buildList[index].name);
			building = true;
			try { buildList[index].build(); }
			finally { building = false; }
			FillPlaceholders();
			foreach (var g in objects.ToList()) if (g.activeInHierarchy && !g.prefab) Wake(g);
		}

		/// <summary>Prefabs stay outside the scene: never updated, never found, only copied.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (var t in g.transform.Descendants()) { t.gameObject.prefab = true; objects.Remove(t.gameObject); }
			return g;
		}

		internal static void Register(GameObject g) => objects.Add(g);

		/// <summary>Every object of the scene goes, with what was bound to or queued for them.</summary>
		static void ClearScene()
		{
			// Unloading sends neither OnDisable nor OnDestroy, unlike Unity, which sends both to
			// the objects of a scene that goes.
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); touching.Clear(); taps.Clear(); destroyQueue.Clear(); drawn.Clear();
		}

		/// <summary>A new start: no scene, no pending loads, time and input back to their defaults.</summary>
		public static void Reset()
		{
			ClearScene();
			loads.Clear();
			pendingLoad = loadedLevel = -1;
			quitRequested = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.time = Time.realtimeSinceStartup = 0f;
			AudioListener.volume = 1f;
			Input.Reset();
			EventSystems.EventSystem.current.currentSelectedGameObject = null;
		}

		// ---- the life cycle ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}
		internal static void Send(MonoBehaviour b, string name, object arg = null)
		{
			var m = FindMethod(b.GetType(), name);
			if (m == null) return;
			var ps = m.GetParameters();
			object r;
			try { r = m.Invoke(b, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is IEnumerator routine) StartCoroutine(b, routine, null);
		}

		static void Wake(GameObject g)
		{
			foreach (var c in g.components.ToList())
			{
				if (!(c is MonoBehaviour b) || c.destroyed || !g.activeInHierarchy) continue;
				if (!b.awakeDone) { b.awakeDone = true; Send(b, "Awake"); }
				if (b.enabled && !b.live && g.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
			}
		}
		static void Sleep(GameObject g)
		{
			foreach (var c in g.components.ToList())
				if (c is MonoBehaviour b && b.awakeDone)
				{
					foreach (var co in b.coroutines) co.done = true;
					if (b.live) { b.live = false; Send(b, "OnDisable"); }
				}
		}

		internal static void LiveChanged(GameObject g, bool was)
		{
			if (building || g.prefab) return;
			var all = g.transform.Descendants().Select(t => t.gameObject).ToList();
			if (!was && g.activeInHierarchy) { foreach (var x in all) if (x.activeInHierarchy) Wake(x); }
			else if (was && !g.activeInHierarchy) foreach (var x in all) Sleep(x);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building || c.gameObject.prefab || !(c is MonoBehaviour b) || !c.gameObject.activeInHierarchy) return;
			Wake(c.gameObject);
		}

		internal static void EnabledChanged(Behaviour c)
		{
			if (building || !(c is MonoBehaviour b) || !b.awakeDone || !c.gameObject.activeInHierarchy) return;
			if (b.live == b.enabled) return;
			b.live = b.enabled;
			Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine, string name)
		{
			var co = new Coroutine { routine = routine, methodName = name };
			b.coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			if (co.done) return;
			if (!co.routine.MoveNext()) { co.done = true; return; }
			co.wait = co.routine.Current;
			co.waitFrame = Time.frameCount;
			if (co.wait is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
		}
		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-9;
				case AsyncOperation op: return op.isDone;
				case Coroutine inner: return inner.done;
				default: return Time.frameCount > co.waitFrame;
			}
		}

		// ---- instantiate and destroy ----
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var t in copy.transform.Descendants())
				foreach (var c in t.gameObject.components.Where(c => !(c is Transform)))
					foreach (var f in Fields(c.GetType()))
					{
						object v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out var nv)) f.SetValue(c, nv);
					}
			if (copy.activeInHierarchy) foreach (var t in copy.transform.Descendants()) if (t.gameObject.activeInHierarchy) Wake(t.gameObject);
			return original is Component ? (Object)map[original] : copy;
		}
		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = src.active, isPlaceholder = src.isPlaceholder };
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			bool was = building;
			building = true;
			foreach (var c in src.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies only the top level. A list or array field of the copy is
				// the same object as the original's, since only objects, transforms and components
				// are remapped afterwards. Unity gives a copy its own serialized arrays and lists.
				var n = (Component)memberwiseClone.Invoke(c, null);
				n.Attach(g);
				if (n is MonoBehaviour b) b.Fresh();
				g.components.Add(n);
				map[c] = n;
			}
			building = was;
			foreach (Transform child in src.transform) Copy(child.gameObject, g.transform, map);
			return g;
		}
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static void Destroy(Object o, float t) => destroyQueue.Add((o, Time.time + t));
		/// <summary>
		/// OnDisable is sent through Sleep, but OnDestroy never is, unlike Unity, which sends it to
		/// each destroyed script.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Sleep(g);
				foreach (var x in g.transform.Descendants().ToList())
				{
					x.gameObject.destroyed = true;
					foreach (var c in x.gameObject.components) c.destroyed = true;
					objects.Remove(x.gameObject);
				}
				g.transform.SetParent(null, false);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// ---- slots left empty by the scene ----
		static readonly Type[] assets = { typeof(AudioClip), typeof(AnimationClip), typeof(Sprite), typeof(Texture), typeof(GUISkin) };
		static void FillPlaceholders()
		{
			foreach (var g in objects.ToList())
				foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
					foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					{
						Type t = f.FieldType;
						if (t.IsArray && f.GetValue(c) == null) { f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); continue; }
						if (f.GetValue(c) is Object v && v) continue;
						// Unity leaves an unassigned reference null. Here a slot holds an inactive
						// blank object, a named blank asset or a component on a new object, so a
						// script that reads an unset slot gets an object where Unity would raise
						// an error.
						if (t == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name) { active = false, isPlaceholder = true });
						else if (t == typeof(Object)) continue;
						else if (assets.Any(a => a.IsAssignableFrom(t)) && !t.IsAbstract) { var a = (Object)Activator.CreateInstance(t); a.name = f.Name; f.SetValue(c, a); }
						else if (GameObject.CarriedByArt(t)) f.SetValue(c, new GameObject(f.Name).GetComponent(t));
					}
		}

		// ---- the frame ----
		public static void Step(float dt = 1f / 30f)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			Input.BeginFrame();

			StartPending();
			// FixedUpdate and the physics step run exactly once per frame with the frame's scaled
			// time. Unity runs them in fixedDeltaTime steps, zero or several times per frame.
			Each("FixedUpdate");
			Physics(Time.deltaTime);
			Each("Update");
			foreach (var b in Behaviours())
				foreach (var inv in b.invokes.Where(i => i.at <= Time.time + 1e-9).ToList())
				{
					if (b.destroyed || !b.invokes.Remove(inv)) continue;
					Send(b, inv.name);
				}
			foreach (var b in Behaviours())
			{
				foreach (var co in b.coroutines.ToList())
					if (!co.done && !b.destroyed && Ready(co)) Advance(co);
				b.coroutines.RemoveAll(co => co.done);
			}
			Each("LateUpdate");
			drawn.Clear();
			bool clicked = GUI.BeginFrame();
			// OnGUI runs once per frame, plus one repaint pass after a click. Unity calls it for
			// every event, with at least a layout pass and a repaint pass each frame.
			Each("OnGUI");
			GUI.EndFrame();
			// As in the engine, a click's event pass is followed by a repaint: what is drawn is what the click left.
			if (clicked) { drawn.Clear(); Each("OnGUI"); }
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-9).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			foreach (var op in loads.ToList())
			{
				// Progress grows by 0.9 per second of frame time, whatever the scene holds, so
				// every load takes about the same time. At 1/30 s a frame it grows by 0.03,
				// reaches 0.9 after 30 frames, and the scene then loads at the end of that frame.
				op.progress = Math.Min(0.9f, op.progress + dt * 0.9f);
				if (op.progress >= 0.9f) { RequestLoad(op.scene); break; }
			}
			if (pendingLoad >= 0) LoadNow(pendingLoad);
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (int n = (int)Math.Round(seconds / dt); n > 0 && !quitRequested; n--) Step(dt);
		}

		static void StartPending()
		{
			foreach (var b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) { b.started = true; Send(b, "Start"); }
		}

		static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		static void Each(string message)
		{
			foreach (var b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, message);
		}

		// ---- physics: velocities and box overlaps ----
		static void Physics(float dt)
		{
			var live = Live();
			foreach (var rb in live.SelectMany(g => g.components).OfType<Rigidbody>().ToList())
				rb.Step(dt);
			var cols = live.SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (Related(a.transform, b.transform) || !a.Overlaps(b)) continue;
					var key = (a, b);
					now.Add(key);
					if (touching.Contains(key)) continue;
					touching.Add(key);
					bool trigger = a.isTrigger || b.isTrigger;
					// Any two overlapping enabled colliders get an Enter message, even when
					// neither has a Rigidbody, and no Stay or Exit message is ever sent. Unity
					// needs a Rigidbody on at least one of the two and sends all three.
					Hit(a, b, trigger);
					Hit(b, a, trigger);
				}
			touching.IntersectWith(now);
		}
		static bool Related(Transform a, Transform b)
		{
			for (var t = a; t != null; t = t.parent) if (t == b) return true;
			for (var t = b; t != null; t = t.parent) if (t == a) return true;
			return false;
		}
		static void Hit(Collider self, Collider other, bool trigger)
		{
			if (!self || !other || !self.gameObject.activeInHierarchy) return;
			var targets = new List<GameObject> { self.gameObject };
			var body = self.attachedRigidbody;
			if (body && body.gameObject != self.gameObject) targets.Add(body.gameObject);
			object arg = trigger ? (object)other : new Collision(other);
			foreach (var g in targets)
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.enabled && b.awakeDone && !b.destroyed && g.activeInHierarchy) Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", arg);
		}

		// ---- what the host does for a person ----
		/// <summary>Binds what a tap on this object calls, as the scene file would.</summary>
		public static void OnTap(GameObject button, Action action) => taps[button] = action;
		public static GameObject FindLive(string name)
		{
			var live = Live().Where(g => g.name == name).ToList();
			return live.FirstOrDefault(g => taps.ContainsKey(g)) ?? live.FirstOrDefault();
		}

		/// <summary>Taps the live object so named: selected, pointer down and up, then its binding. False if none is live.</summary>
		public static bool Tap(string name)
		{
			var g = FindLive(name);
			if (g == null) return false;
			StartPending();	// the engine handles input within a frame, after that frame's Starts
			EventSystems.EventSystem.current.currentSelectedGameObject = g;
			var e = new EventSystems.PointerEventData();
			foreach (var h in g.components.OfType<EventSystems.IPointerDownHandler>().ToList()) h.OnPointerDown(e);
			foreach (var h in g.components.OfType<EventSystems.IPointerUpHandler>().ToList()) h.OnPointerUp(e);
			if (taps.TryGetValue(g, out var a)) a();
			return true;
		}
		public static bool Slide(string name, float value)
		{
			var s = FindLive(name)?.components.OfType<Slider>().FirstOrDefault();
			if (s == null) return false;
			StartPending();
			s.value = value;
			if (taps.TryGetValue(s.gameObject, out var a)) a();
			return true;
		}

		internal static void Drawn(string what) => drawn.Add(what);

		/// <summary>What a person would see: live UI objects and panels, and the textures drawn by the last OnGUI.</summary>
		public static string Look()
		{
			var lines = new List<string> { "== " + loadedLevelName + " ==" };
			foreach (var g in Live())
			{
				var parts = new List<string>();
				foreach (var c in g.components)
				{
					if (c is Text t && t.enabled) parts.Add("\"" + t.text + "\"");
					else if (c is Slider s) parts.Add("slider " + s.value.ToString("0.##"));
					else if (c is Image i && i.enabled) parts.Add(i.fillAmount < 1 ? "fill " + i.fillAmount.ToString("0.##") : "image" + (i.sprite ? " " + i.sprite.name : ""));
				}
				if (parts.Count > 0) lines.Add("  " + g.name + ": " + string.Join(", ", parts));
				else if (g.isPlaceholder) lines.Add("  [" + g.name + "]");
			}
			foreach (var d in drawn) lines.Add("  gui " + d);
			return string.Join("\n", lines);
		}
	}
}
