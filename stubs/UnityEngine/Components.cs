// Stand-in for the game engine (Unity): the built-in components and assets the scripts use. No sound
// is made and no clip moves anything; they keep the state the scripts read back. Rigidbodies move by
// their velocity and colliders are boxes (position, size times scale) with no bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { public float length; }
	public class AnimationClip : Object { public float length; }
	public class Sprite : Object { }
	public class Texture : Object { }

	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip clip { get => _clip; set { _clip = value; isPlaying = false; } }
		/// <summary>
		/// Play only sets a flag here: isPlaying stays true until Stop or a new clip is assigned,
		/// while in Unity it turns false once a clip that does not loop has ended.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		/// <summary>The last clip played once over the source, for a reader of the state.</summary>
		public AudioClip lastOneShot { get; private set; }
		public void PlayOneShot(AudioClip c) => lastOneShot = c;
		/// <summary>
		/// Nothing is heard, and volumeScale is ignored in this stub.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) => lastOneShot = c;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing { get; private set; }
		public bool isPlaying => playing != null;
		public AnimationState this[string name]
		{
			get
			{
				// A name with no clip gives a new, empty state in this stub, where Unity gives
				// null.
				if (!states.TryGetValue(name ?? "", out var s)) states[name ?? ""] = s = new AnimationState { name = name };
				return s;
			}
		}
		/// <summary>
		/// The name stays playing until Stop, unlike Unity, where a clip that does not loop ends by
		/// itself.
		/// </summary>
		public bool Play(string name, PlayMode mode) { playing = name; return true; }
		public bool IsPlaying(string name) => playing == name;
		public void Stop() => playing = null;
	}

	public class Animator : Behaviour
	{
		public string playing { get; private set; }
		public void Play(string name, int layer, float normalizedTime) => playing = name;
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum ForceMode { Force }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		/// <summary>A force over one physics step, on a body of mass 1.</summary>
		public void AddForce(Vector3 f, ForceMode mode) => velocity += f * Time.fixedDeltaTime;
		/// <summary>
		/// This stub has no gravity, drag or mass. Rotation stops only when all three rotation axes
		/// are frozen, while Unity freezes each axis separately.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic || dt <= 0) return;
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			transform.position += v * dt;
			if (angularVelocity.sqrMagnitude > 0 && (constraints & RigidbodyConstraints.FreezeRotation) != RigidbodyConstraints.FreezeRotation)
				transform.rotation = Quaternion.Euler(angularVelocity * (dt * Mathf.Rad2Deg)) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (var t = transform; t != null; t = t.parent)
				{
					var rb = t.gameObject.components.OfType<Rigidbody>().FirstOrDefault();
					if (rb) return rb;
				}
				return null;
			}
		}
		internal virtual Vector3 Size => Vector3.one;
		/// <summary>
		/// The boxes stay aligned with the world axes and ignore rotation, unlike Unity's
		/// colliders, which turn with their object.
		/// </summary>
		internal bool Overlaps(Collider o)
		{
			Vector3 a = transform.position, b = o.transform.position;
			Vector3 sa = Vector3.Scale(Size, transform.worldScale), sb = Vector3.Scale(o.Size, o.transform.worldScale);
			return Math.Abs(a.x - b.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
				&& Math.Abs(a.y - b.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
				&& Math.Abs(a.z - b.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size => size;
	}

	public class Collision
	{
		public Collider collider { get; }
		public Collision(Collider other) { collider = other; }
		public Transform transform => collider.transform;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class GUIStyle { public string name = ""; }

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class Event
	{
		public Vector2 mousePosition;
		public static Event current { get; } = new Event();
	}

	/// <summary>The immediate-mode GUI: a button is pressed when the host's click falls inside it.</summary>
	public static class GUI
	{
		public static GUISkin skin;
		static Vector2? click, pendingClick;

		/// <summary>A click at this screen point, taken by the next frame's OnGUI.</summary>
		public static void Click(float x, float y)
		{
			Event.current.mousePosition = new Vector2(x, y);
			pendingClick = new Vector2(x, y);
		}
		internal static bool BeginFrame() { click = pendingClick; pendingClick = null; return click.HasValue; }
		internal static void EndFrame() { click = null; }

		public static void DrawTexture(Rect r, Texture t) => Engine.Drawn((t ? t.name : "texture") + " " + r);
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Engine.Drawn("button " + (text != "" ? text : style?.name ?? "") + " " + r);
			if (click.HasValue && r.Contains(click.Value)) { click = null; return true; }
			return false;
		}
	}
}
