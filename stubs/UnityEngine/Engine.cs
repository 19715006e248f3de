// Stand-in for the Unity engine: the frame loop, lifecycle calls, messages, coroutines and scene loads.
// Engine is this stand-in's own face to the host: it registers scenes, prefabs and resources and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static int deferring;
		static int nextOrder;
		static string pendingLevel;

		/// <summary>Where the lines of Debug.Log, sounds, texts and external calls go.</summary>
		public static TextWriter Out = Console.Out;

		/// <summary>Exceptions thrown by scripts, which are logged and passed over as Unity does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public const float FrameTime = 1f / 60f;

		internal static int NextOrder()
		{
			return nextOrder++;
		}

		internal static void Print(string line)
		{
			Out.WriteLine(line);
		}

		/// <summary>Registers the builder of a scene that Application.LoadLevel may load.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
			{
				sceneOrder.Add(name);
			}
			scenes[name] = build;
		}

		/// <summary>Registers an object that Resources.Load returns for the path.</summary>
		public static void RegisterResource(string path, Object resource)
		{
			resources[path] = resource;
		}

		/// <summary>Takes an object tree out of the scene: it gets no calls and serves Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in go.transform.Tree())
			{
				t.gameObject.isPrefab = true;
				objects.Remove(t.gameObject);
				pendingAwake.RemoveAll(c => c.go == t.gameObject);
			}
			return go;
		}

		/// <summary>Clears every object, scene, resource, coroutine, pref and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.isDestroyed && go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			pendingDestroys.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			resources.Clear();
			Exceptions.Clear();
			deferring = 0;
			pendingLevel = null;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}

		/// <summary>Loads a scene at once, as the first scene of a run.</summary>
		public static void LoadScene(string name)
		{
			pendingLevel = name;
			FinishLoad();
		}

		/// <summary>Runs frames.</summary>
		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		/// <summary>Runs one frame of 1/60 s, scaled by Time.timeScale.</summary>
		public static void Step()
		{
			Time.Advance();
			Input.Advance();
			RunStarts();
			// FixedUpdate and the physics step run exactly once per frame, and not at all while
			// timeScale is zero. Unity runs them on their own fixed timestep, so one of its frames
			// may hold none or several.
			if (Time.timeScale > 0)
			{
				CallAll("FixedUpdate");
				Physics.Step();
			}
			Input.SendMouseEvents();
			CallAll("Update");
			RunCoroutines();
			CallAll("LateUpdate");
			RunDestroys();
			FinishLoad();
		}

		internal static List<GameObject> LiveObjects()
		{
			return objects.FindAll(go => go.activeSelf && !go.isDestroyed);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static bool IsLive(GameObject go)
		{
			return go.activeSelf && !go.isDestroyed && !go.isPrefab;
		}

		// Unity's scene load order: all objects exist, then each is awoken.
		internal static void Defer()
		{
			deferring++;
		}

		internal static void Flush()
		{
			if (--deferring > 0)
			{
				return;
			}
			while (pendingAwake.Count > 0)
			{
				Component c = pendingAwake[0];
				pendingAwake.RemoveAt(0);
				Awaken(c);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (deferring > 0)
			{
				pendingAwake.Add(c);
			}
			else
			{
				Awaken(c);
			}
		}

		static void Awaken(Component c)
		{
			if (c.isDestroyed || !IsLive(c.go))
			{
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null, false);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.isEnabled && !c.enableCalled && !c.isDestroyed && IsLive(c.go))
			{
				c.enableCalled = true;
				Call(c, "OnEnable", null, false);
			}
		}

		static void Disable(Component c)
		{
			if (c.enableCalled)
			{
				c.enableCalled = false;
				Call(c, "OnDisable", null, false);
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelf == value)
			{
				return;
			}
			go.activeSelf = value;
			if (go.isPrefab || go.isDestroyed)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (value)
				{
					if (deferring == 0 || c.awoken)
					{
						Awaken(c);
					}
				}
				else
				{
					Disable(c);
				}
			}
			if (!value)
			{
				coroutines.RemoveAll(r => r.owner.go == go);
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.isEnabled == value)
			{
				return;
			}
			b.isEnabled = value;
			if (!b.awoken)
			{
				return;
			}
			if (value)
			{
				Awaken(b);
			}
			else
			{
				Disable(b);
			}
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (GameObject go in objects.ToArray())
				{
					foreach (Component c in go.components.ToArray())
					{
						Behaviour b = c as Behaviour;
						if (b != null && b.awoken && !b.started && b.isEnabled && IsLive(go) && !b.isDestroyed)
						{
							b.started = true;
							any = true;
							Call(b, "Start", null, false);
						}
					}
				}
			}
		}

		static void CallAll(string methodName)
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.started && b.isEnabled && IsLive(go) && !b.isDestroyed)
					{
						Call(b, methodName, null, false);
					}
				}
			}
		}

		// Sends a message to the live components of an object, or of its whole tree.
		internal static void Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			foreach (Transform t in broadcast ? go.transform.Tree() : new List<Transform> { go.transform })
			{
				if (!IsLive(t.gameObject))
				{
					continue;
				}
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (!c.isDestroyed && Find(c.GetType(), methodName, hasValue) != null)
					{
						received = true;
						Call(c, methodName, value, hasValue);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("Nothing on " + go.name + " takes the message " + methodName + ".");
			}
		}

		// The first method of that name from the class up through its bases, with or without the one argument.
		static MethodInfo Find(Type type, string methodName, bool hasValue)
		{
			string key = type.FullName + "." + methodName + (hasValue ? "/1" : "/0");
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo withNone = null;
				MethodInfo withOne = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName)
					{
						continue;
					}
					int count = m.GetParameters().Length;
					if (count == 0)
					{
						withNone = m;
					}
					else if (count == 1)
					{
						withOne = m;
					}
				}
				found = hasValue ? (withOne ?? withNone) : (withNone ?? withOne);
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a method by name on a component; a coroutine it returns is started.</summary>
		internal static void Call(Component c, string methodName, object value, bool hasValue)
		{
			IEnumerator routine = Invoke(c, methodName, value, hasValue) as IEnumerator;
			// Any method that reaches this point and returns an enumerator is started as a
			// coroutine, including Update, FixedUpdate and LateUpdate, so such a method would
			// start a new coroutine every frame. Unity does not run those three as coroutines.
			if (routine != null && c is MonoBehaviour)
			{
				StartCoroutine((MonoBehaviour)c, routine, methodName);
			}
		}

		internal static object Invoke(Component c, string methodName, object value, bool hasValue)
		{
			MethodInfo m = Find(c.GetType(), methodName, hasValue);
			if (m == null)
			{
				return null;
			}
			try
			{
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { ArgumentFor(m.GetParameters()[0].ParameterType, value) };
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Exceptions.Add(e.InnerException);
				Print("Exception in " + c.GetType().Name + "." + methodName + ": " + e.InnerException);
				return null;
			}
		}

		static object ArgumentFor(Type type, object value)
		{
			if (value == null && type.IsValueType)
			{
				return Activator.CreateInstance(type);
			}
			if (value != null && !type.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
			{
				return Convert.ChangeType(value, type);
			}
			return value;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			if (routine == null)
			{
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			// A coroutine runs at once up to its first yield.
			Resume(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines.FindAll(r => r.owner == (object)owner && (methodName == null || r.methodName == methodName)))
			{
				c.done = true;
			}
			coroutines.RemoveAll(r => r.done);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.Ready())
				{
					Resume(c);
				}
			}
			coroutines.RemoveAll(r => r.done);
		}

		static void Resume(Coroutine c)
		{
			while (true)
			{
				if (c.done || c.owner.isDestroyed || !IsLive(c.owner.go))
				{
					c.done = true;
					return;
				}
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Exceptions.Add(e);
					Print("Exception in coroutine " + c.owner.GetType().Name + "." + c.methodName + ": " + e);
					c.done = true;
					return;
				}
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
					{
						c.done = true;
						return;
					}
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator)
				{
					c.stack.Push((IEnumerator)yielded);
					continue;
				}
				c.wait = yielded;
				c.waitStart = Time.time;
				c.waitFrame = Time.frameCount;
				return;
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> pair in pendingDestroys.ToArray())
			{
				if (pair.Value <= Time.time + 0.0001f)
				{
					pendingDestroys.Remove(pair);
					if (pair.Key)
					{
						DestroyNow(pair.Key);
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<Transform> tree = go.transform.Tree();
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						Disable(c);
					}
				}
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject.components.ToArray())
					{
						if (c.awoken)
						{
							Call(c, "OnDestroy", null, false);
						}
						c.isDestroyed = true;
					}
					t.gameObject.isDestroyed = true;
					objects.Remove(t.gameObject);
					coroutines.RemoveAll(r => r.owner.go == t.gameObject);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				return;
			}
			Component component = obj as Component;
			if (component != null)
			{
				// Destroying a Transform is passed over silently here. Unity logs an error and
				// leaves the Transform in place.
				if (component is Transform)
				{
					return;
				}
				Disable(component);
				if (component.awoken)
				{
					Call(component, "OnDestroy", null, false);
				}
				component.isDestroyed = true;
				component.go.components.Remove(component);
				coroutines.RemoveAll(r => r.owner == (object)component);
				return;
			}
			obj.isDestroyed = true;
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}

		static void FinishLoad()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string name = pendingLevel;
			pendingLevel = null;
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("No scene is built under the name '" + name + "'.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.isDestroyed && go.transform.parent == null && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			pendingDestroys.RemoveAll(p => !p.Key);
			Print("Loaded level: " + name);
			Application.loadedLevelName = name;
			// The index is the scene's place in the order in which RegisterScene first saw its
			// name. Unity takes the index from its build settings list.
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Defer();
			try
			{
				build();
			}
			finally
			{
				Flush();
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (IsLive(go))
				{
					Send(go, "OnLevelWasLoaded", Application.loadedLevel, true, SendMessageOptions.DontRequireReceiver, false);
				}
			}
		}

		// Instantiate: copies a tree with its components and serialized fields; references inside the
		// tree point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!(original is GameObject) && !(original is Component))
			{
				// An asset such as a Material is copied as it is
				return original.Copy();
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			Defer();
			GameObject copy;
			try
			{
				List<Transform> tree = source.transform.Tree();
				foreach (Transform t in tree)
				{
					GameObject from = t.gameObject;
					GameObject to = new GameObject(from == source ? from.name + "(Clone)" : from.name);
					to.tag = from.tag;
					to.layer = from.layer;
					to.activeSelf = from.activeSelf;
					map[from] = to;
					map[from.transform] = to.transform;
					foreach (Component c in from.components)
					{
						if (!(c is Transform))
						{
							Component made = (Component)Activator.CreateInstance(c.GetType(), true);
							made.go = to;
							to.components.Add(made);
							map[c] = made;
						}
					}
				}
				foreach (Transform t in tree)
				{
					Transform to = (Transform)map[t];
					if (t != source.transform)
					{
						to.parent = (Transform)map[t.parent];
					}
					to.localPos = t.localPos;
					to.localRot = t.localRot;
					to.localScl = t.localScl;
					foreach (Component c in t.gameObject.components)
					{
						if (!(c is Transform))
						{
							CopyFields(c, (Component)map[c], map);
						}
					}
				}
				copy = (GameObject)map[source];
				if (position.HasValue)
				{
					copy.transform.position = position.Value;
					copy.transform.rotation = rotation.Value;
				}
				foreach (Transform t in tree)
				{
					foreach (Component c in ((GameObject)map[t.gameObject]).components)
					{
						pendingAwake.Add(c);
					}
				}
			}
			finally
			{
				Flush();
			}
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineType || Serialized(f))
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour)
			{
				((Behaviour)to).isEnabled = ((Behaviour)from).isEnabled;
			}
		}

		static bool Serialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			Type type = value.GetType();
			if (value is Object || type.IsPrimitive || type.IsEnum || value is string || type.IsValueType || value is Delegate)
			{
				return value;
			}
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			// Every field of such an object is copied, private and NonSerialized ones too. Unity
			// copies only the fields its serializer keeps, so the others stay as the copy's
			// constructor left them.
			if (type.IsSerializable && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object copy = Activator.CreateInstance(type, true);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					f.SetValue(copy, CopyValue(f.GetValue(value), map));
				}
				return copy;
			}
			// Any other reference, such as a Dictionary or a class not marked Serializable, is
			// shared with the original. Unity does not serialize such fields, so its copy keeps
			// what the copy's own field initializers made.
			return value;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal bool done;
		internal object wait;
		internal float waitStart;
		internal int waitFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.methodName = methodName;
			if (routine != null)
			{
				stack.Push(routine);
			}
		}

		// WaitForSeconds counts scaled time; a yielded coroutine is waited for; anything else waits a frame.
		internal bool Ready()
		{
			if (waitFrame >= Time.frameCount)
			{
				return false;
			}
			WaitForSeconds seconds = wait as WaitForSeconds;
			if (seconds != null)
			{
				return Time.time - waitStart >= seconds.seconds - 0.0001f;
			}
			Coroutine inner = wait as Coroutine;
			if (inner != null)
			{
				return inner.done;
			}
			return true;
		}
	}
}
