// Stand-in for the Unity engine: Time on the simulated clock, Input set from outside (the player
// program or a test), Application with its scene registry, PlayerPrefs in a file, Debug, Screen,
// QualitySettings, Physics (no simulation: a ray hits what the pointer touches), yield instructions
// and WWW over real HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = EngineLoop.FrameTime * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum KeyCode { None, Escape, A, D, W, S, Space, Return, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool tapQueued, pointerDown, pointerUp, pointerHeld;
		static GameObject tapQueuedTarget;
		internal static GameObject touched;

		public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);

		/// <summary>Stand-in control: the key goes down on the next frame and up on the one after.</summary>
		public static void PressKey(KeyCode key) { queued.Add(key); }

		/// <summary>Stand-in control: the pointer touches target (null: empty screen) on the next frame and lifts on the one after.</summary>
		public static void Tap(GameObject target)
		{
			tapQueued = true;
			tapQueuedTarget = target;
		}

		/// <summary>
		/// Stand-in control: a touch on a UI object, as the event system delivers it (pointer down,
		/// then click, to the object's handlers). False when the object is inactive or a CanvasGroup
		/// above it blocks raycasts.
		/// </summary>
		public static bool Click(GameObject target)
		{
			if (!Reachable(target))
				return false;
			EventSystems.PointerEventData data = new EventSystems.PointerEventData { position = mousePosition };
			Send<EventSystems.IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<EventSystems.IPointerClickHandler>(target, h => h.OnPointerClick(data));
			return true;
		}

		/// <summary>
		/// Stand-in control: a touch dragging one UI object onto another, as the event system
		/// delivers it (pointer enter, begin drag and drag to the dragged object; pointer exit from
		/// it and enter to the target; drop on the target; end drag to the dragged object). The
		/// touch goes down on the next frame and lifts on the one after, as a tap's does. False when
		/// either object cannot be reached.
		/// </summary>
		public static bool Drag(GameObject from, GameObject to)
		{
			if (!Reachable(from) || !Reachable(to))
				return false;
			EventSystems.PointerEventData data = new EventSystems.PointerEventData { position = mousePosition, pointerDrag = from };
			Send<EventSystems.IPointerEnterHandler>(from, h => h.OnPointerEnter(data));
			Send<EventSystems.IBeginDragHandler>(from, h => h.OnBeginDrag(data));
			Send<EventSystems.IDragHandler>(from, h => h.OnDrag(data));
			Send<EventSystems.IPointerExitHandler>(from, h => h.OnPointerExit(data));
			Send<EventSystems.IPointerEnterHandler>(to, h => h.OnPointerEnter(data));
			Send<EventSystems.IDropHandler>(to, h => h.OnDrop(data));
			Send<EventSystems.IEndDragHandler>(from, h => h.OnEndDrag(data));
			Tap(null);
			return true;
		}

		/// <summary>Calls each handler of the event on the object, as the event system does.</summary>
		static void Send<T>(GameObject target, System.Action<T> call)
		{
			foreach (T h in target.GetComponents<T>())
				EngineLoop.Guard(() => call(h));
		}

		/// <summary>Active, and no CanvasGroup above it blocks raycasts.</summary>
		static bool Reachable(GameObject target)
		{
			if (!target || !target.activeInHierarchy)
				return false;
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.blocksRaycasts)
					return false;
			}
			return true;
		}

		/// <summary>Stand-in control: holds an axis ("Horizontal", "Vertical") at a value until changed.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void BeginFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			down.UnionWith(queued);
			queued.Clear();
			pointerUp = pointerDown;
			pointerDown = pointerHeld = tapQueued;
			touched = tapQueued ? tapQueuedTarget : pointerUp ? touched : null;
			tapQueued = false;
		}

		internal static void Reset()
		{
			queued.Clear();
			down.Clear();
			up.Clear();
			axes.Clear();
			tapQueued = pointerDown = pointerUp = pointerHeld = false;
			touched = null;
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pointerDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && pointerUp; }
		public static bool GetMouseButton(int button) { return button == 0 && pointerHeld; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		/// <summary>No physics engine: a downward ground probe always finds ground.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return true; }

		/// <summary>No physics engine: the ray hits whatever the pointer touches (Input.Tap), unless its collider is disabled.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			GameObject target = Input.touched;
			if (!target)
				return false;
			Collider collider = target.GetComponent<Collider>() ?? target.AddComponent<Collider>();
			if (!collider.enabled)
				return false;
			hitInfo.collider = collider;
			hitInfo.point = target.transform.position;
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static string pendingLevel;
		static AsyncOperation pendingOperation;

		public static int targetFrameRate;
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }
		public static string persistentDataPath { get { return PlayerPrefs.DataFolder; } }

		/// <summary>Stand-in record of the last URL opened and whether Quit was called.</summary>
		public static string lastOpenedURL;
		public static bool quitRequested;

		/// <summary>Stand-in control: the scene table (a scene's builder creates its objects).</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("OpenURL " + url);
		}

		public static void Quit()
		{
			quitRequested = true;
			EngineLoop.Quit();
		}

		public static void LoadLevel(string name) { pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(scenes[index].Key); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync(scenes[index].Key); }

		/// <summary>Stand-in control: builds a scene now (the first scene, or a test's scene).</summary>
		public static void LoadLevelNow(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			EngineLoop.UnloadScene();
			loadedLevel = index;
			loadedLevelName = name;
			SceneLoader.ClearRoots();
			SceneLoader.Build(scenes[index].Value);
		}

		internal static void ProcessPendingLoad()
		{
			if (pendingLevel == null)
				return;
			string name = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = null;
			pendingOperation = null;
			LoadLevelNow(name);
			if (op != null)
				op.isDone = true;
		}

		internal static void Reset()
		{
			pendingLevel = null;
			pendingOperation = null;
			lastOpenedURL = null;
			quitRequested = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string folder = Path.Combine(Directory.GetCurrentDirectory(), "data");

		/// <summary>Stand-in control: the folder that holds the prefs file (a test points it at a temp folder).</summary>
		public static string DataFolder
		{
			get { return folder; }
			set
			{
				folder = value;
				values = null;
			}
		}

		static string FilePath { get { return Path.Combine(folder, "playerprefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null)
					return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
					{
						JsonElement v = p.Value;
						if (v.ValueKind == JsonValueKind.String)
							values[p.Name] = v.GetString();
						else if (v.TryGetInt32(out int i) && !v.GetRawText().Contains("."))
							values[p.Name] = i;
						else
							values[p.Name] = (float)v.GetDouble();
					}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }

		public static void Save()
		{
			Directory.CreateDirectory(folder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>
	/// Real HTTP through HttpClient; the request completes before the constructor returns. This
	/// machine has no network: a host outside it fails as an unreachable one does, without a lookup.
	/// </summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }

		public WWW(string url) : this(url, (HttpContent)null) { }

		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		WWW(string url, HttpContent content)
		{
			this.url = url;
			try
			{
				if (!new Uri(url).IsLoopback)
					throw new HttpRequestException("Cannot resolve destination host");
				HttpRequestMessage request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				text = Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				bytes = new byte[0];
				text = "";
				error = e.GetBaseException().Message;
			}
		}

		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public void Dispose() { }
	}
}
