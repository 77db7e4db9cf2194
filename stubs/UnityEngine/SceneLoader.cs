// Stand-in for the Unity engine's scene data and Instantiate. Scene files are not written: a scene's
// builder (the player's scene table, or a test) adds its root objects, and the loader fills every
// serialized reference left empty, as the scene's data would: with the scene's root object of that
// type, else with a new child named after the field (UI objects get a RectTransform and a
// CanvasGroup), blank placeholders for missing art and sound, and Unity's empty strings, arrays
// and serializable classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneLoader
	{
		const int MaxDepth = 4;
		static readonly List<Component> roots = new List<Component>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static int building;

		/// <summary>Adds a root object holding the component (named after its type) to the scene being built.</summary>
		public static T Add<T>(string name = null, Transform parent = null) where T : Component { return (T)Add(typeof(T), name, parent); }

		/// <summary>With a parent, the object is that object's child (a prefab's part, say) and not a scene root.</summary>
		public static Component Add(Type type, string name = null, Transform parent = null)
		{
			GameObject go = new GameObject(name ?? type.Name, true);
			go.transform.SetParent(parent, false);
			// Every object built here gets a CanvasGroup, which Unity never adds on its own, so
			// objects made by this stub always carry one.
			go.AddComponent(typeof(CanvasGroup));
			Component c = go.AddComponent(type);
			if (parent == null)
				roots.Add(c);
			pending.Add(go);
			return c;
		}

		/// <summary>
		/// A prefab asset: kept out of the scene (no lifecycle, never found), cloned by Instantiate.
		/// A component field whose name says prefab is filled with one.
		/// </summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name, true);
			go.isPrefab = true;
			go.AddComponent(typeof(CanvasGroup));
			pending.Add(go);
			return go;
		}

		/// <summary>Builds objects into the current scene (a test placing level content): Awake runs after the references are filled.</summary>
		public static void Build(Action build)
		{
			if (building++ == 0)
				EngineLoop.BeginLoading();
			try
			{
				build();
			}
			finally
			{
				if (--building == 0)
				{
					foreach (GameObject go in pending.ToList())
						Fill(go, 0);
					pending.Clear();
					EngineLoop.EndLoading();
				}
			}
		}

		internal static void ClearRoots() { roots.Clear(); }

		static bool IsSerialized(FieldInfo f)
		{
			// Fields marked HideInInspector are skipped and stay empty here, whereas Unity still
			// serializes them; static, readonly and NonSerialized fields are left out, as in
			// Unity.
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector)))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f))
						yield return f;
		}

		static void Fill(GameObject go, int depth)
		{
			foreach (Component c in go.components.ToList())
			{
				if (c.GetType().Assembly == typeof(Object).Assembly)
					FillEngineComponent(c, depth);
				else
					FillFields(c, go, depth);
			}
		}

		static void FillEngineComponent(Component c, int depth)
		{
			UI.ScrollRect scroll = c as UI.ScrollRect;
			if (scroll != null && scroll.content == null)
				scroll.content = (RectTransform)Child(c.gameObject, "content", null, depth).transform;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && Placeholder(f.FieldType, f.Name) != null)
					f.SetValue(c, Placeholder(f.FieldType, f.Name));
		}

		static void FillFields(object target, GameObject owner, int depth)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object value = f.GetValue(target);
				Type t = f.FieldType;
				if (t.IsArray)
				{
					Array array = (Array)value ?? Array.CreateInstance(t.GetElementType(), 0);
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null || (array.GetValue(i) is Object && !(Object)array.GetValue(i)))
							array.SetValue(Make(t.GetElementType(), f.Name + i, owner, depth), i);
					f.SetValue(target, array);
				}
				else if (value == null || (value is Object && !(Object)value))
				{
					if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(target, Activator.CreateInstance(t));
					else
						f.SetValue(target, Make(t, f.Name, owner, depth));
				}
			}
		}

		static object Make(Type t, string name, GameObject owner, int depth)
		{
			if (t == typeof(string))
				return "";
			object placeholder = Placeholder(t, name);
			if (placeholder != null)
				return placeholder;
			if (t == typeof(GameObject))
				return depth < MaxDepth ? Child(owner, name, null, depth) : null;
			if (t == typeof(Transform) || t == typeof(RectTransform))
				return depth < MaxDepth ? Child(owner, name, null, depth).transform : null;
			if (typeof(Component).IsAssignableFrom(t))
			{
				List<Component> matches = roots.Where(r => t.IsInstanceOfType(r) && !r.destroyed).ToList();
				Component root = matches.FirstOrDefault(r => r.GetType() == t) ?? (matches.Count == 1 ? matches[0] : null);
				if (matches.Count > 1 && root == null)
					return null;
				if (root != null || t.IsAbstract || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component))
					return root;
				if (t.GetField("instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null
					|| t.GetProperty("instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null)
				{
					Component single = Add(t);
					Fill(single.gameObject, 0);
					return single;
				}
				if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					GameObject prefab = new GameObject(name, true) { isPrefab = true };
					prefab.AddComponent(typeof(CanvasGroup));
					prefab.AddComponent(t);
					Fill(prefab, depth + 1);
					return prefab.GetComponent(t);
				}
				return depth < MaxDepth ? Child(owner, name, t, depth).GetComponent(t) : null;
			}
			if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				FillFields(o, owner, depth + 1);
				return o;
			}
			return null;
		}

		static object Placeholder(Type t, string name)
		{
			if (t == typeof(Sprite))
				return Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
			if (t == typeof(Texture2D) || t == typeof(Texture))
				return new Texture2D(2, 2);
			if (t == typeof(AudioClip) || t == typeof(Font) || t == typeof(Material))
			{
				Object o = (Object)Activator.CreateInstance(t);
				o.name = name;
				return o;
			}
			return null;
		}

		static GameObject Child(GameObject owner, string name, Type component, int depth)
		{
			GameObject go = new GameObject(name, true);
			go.transform.SetParent(owner.transform, false);
			go.AddComponent(typeof(CanvasGroup));
			if (component != null)
				go.AddComponent(component);
			Fill(go, depth + 1);
			return go;
		}
	}

	/// <summary>Instantiate: a clone of the object and its children, references inside the clone pointing into the clone.</summary>
	internal static class Cloner
	{
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject sourceGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (sourceGo == null)
				return (Object)memberwiseClone.Invoke(original, null);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			SceneLoader.Build(() =>
			{
				GameObject root = CopyHierarchy(sourceGo, parent, map);
				root.name = sourceGo.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
			});
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, source.transform is RectTransform);
			go.tag = source.tag;
			go.layer = source.layer;
			if (!source.activeSelf)
				go.SetActive(false);
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			if (parent != null)
				t.SetParent(parent, false);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (st is RectTransform)
			{
				RectTransform sr = (RectTransform)st, r = (RectTransform)t;
				r.anchorMin = sr.anchorMin;
				r.anchorMax = sr.anchorMax;
				r.pivot = sr.pivot;
				r.sizeDelta = sr.sizeDelta;
			}
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st)
				CopyHierarchy(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// UnityEvent fields are not copied, so the clone keeps the value its own
					// construction gave them, whereas Unity's Instantiate copies an event's
					// persistent listeners.
					if (f.IsInitOnly || f.FieldType.IsGenericType && f.FieldType.Name.StartsWith("UnityEvent"))
						continue;
					if (!engineType && (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))))
						continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
			if (source is Behaviour)
				((Behaviour)copy).enabled = ((Behaviour)source).enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			// Any other value, such as an instance of a serializable class, is shared with the
			// original instead of copied, unlike Unity, which gives the clone its own copy of such
			// a class's data.
			return value;
		}
	}
}
