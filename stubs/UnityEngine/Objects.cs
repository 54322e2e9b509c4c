// Stand-in for the engine's (UnityEngine) object model: objects, components, transforms and
// behaviours, with only the members the game's scripts call. The frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Casts the original to GameObject, so any other Object throws here, while Unity can clone
		/// any Object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone((GameObject)original, position, rotation);

		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object found in FindObjectsOfType<Object>())
			{
				if (type.IsInstanceOfType(found))
					return found;
			}
			return null;
		}

		// Active objects of the loaded scene and their components; assets never.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Engine.s_objects)
			{
				if (!go.activeInHierarchy)
					continue;
				if (go is T self)
					found.Add(self);
				foreach (Component component in go.m_components)
				{
					if (component is T match)
						found.Add(match);
				}
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_destroyed;
		internal bool m_active = true;
		internal bool m_inScene = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			m_components.Add(transform);
			Engine.s_objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf => m_active;

		public bool activeInHierarchy => m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			m_active = value;
			if (value)
				Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T), true);

		public T GetComponent<T>()
		{
			foreach (Component component in m_components)
			{
				if (component is T match)
					return match;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy)
			{
				foreach (Component component in m_components)
				{
					if (component is T match)
						found.Add(match);
				}
				foreach (Transform child in transform.m_children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		/// <summary>
		/// Compares the whole name only; Unity treats a name containing / as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.s_objects.Find(go => go.name == name && go.activeInHierarchy);

		public void SendMessage(string methodName)
		{
			foreach (Component component in m_components.ToArray())
				Engine.Send(component, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		Transform m_parent;

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * m_localPosition;
			set => m_localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position);
		}

		public Quaternion rotation
		{
			get => m_parent == null ? localRotation : m_parent.rotation * localRotation;
			set => localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}

		// The world rotation as the degrees that Quaternion.Euler takes (-180 to 180).
		public Vector3 eulerAngles
		{
			// Unity reports these angles from 0 to 360 instead.
			get
			{
				Quaternion q = rotation;
				const double toDegrees = 180 / Math.PI;
				double x = Math.Asin(Mathf.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
				double y = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y));
				double z = Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3((float)(x * toDegrees), (float)(y * toDegrees), (float)(z * toDegrees));
			}
		}

		// Keeps the world position and rotation.
		public Transform parent
		{
			get => m_parent;
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				m_parent?.m_children.Remove(this);
				m_parent = value;
				m_parent?.m_children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Transform root => m_parent == null ? this : m_parent.root;

		public int childCount => m_children.Count;

		public Transform GetChild(int index) => m_children[index];

		/// <summary>
		/// Searches direct children by exact name only; Unity's lookup also follows /-separated
		/// paths.
		/// </summary>
		public Transform FindChild(string name) => m_children.Find(child => child.name == name);
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag here: setting it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine handle.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
