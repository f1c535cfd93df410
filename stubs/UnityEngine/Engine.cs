// Stand-in for the Unity engine's player loop (not a Unity API): the scene and prefab tables the start fills, frames on a fixed
// simulated step, the messages sent by name, coroutines, invokes, destroying and loading scenes. Headless and deterministic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Simulated seconds a frame.</summary>
		public const float FrameStep = 1f / 30f;

		internal static int exceptionCount;
		internal static bool buildingPrefab;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Action> nextFrame = new List<Action>();
		static int batchDepth;
		static string pendingLevel;
		static bool pendingAdditive;
		static AsyncOperation pendingOperation;

		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
			public bool cancelled;
		}

		/// <summary>Exceptions the game's code has thrown into the engine so far (each was logged).</summary>
		public static int ExceptionCount
		{
			get { return exceptionCount; }
		}

		public static string LoadedScene { get; private set; }

		public static int LoadedSceneIndex { get; private set; }

		/// <summary>Adds a scene to the table: its builder makes the scene's objects and their inspector values.</summary>
		public static void AddScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name))
			{
				sceneNames.Add(name);
			}
			scenes[name] = build;
		}

		/// <summary>Adds a prefab to the table: its builder makes the prefab's root object (kept out of the scene).</summary>
		public static void AddPrefab(string name, Func<GameObject> build)
		{
			prefabBuilders[name] = build;
			prefabs.Remove(name);
		}

		/// <summary>Runs the action at the start of the next frame.</summary>
		public static void NextFrame(Action action)
		{
			nextFrame.Add(action);
		}

		/// <summary>Loads a scene at once, as the player does with the first scene.</summary>
		public static void LoadScene(string name)
		{
			loadLevel(name, false, null);
		}

		/// <summary>Destroys every object (as quitting does), forgets every table, timer and preference read so far, and sets the clock to zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			sceneNames.Clear();
			scenes.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			timers.Clear();
			toDestroy.Clear();
			nextFrame = new List<Action>();
			batchDepth = 0;
			pendingLevel = null;
			pendingOperation = null;
			buildingPrefab = false;
			exceptionCount = 0;
			LoadedScene = "";
			LoadedSceneIndex = -1;
			Time.Reset();
			Random.Reset();
			Input.EndFrame();
			PlayerPrefs.Forget();
		}

		/// <summary>Runs frames until that much unscaled time has passed.</summary>
		public static void Run(float seconds)
		{
			// Frames are simulated rather than timed, unlike Unity's player: each one moves the
			// clock by exactly FrameStep, so Run(1) runs ceil(30 - 0.0001) = 30 frames. The small
			// tolerance keeps a quotient a hair above 30 from adding a 31st frame.
			int frames = (int)Math.Ceiling(seconds / FrameStep - 0.0001);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		/// <summary>One frame: timers, Start, Update, coroutines, LateUpdate, end of frame, destroying and loading.</summary>
		public static void Frame()
		{
			Time.Advance(FrameStep);
			List<Action> actions = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action action in actions)
			{
				guard(action);
			}
			runTimers();
			// Behaviours made later in this frame have not started, so they wait for the next frame's list.
			List<MonoBehaviour> running = behaviours();
			foreach (MonoBehaviour mb in running)
			{
				if (mb.awoken && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					IEnumerator routine = CallMethod(mb, "Start", null, false) as IEnumerator;
					if (routine != null)
					{
						StartCoroutine(mb, routine, null);
					}
				}
			}
			sendToRunning(running, "Update");
			stepCoroutines(false);
			sendToRunning(running, "LateUpdate");
			stepCoroutines(true);
			foreach (Object o in toDestroy.ToArray())
			{
				DestroyNow(o);
			}
			toDestroy.Clear();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				AsyncOperation operation = pendingOperation;
				pendingOperation = null;
				loadLevel(level, pendingAdditive, operation);
			}
			Input.EndFrame();
		}

		/// <summary>Sends a message to every active object, as the player does with OnApplicationPause and OnApplicationQuit.</summary>
		public static void SendToAll(string methodName, object value)
		{
			foreach (GameObject go in SceneObjects())
			{
				Send(go, methodName, value);
			}
		}

		/// <summary>The player quits: OnApplicationQuit to every object, then the preferences are saved.</summary>
		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		internal static void RequestLevel(string name, bool additive, AsyncOperation operation)
		{
			pendingLevel = name;
			pendingAdditive = additive;
			pendingOperation = operation;
		}

		static void loadLevel(string name, bool additive, AsyncOperation operation)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Scene \"" + name + "\" is not in the start's scene table; nothing was loaded.");
				return;
			}
			List<GameObject> survivors = new List<GameObject>();
			if (!additive)
			{
				foreach (GameObject go in SceneObjects())
				{
					if (go.transform.parent != null)
					{
						continue;
					}
					if (go.keptOnLoad)
					{
						survivors.Add(go);
					}
					else
					{
						DestroyNow(go);
					}
				}
				LoadedScene = name;
				LoadedSceneIndex = sceneNames.IndexOf(name);
			}
			Debug.Log("Loaded scene " + name);
			BeginBatch();
			int first = objects.Count;
			scenes[name]();
			wire(objects.GetRange(first, objects.Count - first), false);
			EndBatch();
			// The operation finishes in the same frame as the load, and allowSceneActivation is
			// never read. In Unity an async load spreads over several frames, and with
			// allowSceneActivation false it stays unfinished.
			if (operation != null)
			{
				operation.isDone = true;
			}
			foreach (GameObject go in survivors)
			{
				broadcastTree(go, "OnLevelWasLoaded", sceneNames.IndexOf(name));
			}
		}

		static void broadcastTree(GameObject go, string methodName, object value)
		{
			Send(go, methodName, value);
			foreach (Transform child in go.transform)
			{
				broadcastTree(child.gameObject, methodName, value);
			}
		}

		internal static GameObject Prefab(string name)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(name, out prefab))
			{
				return prefab;
			}
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(name, out build))
			{
				return null;
			}
			bool was = buildingPrefab;
			buildingPrefab = true;
			try
			{
				prefab = build();
				List<GameObject> tree = new List<GameObject>();
				collectTree(prefab, tree);
				wire(tree, true);
			}
			finally
			{
				buildingPrefab = was;
			}
			prefabs[name] = prefab;
			return prefab;
		}

		internal static void Register(GameObject go)
		{
			if (!go.isPrefab)
			{
				objects.Add(go);
			}
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> live = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
			{
				if (!go.destroyed)
				{
					live.Add(go);
				}
			}
			return live;
		}

		static List<MonoBehaviour> behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		static void sendToRunning(List<MonoBehaviour> running, string methodName)
		{
			foreach (MonoBehaviour mb in running)
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					CallMethod(mb, methodName, null, false);
				}
			}
		}

		static void BeginBatch()
		{
			batchDepth++;
		}

		static void EndBatch()
		{
			if (--batchDepth > 0)
			{
				return;
			}
			List<MonoBehaviour> pending = new List<MonoBehaviour>(pendingAwake);
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in pending)
			{
				awaken(mb);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				return;
			}
			if (!isStub(mb.GetType()))
			{
				initSerialized(mb, 0);
			}
			if (mb.gameObject.isPrefab)
			{
				return;
			}
			if (batchDepth > 0)
			{
				pendingAwake.Add(mb);
			}
			else
			{
				awaken(mb);
			}
		}

		static void awaken(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMethod(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.enableSent = true;
				CallMethod(mb, "OnEnable", null, false);
			}
		}

		static void disable(MonoBehaviour mb)
		{
			if (mb.enableSent)
			{
				mb.enableSent = false;
				CallMethod(mb, "OnDisable", null, false);
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (batchDepth > 0 || go.isPrefab)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed)
				{
					continue;
				}
				if (nowActive)
				{
					awaken(mb);
				}
				else
				{
					disable(mb);
					StopCoroutines(mb, co => true);
				}
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf)
				{
					ActivationChanged(child.gameObject, nowActive);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mb.enabled)
			{
				awaken(mb);
			}
			else
			{
				disable(mb);
			}
		}

		internal static void DestroyAtEndOfFrame(Object o)
		{
			if (!toDestroy.Contains(o))
			{
				toDestroy.Add(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				collectTree(go, tree);
				foreach (GameObject member in tree)
				{
					foreach (Component c in member.components.ToArray())
					{
						if (c is MonoBehaviour)
						{
							disable((MonoBehaviour)c);
						}
					}
				}
				foreach (GameObject member in tree)
				{
					foreach (Component c in member.components.ToArray())
					{
						destroyComponent(c);
					}
					member.destroyed = true;
					objects.Remove(member);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				return;
			}
			Component component = o as Component;
			if (component != null && !(component is Transform))
			{
				if (component is MonoBehaviour)
				{
					disable((MonoBehaviour)component);
				}
				destroyComponent(component);
				component.gameObject.components.Remove(component);
				return;
			}
			o.destroyed = true;
		}

		static void collectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform)
			{
				collectTree(child.gameObject, tree);
			}
		}

		static void destroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, co => true);
				CancelInvokes(mb, null);
				if (mb.awoken)
				{
					CallMethod(mb, "OnDestroy", null, false);
				}
			}
			c.destroyed = true;
		}

		// ----- messages by name -----

		static MethodInfo findMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					{
						if (found == null || (found.GetParameters().Length == 0 && m.GetParameters().Length == 1))
						{
							found = m;
						}
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the method of that name on the behaviour, passing the value when it takes one; returns what it returned.</summary>
		internal static object CallMethod(Component target, string name, object value, bool logMissing)
		{
			MethodInfo m = findMethod(target.GetType(), name);
			if (m == null)
			{
				if (logMissing)
				{
					Debug.LogError(target.GetType().Name + " has no method " + name);
				}
				return null;
			}
			return invoke(target, m, value);
		}

		static object invoke(Component target, MethodInfo m, object value)
		{
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = new object[parameters.Length];
			if (parameters.Length == 1)
			{
				args[0] = convert(value, parameters[0].ParameterType);
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		static object convert(object value, Type type)
		{
			if (value == null)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (!type.IsInstanceOfType(value) && value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
			{
				try
				{
					return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
				}
			}
			return value;
		}

		/// <summary>SendMessage: every behaviour of an active object with a method of that name gets it; true when one did.</summary>
		internal static bool Send(GameObject go, string methodName, object value)
		{
			if (!go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					MethodInfo m = findMethod(c.GetType(), methodName);
					if (m != null)
					{
						received = true;
						invoke(c, m, value);
					}
				}
			}
			return received;
		}

		static void guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// ----- invokes and timers -----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (Timer t in timers)
			{
				if (t.owner == (object)owner && (method == null || t.method == method))
				{
					t.cancelled = true;
				}
			}
		}

		static void runTimers()
		{
			foreach (Timer t in timers.ToArray())
			{
				if (t.cancelled || t.at > Time.time)
				{
					continue;
				}
				if (t.owner.destroyed)
				{
					t.cancelled = true;
					continue;
				}
				if (t.repeat > 0f)
				{
					t.at += t.repeat;
				}
				else
				{
					t.cancelled = true;
				}
				CallMethod(t.owner, t.method, null, true);
			}
			timers.RemoveAll(t => t.cancelled);
		}

		// ----- coroutines -----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == (object)owner && which(co))
				{
					co.done = true;
				}
			}
		}

		static void step(Coroutine co)
		{
			co.lastStepFrame = Time.frameCount;
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				co.done = true;
				return;
			}
			object current = co.routine.Current;
			if (current is IEnumerator)
			{
				current = StartCoroutine(co.owner, (IEnumerator)current, null);
			}
			if (current is WaitForSeconds)
			{
				co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			}
			co.waitingFor = current;
		}

		static bool ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitingFor;
			if (w is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (w is Coroutine)
			{
				return ((Coroutine)w).done;
			}
			if (w is WaitForSeconds)
			{
				return Time.time >= co.resumeAt;
			}
			if (w is AsyncOperation)
			{
				return ((AsyncOperation)w).isDone;
			}
			if (w is WWW)
			{
				return ((WWW)w).isDone;
			}
			return co.lastStepFrame < Time.frameCount;
		}

		static void stepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				if (ready(co, endOfFrame))
				{
					step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ----- inspector values: serialized fields, scene wiring and copies -----

		static bool isStub(Type type)
		{
			return type.Assembly == typeof(Engine).Assembly;
		}

		static bool isSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			{
				return false;
			}
			if (f.IsPublic)
			{
				return true;
			}
			foreach (object a in f.GetCustomAttributes(false))
			{
				if (a.GetType().Name == "SerializeField")
				{
					return true;
				}
			}
			return false;
		}

		static IEnumerable<FieldInfo> ownFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					yield return f;
				}
			}
		}

		static bool isSerializableClass(Type type)
		{
			return type.IsClass && !type.IsAbstract && type != typeof(string) && !typeof(Object).IsAssignableFrom(type)
				&& type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type);
		}

		/// <summary>A new serializable value: by its parameterless constructor, else with no constructor run, as Unity makes them.</summary>
		static object newSerializable(Type type)
		{
			return type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
		}

		static bool isList(Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		/// <summary>As Unity does for serialized fields: a null string becomes "", a null array or list an empty one, a null serializable class a new one.</summary>
		static void initSerialized(object target, int depth)
		{
			foreach (FieldInfo f in ownFields(target.GetType()))
			{
				if (!isSerialized(f) || f.GetValue(target) != null)
				{
					continue;
				}
				Type type = f.FieldType;
				if (type == typeof(string))
				{
					f.SetValue(target, "");
				}
				else if (type.IsArray)
				{
					f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (isList(type))
				{
					f.SetValue(target, Activator.CreateInstance(type));
				}
				else if (depth < 6 && isSerializableClass(type))
				{
					object value = newSerializable(type);
					initSerialized(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}

		/// <summary>An inspector reference the table did not set is filled with the scene's (or prefab's) object of that type, or a new one.</summary>
		static void wire(List<GameObject> created, bool inPrefab)
		{
			// Unity leaves an unassigned inspector reference null, but this stub fills it. A
			// GameObject field gets a new child named after the field. A component field gets the
			// first match among the scene's objects (or, for a prefab, its own tree), else a new
			// object carrying that component. Any other Object type with a parameterless
			// constructor gets a new placeholder named after the field.
			for (int i = 0; i < created.Count; i++)
			{
				foreach (Component c in created[i].components.ToArray())
				{
					if (!(c is MonoBehaviour) || isStub(c.GetType()))
					{
						continue;
					}
					foreach (FieldInfo f in ownFields(c.GetType()))
					{
						if (!isSerialized(f) || f.GetValue(c) != null || f.FieldType.IsAbstract || f.FieldType.IsInterface)
						{
							continue;
						}
						Type type = f.FieldType;
						if (type == typeof(GameObject))
						{
							GameObject made = new GameObject(f.Name);
							made.transform.parent = c.transform;
							f.SetValue(c, made);
							created.Add(made);
						}
						else if (typeof(Component).IsAssignableFrom(type))
						{
							Object existing = null;
							foreach (GameObject go in inPrefab ? created : SceneObjects())
							{
								existing = existing ?? go.GetComponent(type);
							}
							if (existing == null)
							{
								GameObject made = new GameObject(f.Name);
								if (inPrefab)
								{
									made.transform.parent = c.transform;
								}
								existing = made.GetComponent(type) ?? made.AddComponent(type);
								created.Add(made);
							}
							f.SetValue(c, existing);
						}
						else if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
						{
							Object placeholder = (Object)Activator.CreateInstance(type);
							placeholder.name = f.Name;
							f.SetValue(c, placeholder);
						}
					}
				}
			}
		}

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject go = original as GameObject;
			Component component = original as Component;
			if (go == null && component == null)
			{
				MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
				Object copy = (Object)memberwise.Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			GameObject source = go ?? component.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool was = buildingPrefab;
			buildingPrefab = false;
			BeginBatch();
			GameObject root;
			try
			{
				root = copyTree(source, parent, map);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						copyFields(pair.Key, pair.Value, map);
					}
				}
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Value is MonoBehaviour)
					{
						ComponentAdded((Component)pair.Value);
					}
				}
			}
			finally
			{
				buildingPrefab = was;
				EndBatch();
			}
			return go != null ? (Object)root : map[component];
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf)
			{
				copy.SetActive(false);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.attach(copy);
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform)
			{
				copyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void copyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool all = isStub(from.GetType());
			foreach (FieldInfo f in ownFields(from.GetType()))
			{
				if (!f.IsStatic && !f.IsLiteral && (all || (isSerialized(f) && serializable(f.FieldType))))
				{
					f.SetValue(to, copyValue(f.GetValue(from), map, all, 0));
				}
			}
			if (from is Behaviour)
			{
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
		}

		static object copyValue(object value, Dictionary<Object, Object> map, bool all, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					copy.SetValue(copyValue(source.GetValue(i), map, all, depth), i);
				}
				return copy;
			}
			if (isList(type))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(copyValue(item, map, all, depth));
				}
				return copy;
			}
			if (depth < 6 && isSerializableClass(type))
			{
				object copy = newSerializable(type);
				foreach (FieldInfo f in ownFields(type))
				{
					if (!f.IsStatic && !f.IsLiteral && isSerialized(f) && serializable(f.FieldType))
					{
						f.SetValue(copy, copyValue(f.GetValue(value), map, all, depth + 1));
					}
				}
				return copy;
			}
			return value;
		}

		/// <summary>Whether Unity keeps a field of this type in a copy: objects, values, strings, arrays and lists, serializable classes.</summary>
		static bool serializable(Type type)
		{
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsArray || isList(type) || isSerializableClass(type);
		}
	}
}
