// Stand-in for the engine (UnityEngine): its frame loop, level loading, time, input, saved
// preferences and the other static services the game's scripts call. Engine and the members marked
// "host side" are what the start program (example/) uses to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		static readonly Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> s_routines = new List<Routine>();
		static readonly List<GameObject> s_toDestroy = new List<GameObject>();
		static bool s_building;
		internal static string s_nextLevel;

		public static string loadedLevel { get; private set; }

		public static bool quitting { get; internal set; }

		// Host side: the builder that makes a level's objects.
		public static void AddLevel(string name, Action builder) => s_levels[name] = builder;

		// Host side: takes an object and its children out of the scene, to serve as a prefab.
		public static void MakeAsset(GameObject asset)
		{
			asset.m_inScene = false;
			s_objects.Remove(asset);
			foreach (Component component in asset.m_components)
			{
				if (component is MonoBehaviour behaviour)
					s_behaviours.Remove(behaviour);
			}
			foreach (Transform child in asset.transform.m_children)
				MakeAsset(child.gameObject);
		}

		// Host side: a new session, with the clock, preferences and input at their start.
		public static void Reset()
		{
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			PlayerPrefs.s_values.Clear();
			Input.s_held.Clear();
			Input.mouseMotion = new Vector2();
			AudioListener.volume = 1;
			quitting = false;
		}

		// Host side: clears the scene and builds the level; its objects wake at once.
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in s_objects)
				go.m_destroyed = true;
			s_objects.Clear();
			s_behaviours.Clear();
			s_routines.Clear();
			s_toDestroy.Clear();
			s_nextLevel = null;
			s_building = true;
			s_levels[name]();
			s_building = false;
			loadedLevel = name;
			foreach (GameObject go in s_objects.ToArray())
				Awaken(go);
		}

		// Host side: one frame. Pending Starts, then Updates, coroutines, rendering, and at its end
		// the destroyed objects and a requested level.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			for (int i = 0; i < s_behaviours.Count; i++)
			{
				MonoBehaviour behaviour = s_behaviours[i];
				if (behaviour.m_awoken && !behaviour.m_started && behaviour.isActiveAndEnabled)
				{
					behaviour.m_started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
			{
				if (behaviour.m_started && behaviour.isActiveAndEnabled)
					Send(behaviour, "Update");
			}
			foreach (Routine routine in s_routines.ToArray())
			{
				if (Time.time >= routine.resumeAt)
					Advance(routine);
			}
			foreach (Camera camera in Object.FindObjectsOfType<Camera>())
			{
				foreach (Component component in camera.gameObject.m_components.ToArray())
				{
					if (camera.enabled && component is MonoBehaviour effect && effect.enabled)
						Send(effect, "OnRenderImage", null, null);
				}
			}

			foreach (GameObject go in s_toDestroy)
				Remove(go);
			s_toDestroy.Clear();
			if (s_nextLevel != null)
				LoadLevel(s_nextLevel);
		}

		// Calls a message method, public or not, where the component has one.
		internal static void Send(Component target, string method, params object[] arguments)
		{
			Type type = target.GetType();
			if (!s_methods.TryGetValue((type, method), out MethodInfo info))
			{
				info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				s_methods[(type, method)] = info;
			}
			info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
		}

		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = go;
			go.m_components.Add(component);
			if (component is MonoBehaviour behaviour && go.m_inScene)
				s_behaviours.Add(behaviour);
			if (wake)
				Awaken(go);
			return component;
		}

		// Awake for the behaviours that come alive in the scene, children included.
		internal static void Awaken(GameObject go)
		{
			if (s_building || !go.m_inScene || !go.activeInHierarchy)
				return;
			foreach (Component component in go.m_components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.m_awoken)
				{
					behaviour.m_awoken = true;
					Send(behaviour, "Awake");
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				Awaken(child.gameObject);
		}

		// A deep copy whose references into the copied hierarchy point at the copies.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component source && !(source is Transform))
					CopyFields(source, (Component)pair.Value, copies);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Awaken(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(original.name) { m_active = original.m_active };
			copy.transform.parent = parent;
			copy.transform.m_localPosition = original.transform.m_localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.m_components)
			{
				if (!(component is Transform))
					copies[component] = AddComponent(copy, component.GetType(), false);
			}
			foreach (Transform child in original.transform.m_children)
				CopyTree(child.gameObject, copy.transform, copies);
			return copy;
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> copies)
		{
			Type type = source.GetType();
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!field.IsInitOnly)
					field.SetValue(copy, CopyValue(field.GetValue(source), copies));
			}
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (property.SetMethod != null && property.SetMethod.IsPublic && property.DeclaringType != typeof(Object) && property.DeclaringType != typeof(Component))
					property.SetValue(copy, CopyValue(property.GetValue(source), copies));
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			if (value is Object reference && copies.TryGetValue(reference, out Object copy))
				return copy;
			if (value is Object[] references)
			{
				var array = (Object[])references.Clone();
				for (int i = 0; i < array.Length; i++)
					array[i] = (Object)CopyValue(array[i], copies);
				return array;
			}
			return value;
		}

		internal static void Destroy(Object obj)
		{
			if (obj is GameObject go && !go.m_destroyed)
				s_toDestroy.Add(go);
		}

		static void Remove(GameObject go)
		{
			go.m_destroyed = true;
			go.transform.parent?.m_children.Remove(go.transform);
			s_objects.Remove(go);
			foreach (Component component in go.m_components)
			{
				if (component is MonoBehaviour behaviour)
					s_behaviours.Remove(behaviour);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
				Remove(child.gameObject);
		}

		// Runs to the first yield at once; resumes after a WaitForSeconds in game time.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) => Advance(new Routine { owner = owner, body = body });

		static void Advance(Routine routine)
		{
			s_routines.Remove(routine);
			if (routine.owner.gameObject.m_destroyed || !routine.body.MoveNext())
				return;
			routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.m_seconds : 0);
			s_routines.Add(routine);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) => Engine.s_nextLevel = name;

		public static void Quit() => Engine.quitting = true;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		// Host side: registers an asset under its name; a GameObject leaves the scene.
		public static void Register(string name, Object asset)
		{
			if (asset is GameObject go)
				Engine.MakeAsset(go);
			s_assets[name] = asset;
		}

		public static T Load<T>(string name) where T : Object => s_assets.TryGetValue(name, out Object asset) ? asset as T : null;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		static T Get<T>(string key, T missing) => s_values.TryGetValue(key, out object value) && value is T found ? found : missing;

		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static int GetInt(string key) => Get(key, 0);
		public static string GetString(string key) => Get(key, "");
		public static void SetFloat(string key, float value) => s_values[key] = value;
		public static void SetInt(string key, int value) => s_values[key] = value;
		public static void SetString(string key, string value) => s_values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Screen
	{
		public static bool lockCursor;
	}

	public enum KeyCode
	{
		A, D, E, F, H, L, Q, R, S, V, W, F1, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse1
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

		// Host side: the mouse motion of each frame.
		public static Vector2 mouseMotion;

		// Host side: holds or lets go a key or mouse button.
		public static void SetKey(KeyCode key, bool held)
		{
			if (held)
				s_held.Add(key);
			else
				s_held.Remove(key);
		}

		public static bool GetKey(KeyCode key) => s_held.Contains(key);

		public static float GetAxis(string axis) => axis == "Mouse X" ? mouseMotion.x : axis == "Mouse Y" ? mouseMotion.y : 0;
	}
}
