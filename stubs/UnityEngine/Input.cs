// Stand-in for the Unity engine (UnityEngine): input set by the host, the screen, cameras and the
// 2D point test on box colliders. There is no physics engine: Physics.Raycast finds nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, A = 97, I = 105 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly Queue<Touch[]> sTouchQueue = new Queue<Touch[]>();
		static Touch[] sTouches = new Touch[0];
		static readonly HashSet<string> sHeld = new HashSet<string>(), sDown = new HashSet<string>(), sUp = new HashSet<string>();
		static readonly Queue<KeyValuePair<string, bool>[]> sKeyQueue = new Queue<KeyValuePair<string, bool>[]>();

		public static Vector3 mousePosition;
		public static int touchCount { get { return sTouches.Length; } }
		public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
		public static Touch GetTouch(int index) { return sTouches[index]; }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return sUp.Contains(name.ToLowerInvariant()); }
		public static bool GetButton(string name) { return sHeld.Contains(name.ToLowerInvariant()); }
		public static bool GetButtonDown(string name) { return sDown.Contains(name.ToLowerInvariant()); }
		public static bool GetButtonUp(string name) { return sUp.Contains(name.ToLowerInvariant()); }
		public static bool GetMouseButtonDown(int button) { return sDown.Contains("mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return sUp.Contains("mouse" + button); }

		/// <summary>Host: the touches of the next free frame (one frame per call).</summary>
		public static void QueueTouches(params Touch[] touches) { sTouchQueue.Enqueue(touches); }
		/// <summary>Host: a tap at a screen position, pressed on one frame and released on the next.</summary>
		public static void Tap(float x, float y)
		{
			QueueTouches(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
			QueueTouches(new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended });
		}
		/// <summary>Host: a key or button (by name, e.g. "i", "leftcontrol", "Fire1", "mouse0") pressed on one frame and released on the next.</summary>
		public static void Press(string name)
		{
			sKeyQueue.Enqueue(new[] { new KeyValuePair<string, bool>(name.ToLowerInvariant(), true) });
			sKeyQueue.Enqueue(new[] { new KeyValuePair<string, bool>(name.ToLowerInvariant(), false) });
		}

		internal static void BeginFrame()
		{
			sTouches = sTouchQueue.Count > 0 ? sTouchQueue.Dequeue() : new Touch[0];
			if (sKeyQueue.Count > 0)
				foreach (var k in sKeyQueue.Dequeue())
				{
					if (k.Value) { sHeld.Add(k.Key); sDown.Add(k.Key); }
					else { sHeld.Remove(k.Key); sUp.Add(k.Key); }
				}
		}
		internal static void EndFrame() { sDown.Clear(); sUp.Clear(); }
		internal static void Reset() { sTouchQueue.Clear(); sKeyQueue.Clear(); sTouches = new Touch[0]; sHeld.Clear(); EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 768 by 1024 unless the host assigns these fields; Unity's Screen.width and
		/// Screen.height are read-only and report the real screen.
		/// </summary>
		public static int width = 768;
		public static int height = 1024;
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Handheld;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float depth;
		public Color backgroundColor = Color.black;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject g in GameObject.sScene)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
					{
						Camera c = g.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		/// <summary>
		/// Every camera is treated as orthographic here; Unity also maps through a perspective
		/// projection when the camera has one.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize, w = h * aspect;
			return new Vector3((local.x / w + 1f) / 2f * Screen.width, (local.y / h + 1f) / 2f * Screen.height, local.z);
		}
	}

	public struct LayerMask
	{
		static readonly List<string> sNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Curves", "BridgeTrigger", "SwipeControl" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string name) { return sNames.IndexOf(name); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get { return null; } }
		public Vector3 point, normal;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = new RaycastHit(); return false; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}
	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 offset = Vector2.zero;
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		/// <summary>
		/// An axis-aligned box around the transformed offset, scaled by lossyScale: a rotated
		/// object is tested as if it were unrotated, while Unity's 2D physics turns the box with
		/// its object.
		/// </summary>
		internal bool Contains(Vector2 p)
		{
			Vector3 c = transform.TransformPoint(offset), s = transform.lossyScale;
			return Mathf.Abs(p.x - c.x) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(p.y - c.y) <= Mathf.Abs(size.y * s.y) / 2f;
		}
	}

	public static class Physics2D
	{
		/// <summary>The enabled box collider on an active object that holds the point; of several, the one with the lowest z.</summary>
		public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, ~0); }
		/// <summary>
		/// Only BoxCollider2D components are tested in this stub; Unity's OverlapPoint finds any
		/// kind of 2D collider.
		/// </summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return GameObject.sScene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled && c.Contains(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
		}
	}
}
