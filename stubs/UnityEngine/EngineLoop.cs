// Stand-in for the Unity engine: the player loop on a simulated clock (lifecycle messages,
// coroutines, Invoke, Destroy, level loading). EngineLoop is the stand-in's own control surface,
// used by the player program and the tests; the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
	}

	public static class EngineLoop
	{
		/// <summary>Simulated seconds per frame.</summary>
		public static float FrameTime = 0.05f;

		/// <summary>Exceptions thrown by scripts during messages, logged as Unity logs them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> loadingObjects = new List<GameObject>();
		static bool loading;

		class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static IEnumerable<GameObject> AllObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (loading)
				loadingObjects.Add(go);
			else
				go.loaded = true;
		}

		/// <summary>Destroys every object and clears all engine state (between tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.destroyed).ToList())
				DestroyNow(go);
			objects.Clear();
			pendingStart.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			loadingObjects.Clear();
			loading = false;
			Errors.Clear();
			SceneLoader.ClearRoots();
			Time.Reset();
			Input.Reset();
			Application.Reset();
		}

		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Errors.Add(e);
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = Messaging.Find(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0)
				Guard(() =>
				{
					IEnumerator routine = m.Invoke(b, null) as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				});
		}

		// ---- lifecycle

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && c.gameObject.loaded && c.gameObject.activeInHierarchy)
				Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Message(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
			{
				Message(b, "OnEnable");
				if (!b.started && !pendingStart.Contains(b))
					pendingStart.Add(b);
			}
		}

		static IEnumerable<GameObject> Hierarchy(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject g in Hierarchy(child.gameObject))
					yield return g;
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!go.loaded)
				return;
			foreach (GameObject g in Hierarchy(go).ToList())
			{
				if (!g.activeSelf)
					continue;
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (nowActive)
						Wake(b);
					else
					{
						if (b.enabled)
							Message(b, "OnDisable");
						coroutines.RemoveAll(c => c.owner == b);
					}
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour b, bool enabled)
		{
			if (enabled)
				Wake(b);
			else
				Message(b, "OnDisable");
		}

		// ---- scene loading (deferred lifecycle while a scene is built)

		internal static void BeginLoading() { loading = true; }

		internal static void EndLoading()
		{
			loading = false;
			List<GameObject> built = loadingObjects.ToList();
			loadingObjects.Clear();
			foreach (GameObject go in built)
				go.loaded = true;
			foreach (GameObject go in built)
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
						if (!b.awoken)
						{
							b.awoken = true;
							Message(b, "Awake");
						}
			foreach (GameObject go in built)
				if (go.activeInHierarchy)
					foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
						Wake(b);
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad && !o.isPrefab && !o.destroyed).ToList())
				DestroyNow(go);
		}

		// ---- destroy

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			// an asset (a texture, say) is only marked destroyed
			if (!(obj is GameObject) && !(obj is Component))
			{
				obj.destroyed = true;
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy && ((MonoBehaviour)c).enabled)
					Message((MonoBehaviour)c, "OnDisable");
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Message((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> all = Hierarchy(go).ToList();
			foreach (GameObject g in all)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
					if (g.activeInHierarchy && b.enabled)
						Message(b, "OnDisable");
			foreach (GameObject g in all)
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
					if (b.awoken)
						Message(b, "OnDestroy");
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in all)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove(g);
			}
		}

		// ---- coroutines and Invoke

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			object w = co.waitingFor;
			if (w is WaitForSeconds)
				return Time.time >= co.resumeAt - 1e-4f;
			if (w is Coroutine)
				return ((Coroutine)w).done;
			if (w is WWW)
				return ((WWW)w).isDone;
			if (w is AsyncOperation)
				return ((AsyncOperation)w).isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			Guard(() =>
			{
				while (co.stack.Count > 0)
				{
					IEnumerator top = co.stack.Peek();
					if (!top.MoveNext())
					{
						co.stack.Pop();
						continue;
					}
					object y = top.Current;
					if (y is IEnumerator)
					{
						co.stack.Push((IEnumerator)y);
						continue;
					}
					co.waitingFor = y;
					if (y is WaitForSeconds)
						co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
					return;
				}
				co.done = true;
			});
			if (co.stack.Count == 0 || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && i.method == method);
		}

		// ---- the frame

		/// <summary>Runs one frame: level load, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, Destroy.</summary>
		public static void Step()
		{
			Application.ProcessPendingLoad();
			Time.Advance();
			Input.BeginFrame();

			foreach (MonoBehaviour b in pendingStart.ToList())
			{
				if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				pendingStart.Remove(b);
				b.started = true;
				Message(b, "Start");
			}

			// FixedUpdate runs exactly once per Step, before Update, with no timestep of its own,
			// unlike Unity, which runs it on a fixed timestep that can fire zero or several times
			// in one frame.
			Broadcast("FixedUpdate");
			Broadcast("Update");

			foreach (InvokeCall call in invokes.Where(i => i.at <= Time.time + 1e-4f).OrderBy(i => i.at).ToList())
			{
				if (!invokes.Remove(call) || call.owner.destroyed)
					continue;
				MethodInfo m = Messaging.Find(call.owner.GetType(), call.method);
				if (m == null)
					Debug.Log("Trying to Invoke method: " + call.owner.GetType().Name + "." + call.method + " couldn't be called.");
				else
					Guard(() => Messaging.Call(call.owner, m, null));
			}

			foreach (Coroutine co in coroutines.ToList())
				if (!co.done && !co.owner.destroyed && coroutines.Contains(co) && Ready(co))
					Advance(co);
			coroutines.RemoveAll(c => c.owner.destroyed);

			Broadcast("LateUpdate");

			foreach (KeyValuePair<Object, float> d in destroyQueue.Where(d => d.Value <= Time.time + 1e-4f).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.destroyed || !go.loaded || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.started && b.enabled && !b.destroyed && go.activeInHierarchy)
						Message(b, message);
				}
			}
		}

		/// <summary>Runs frames until the given simulated seconds have passed.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Sends OnApplicationQuit to every behaviour, as Unity does on quitting.</summary>
		internal static void Quit()
		{
			foreach (GameObject go in objects.ToList())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
					Message(b, "OnApplicationQuit");
		}
	}
}
