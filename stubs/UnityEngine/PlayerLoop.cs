// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives frame by frame,
// with Time, coroutines and the destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal bool mDone;
	}
	public class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds, mUntil;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	/// <summary>The host's side of the engine: runs frames, takes callbacks for later frames, starts afresh.</summary>
	public static class PlayerLoop
	{
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<int, Action>> sLater = new List<KeyValuePair<int, Action>>();
		static readonly List<KeyValuePair<float, Object>> sDestroy = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		/// <summary>Runs an action at the start of a later frame (for service stand-ins' callbacks).</summary>
		public static void Later(Action action, int frames = 1) { sLater.Add(new KeyValuePair<int, Action>(Time.frameCount + Math.Max(1, frames), action)); }

		/// <summary>Loads the first scene: the root objects in Resources/&lt;folder&gt;, in name order.</summary>
		public static void LoadScene(string folder) { Cloner.LoadScene(Resources.LoadAll(folder, typeof(GameObject))); }

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void RunFrame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += dt;
			Time.realtimeSinceStartup += dt;
			Input.BeginFrame();
			foreach (var later in sLater.Where(l => l.Key <= Time.frameCount).ToList())
			{
				sLater.Remove(later);
				try { later.Value(); } catch (Exception e) { Debug.LogException(e); }
			}
			for (bool more = true; more; ) // what a Start creates starts in the same frame, as in Unity
			{
				more = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.mStarted && b.isActiveAndEnabled && !b.mDestroyed) { more = b.mStarted = true; Send(b, "Start"); }
			}
			// This loop never sends FixedUpdate. Unity calls it on a fixed time step before
			// Update.
			foreach (MonoBehaviour b in Behaviours()) if (b.mStarted) Send(b, "Update");
			RunCoroutines();
			foreach (MonoBehaviour b in Behaviours()) if (b.mStarted) Send(b, "LateUpdate");
			foreach (Camera c in Behaviours<Camera>())
				foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>())
					if (b.isActiveAndEnabled) Send(b, "OnPostRender");
			// OnGUI is sent once per frame here. Unity calls it several times a frame, once for
			// each GUI event such as layout and repaint.
			foreach (MonoBehaviour b in Behaviours()) if (b.mStarted) Send(b, "OnGUI");
			foreach (var d in sDestroy.Where(d => d.Key <= Time.time).ToList())
			{
				sDestroy.Remove(d);
				DestroyNow(d.Value);
			}
			Input.EndFrame();
		}

		/// <summary>Destroys every object and clears all queues, time and input: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in GameObject.sScene.ToArray()) if (g.transform.parent == null) DestroyNow(g);
			GameObject.sScene.Clear();
			sCoroutines.Clear();
			sLater.Clear();
			sDestroy.Clear();
			Time.deltaTime = Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Reset();
			Resources.Clear();
			Screen.width = 768;
			Screen.height = 1024;
		}

		static List<MonoBehaviour> Behaviours() { return Behaviours<MonoBehaviour>(); }
		static List<T> Behaviours<T>() where T : Behaviour
		{
			List<T> list = new List<T>();
			foreach (GameObject g in GameObject.sScene.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.mComponents)
						if (c is T b && b.enabled) list.Add(b);
			return list;
		}

		static void Send(MonoBehaviour b, string message)
		{
			if (b.mDestroyed || !b.isActiveAndEnabled) return;
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m != null) Call(b, m, null);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return sMethods[key] = m;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(target, args);
				if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.mAwoken)
			{
				b.mAwoken = true;
				MethodInfo m = FindMethod(b.GetType(), "Awake");
				if (m != null) Call(b, m, null);
			}
		}

		internal static void AwakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.mComponents.ToArray()) Awake(c);
			foreach (Transform t in g.transform.mChildren.ToArray()) AwakeTree(t.gameObject);
		}

		internal static void QueueDestroy(Object obj, float t) { sDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform t in g.transform.mChildren.ToArray()) DestroyNow(t.gameObject);
				foreach (Component c in g.mComponents.ToArray()) DestroyComponent(c);
				g.mDestroyed = true;
				if (g.transform.mParent != null) g.transform.mParent.mChildren.Remove(g.transform);
				GameObject.sScene.Remove(g);
			}
			else if (obj is Component c && !(obj is Transform))
			{
				DestroyComponent(c);
				c.gameObject.mComponents.Remove(c);
			}
			else obj.mDestroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && b.mAwoken)
			{
				MethodInfo m = FindMethod(b.GetType(), "OnDestroy");
				if (m != null) Call(b, m, null);
			}
			c.mDestroyed = true;
			sCoroutines.RemoveAll(r => r.mOwner == c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// This stub starts the coroutine even when the owner's object is inactive: its first
			// step runs here, and RunCoroutines drops it next frame. In that case Unity logs an
			// error and runs nothing.
			Coroutine co = new Coroutine { mOwner = owner };
			co.mStack.Push(routine);
			Step(co, false);
			if (!co.mDone) sCoroutines.Add(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in sCoroutines.ToList())
			{
				if (co.mDone) continue;
				if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy) { co.mDone = true; sCoroutines.Remove(co); continue; }
				object w = co.mWait;
				if (w is WaitForSeconds ws && Time.time < ws.mUntil) continue;
				if (w is Coroutine inner && !inner.mDone) continue;
				Step(co, true);
				if (co.mDone) sCoroutines.Remove(co);
			}
		}

		static void Step(Coroutine co, bool resumed)
		{
			while (co.mStack.Count > 0)
			{
				IEnumerator e = co.mStack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; co.mStack.Clear(); }
				if (!more) { if (co.mStack.Count > 0) co.mStack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { co.mStack.Push(nested); continue; }
				if (y is WaitForSeconds ws) ws.mUntil = Time.time + ws.mSeconds;
				co.mWait = y;
				return;
			}
			co.mDone = true;
		}
	}
}
