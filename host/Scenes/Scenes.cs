// The build list: each scene is a builder in code that creates what the scene file would hold.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{

		public static void Register()
		{
			Engine.ClearScenes();
			Engine.AddScene("splash", Splash);
			Engine.AddScene("MainMenu 4", MainMenu);
			Engine.AddScene("SelectionScene 2", Selection);
			Engine.AddScene("scene", () => Run(false));
			Engine.AddScene("scene 1", () => Run(true));
			Engine.AddScene("AdScene", AdScene);
		}

		// ---- small helpers the builders share ----
		/// <summary>A new object, under a parent when given, at a local position.</summary>
		public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true, string tag = null)
		{
			var g = new GameObject(name);
			if (parent != null) g.transform.SetParent(parent, false);
			g.transform.localPosition = new Vector3(x, y, z);
			if (tag != null) g.tag = tag;
			if (!active) g.SetActive(false);
			return g;
		}

		public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

		/// <summary>A UI button: an image that a tap on its name runs.</summary>
		public static GameObject Button(string name, Transform parent, System.Action onTap)
		{
			var g = Obj(name, parent);
			g.AddComponent<UnityEngine.UI.Image>();
			Engine.OnTap(g, onTap);
			return g;
		}

		public static UnityEngine.UI.Text Label(string name, Transform parent = null, string text = "")
		{
			var t = Obj(name, parent).AddComponent<UnityEngine.UI.Text>();
			t.text = text;
			return t;
		}

		public static UnityEngine.UI.Image Img(string name, Transform parent = null) => Obj(name, parent).AddComponent<UnityEngine.UI.Image>();

		public static BoxCollider Box(GameObject g, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
		{
			var b = g.AddComponent<BoxCollider>();
			b.size = new Vector3(sx, sy, sz);
			b.isTrigger = trigger;
			return b;
		}
	}
}
