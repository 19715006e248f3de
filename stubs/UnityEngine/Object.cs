// Stand-in for the Unity engine: objects, game objects and components, with Unity's null rule and
// Instantiate's copy of a whole object tree. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: objects equal null and test false once destroyed, game
	/// objects add their own Transform when built, and destroying, cloning, finding, activating and
	/// messaging are handed to Engine.
	/// </summary>
	public class Object
	{
		static int nextId = 1;
		string objectName = "";
		internal bool isDestroyed;
		readonly int id = nextId++;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID()
		{
			return id;
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// A destroyed object equals null and is false.
		static bool IsNull(Object theObject)
		{
			return ReferenceEquals(theObject, null) || theObject.isDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			Object theOther = other as Object;
			return (other == null || theOther != null) && this == theOther;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public static implicit operator bool(Object theObject)
		{
			return !IsNull(theObject);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
			{
				Engine.ScheduleDestroy(obj, t);
			}
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
			{
				Engine.DestroyNow(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (type == typeof(GameObject))
				{
					found.Add(go);
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
					{
						found.Add(c);
					}
				}
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		internal bool keepOnLoad;
		internal readonly int order = Engine.NextOrder();
		Transform ownTransform;
		/// <summary>
		/// Any string can be set as a tag here; Unity throws when the tag is not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			ownTransform = (Transform)AddComponent(typeof(Transform));
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public bool active
		{
			get { return activeSelf; }
			set { Engine.SetActive(this, value); }
		}

		// As in Unity 3, the children are set before their parent, so the parent's OnEnable finds them active
		public void SetActiveRecursively(bool state)
		{
			List<Transform> tree = ownTransform.Tree();
			tree.Reverse();
			foreach (Transform t in tree)
			{
				t.gameObject.active = state;
			}
		}

		public bool CompareTag(string theTag)
		{
			return tag == theTag;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && c)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T && c).ConvertAll(c => (T)c).ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Transform t in ownTransform.Tree())
			{
				if (t.gameObject.activeSelf)
				{
					found.AddRange(t.gameObject.GetComponents<T>());
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.requiredType) == null)
				{
					AddComponent(r.requiredType);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, false, options, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options, false);
		}

		public void BroadcastMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Engine.Send(this, methodName, null, false, options, true);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.Send(this, methodName, value, true, options, true);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.LiveObjects().FindAll(go => go.tag == tag).ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool enableCalled;
		internal bool started;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public bool CompareTag(string theTag)
		{
			return go.CompareTag(theTag);
		}

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return go.GetComponent(type);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return go.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			go.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			go.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			go.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			go.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			go.BroadcastMessage(methodName);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			go.BroadcastMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			go.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			go.BroadcastMessage(methodName, value, options);
		}

		public Renderer renderer { get { return go.renderer; } }
		public AudioSource audio { get { return go.audio; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Animation animation { get { return go.animation; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { Engine.SetEnabled(this, value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, methodName, null, false), methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this, null);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type requiredType;

		public RequireComponent(Type requiredComponent)
		{
			requiredType = requiredComponent;
		}
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped; in Unity it places the component in the editor's Add Component
		/// menu.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}

	public sealed class SerializeField : Attribute
	{
	}
}
