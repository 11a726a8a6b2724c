// Stand-in for the Unity engine (not Unity's code): the internal world that holds the objects, calls the life-cycle
// messages by reflection, runs Invoke and coroutines, destroys, clones and loads scenes. EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> s_TimedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, MethodInfo> s_MethodCache = new Dictionary<string, MethodInfo>();
		static List<Component> s_Deferred;
		static int s_DeferDepth;
		internal static int s_PendingLevel = -1;
		internal static AsyncOperation s_PendingOperation;

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float repeat;
		}

		#region objects
		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static List<GameObject> LiveObjects()
		{
			List<GameObject> list = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Destroyed)
					list.Add(go);
			}
			return list;
		}

		internal static List<T> LiveComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in s_Components)
			{
				T t = c as T;
				if (t != null && !c.m_Destroyed && c.m_GameObject.activeInHierarchy)
					list.Add(t);
			}
			return list;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform) && go.m_Transform != null)
				return go.m_Transform;
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
				{
					if (t != null && go.GetComponent(t) == null)
						AddComponent(go, t);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			s_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				s_Behaviours.Add(mb);
			if (s_DeferDepth > 0)
				s_Deferred.Add(c);
			else if (go.activeInHierarchy)
				Activate(c);
			return c;
		}

		/// <summary>Awake (once) and OnEnable, for a component whose object is active in the hierarchy.</summary>
		static void Activate(Component c)
		{
			if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				if (!c.m_EngineAwoken)
				{
					c.m_EngineAwoken = true;
					c.EngineAwake();
				}
				Behaviour b = c as Behaviour;
				if (b == null || b.m_Enabled)
					c.EngineEnable();
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				CallMessage(mb, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				c.EngineDisable();
				return;
			}
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				CallMessage(mb, "OnDisable");
			}
		}

		internal static void BeginDefer()
		{
			if (s_DeferDepth++ == 0)
				s_Deferred = new List<Component>();
		}

		internal static void EndDefer()
		{
			if (--s_DeferDepth > 0)
				return;
			List<Component> list = s_Deferred;
			s_Deferred = null;
			foreach (Component c in list)
				Activate(c);
		}

		internal static List<bool> SnapshotActive(GameObject go)
		{
			List<bool> list = new List<bool>();
			foreach (Transform t in go.m_Transform.SelfAndDescendants())
				list.Add(t.m_GameObject.activeInHierarchy);
			return list;
		}

		internal static void ApplyActiveChange(GameObject go, List<bool> before)
		{
			int i = 0;
			foreach (Transform t in go.m_Transform.SelfAndDescendants())
			{
				bool was = i < before.Count && before[i];
				i++;
				GameObject child = t.m_GameObject;
				bool now = child.activeInHierarchy;
				if (was == now)
					continue;
				foreach (Component c in child.m_Components.ToArray())
				{
					if (c.m_Destroyed)
						continue;
					if (now)
					{
						if (s_DeferDepth == 0)
							Activate(c);
					}
					else
					{
						Deactivate(c);
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null)
							StopCoroutines(mb, null, null);
					}
				}
			}
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			if (b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
				return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && !mb.m_Awoken)
				return;
			if (b.m_Enabled)
			{
				if (mb == null)
					b.EngineEnable();
				else if (!mb.m_OnEnableCalled)
				{
					mb.m_OnEnableCalled = true;
					CallMessage(mb, "OnEnable");
				}
			}
			else
				Deactivate(b);
		}
		#endregion

		#region destroy
		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj))
				return;
			if (t > 0.0f)
				s_TimedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!s_PendingDestroy.Contains(obj))
				s_PendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				List<Transform> all = new List<Transform>(go.m_Transform.SelfAndDescendants());
				foreach (Transform t in all)
				{
					foreach (Component c in t.m_GameObject.m_Components.ToArray())
						DestroyComponent(c);
				}
				if (go.m_Transform.m_Parent != null)
					go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
				foreach (Transform t in all)
				{
					t.m_Destroyed = true;
					t.m_GameObject.m_Destroyed = true;
				}
			}
			else if (comp != null)
			{
				// Destroying a Transform is silently ignored here; Unity also leaves the Transform
				// in place but logs an error saying the game object should be destroyed instead.
				if (comp is Transform)
					return;
				DestroyComponent(comp);
				comp.m_GameObject.m_Components.Remove(comp);
			}
			else
				obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed)
				return;
			if (c.m_GameObject.activeInHierarchy)
				Deactivate(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, null, null);
				CancelInvoke(mb, null);
				if (mb.m_Awoken)
					CallMessage(mb, "OnDestroy");
			}
			c.m_Destroyed = true;
		}

		static void FlushDestroyed()
		{
			for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
			{
				if (s_TimedDestroy[i].Key <= Time.time)
				{
					Object o = s_TimedDestroy[i].Value;
					s_TimedDestroy.RemoveAt(i);
					if (!s_PendingDestroy.Contains(o))
						s_PendingDestroy.Add(o);
				}
			}
			while (s_PendingDestroy.Count > 0)
			{
				Object[] list = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			s_Objects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(b => b.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
		}
		#endregion

		#region messages
		static MethodInfo FindMethod(Type type, string name, int arity)
		{
			string key = type.FullName + "|" + name + "|" + arity;
			MethodInfo found;
			if (s_MethodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && (arity < 0 || m.GetParameters().Length == arity))
					{
						found = m;
						break;
					}
				}
			}
			s_MethodCache[key] = found;
			return found;
		}

		/// <summary>Calls a life-cycle message with no argument; an IEnumerator result runs as a coroutine.</summary>
		internal static void CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m == null)
				return;
			object result = Invoke(mb, m, null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(mb, routine, name);
		}

		internal static void CallMessage(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 1);
			if (m == null)
				return;
			object result = Invoke(mb, m, new object[] { Coerce(arg, m.GetParameters()[0].ParameterType) });
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
				StartCoroutine(mb, routine, name);
		}

		/// <summary>Calls a method by name with or without one argument; returns what it returns.</summary>
		internal static object CallMethod(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo m = null;
			if (hasValue)
				m = FindMethod(mb.GetType(), name, 1) ?? FindMethod(mb.GetType(), name, 0);
			else
				m = FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1);
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Coerce(value, ps[0].ParameterType) };
			return Invoke(mb, m, args);
		}

		static object Coerce(object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
				return Convert.ChangeType(value, type);
			if (type.IsEnum)
				return Enum.ToObject(type, value);
			return value;
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.ReportException(e.InnerException ?? e);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				if (FindMethod(mb.GetType(), name, 0) == null && FindMethod(mb.GetType(), name, 1) == null)
					continue;
				received = true;
				object result = CallMethod(mb, name, value, hasValue);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					StartCoroutine(mb, routine, name);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Calls a no-argument message on every behaviour of one object.</summary>
		internal static void SendToObject(GameObject go, string name)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.m_Enabled)
					CallMessage(mb, name);
			}
		}

		/// <summary>Sends a message to every behaviour on an active object, as Unity does for application events.</summary>
		internal static void SendToAll(string name, object arg, bool hasArg)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
					continue;
				if (hasArg)
					CallMessage(mb, name, arg);
				else
					CallMessage(mb, name);
			}
		}
		#endregion

		#region invoke and coroutines
		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			s_Invokes.RemoveAll(e => e.owner == (object)mb && (method == null || e.method == method));
		}

		static void RunInvokes()
		{
			InvokeEntry[] due = s_Invokes.FindAll(e => e.due <= Time.time).ToArray();
			Array.Sort(due, (a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in due)
			{
				if (!s_Invokes.Contains(e))
					continue;
				if (e.owner.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (e.repeat > 0.0f)
					e.due += e.repeat;
				else
					s_Invokes.Remove(e);
				if (e.owner.m_GameObject.activeInHierarchy)
					CallMethod(e.owner, e.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			Coroutine c = new Coroutine(mb, routine, methodName);
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				c.m_Done = true;
				return c;
			}
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, string methodName, IEnumerator routine)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Owner != (object)mb)
					continue;
				if (methodName != null && c.m_MethodName != methodName)
					continue;
				if (routine != null && !c.m_Stack.Contains(routine))
					continue;
				c.m_Done = true;
			}
		}

		static void Advance(Coroutine c)
		{
			c.m_Waiting = null;
			while (c.m_Stack.Count > 0 && !c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.ReportException(e);
					c.m_Done = true;
					return;
				}
				if (!more)
				{
					c.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				WaitForSeconds wait = y as WaitForSeconds;
				if (wait != null)
					c.m_WaitUntil = Time.time + wait.m_Seconds;
				c.m_Waiting = y ?? s_NextFrame;
				c.m_ResumeFrame = Time.frameCount + 1;
				return;
			}
			c.m_Done = true;
		}

		static readonly object s_NextFrame = new object();

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Waiting;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (w is WaitForSeconds)
				return Time.time >= c.m_WaitUntil;
			Coroutine other = w as Coroutine;
			if (other != null)
				return other.m_Done;
			AsyncOperation op = w as AsyncOperation;
			if (op != null)
				return op.isDone;
			return Time.frameCount >= c.m_ResumeFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || !Ready(c, endOfFrame))
					continue;
				Advance(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
		#endregion

		#region frame
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>(s_Behaviours.Count);
			foreach (MonoBehaviour mb in s_Behaviours)
			{
				if (!mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
					list.Add(mb);
			}
			return list;
		}

		static void CallOnRunning(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.m_Destroyed && mb.m_Enabled && mb.m_Started && mb.m_GameObject.activeInHierarchy)
					CallMessage(mb, message);
			}
		}

		internal static void Step(float deltaTime)
		{
			Time.BeginFrame(deltaTime);

			foreach (MonoBehaviour mb in Running())
			{
				if (!mb.m_Started && !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject.activeInHierarchy)
				{
					mb.m_Started = true;
					CallMessage(mb, "Start");
				}
			}

			while (Time.BeginFixedStep())
			{
				CallOnRunning(Running(), "FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.EndFixedStep();
			}

			Input.SendMouseEvents();
			CallOnRunning(Running(), "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (Component c in s_Components.ToArray())
			{
				if (!c.m_Destroyed && c.m_GameObject.activeInHierarchy)
					c.EngineUpdate();
			}
			CallOnRunning(Running(), "LateUpdate");
			Camera.RenderAll();
			RunCoroutines(true);
			FlushDestroyed();
			if (s_PendingLevel >= 0)
			{
				int level = s_PendingLevel;
				AsyncOperation op = s_PendingOperation;
				s_PendingLevel = -1;
				s_PendingOperation = null;
				LoadLevel(level);
				if (op != null)
					op.m_IsDone = true;
			}
			Input.EndFrame();
		}

		/// <summary>As in Unity, a level loads at the end of the frame, not during the call.</summary>
		internal static void RequestLoad(int index, AsyncOperation op)
		{
			s_PendingLevel = index;
			s_PendingOperation = op;
		}

		internal static void LoadLevel(int index)
		{
			string name = EngineHost.SceneName(index);
			foreach (GameObject go in LiveObjects())
			{
				if (go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			s_PendingDestroy.RemoveAll(o => o.m_Destroyed);
			s_TimedDestroy.RemoveAll(p => p.Value.m_Destroyed);
			FlushDestroyed();
			Application.s_LoadedLevel = index;
			Application.s_LoadedLevelName = name;
			Time.OnLevelLoaded();
			BeginDefer();
			try
			{
				EngineHost.BuildScene(name);
			}
			finally
			{
				EndDefer();
			}
			SendToAll("OnLevelWasLoaded", index, true);
		}
		#endregion

		#region clone
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject sourceRoot = original as GameObject;
			if (sourceRoot == null && original is Component)
				sourceRoot = ((Component)original).m_GameObject;
			if (sourceRoot == null)
			{
				Object asset = (Object)Activator.CreateInstance(original.GetType(), true);
				// With all set, every instance field of an asset is copied, private and
				// non-serialized ones included. Unity clones through its serializer, so in Unity
				// only serialized fields carry over to the copy.
				CopyFields(original, asset, new Dictionary<Object, Object>(), true);
				asset.name = original.name + "(Clone)";
				asset.EngineCloned();
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginDefer();
			try
			{
				GameObject root = CloneObject(sourceRoot, null, map);
				root.name = sourceRoot.name + "(Clone)";
				Transform rt = root.m_Transform;
				rt.localPosition = position ?? sourceRoot.m_Transform.position;
				rt.localRotation = rotation ?? sourceRoot.m_Transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						CopyFields(pair.Key, pair.Value, map, false);
						pair.Value.EngineCloned();
					}
				}
			}
			finally
			{
				EndDefer();
			}
			return map[original];
		}

		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			Transform st = source.m_Transform, ct = copy.m_Transform;
			map[st] = ct;
			if (parent != null)
			{
				ct.m_Parent = parent;
				parent.m_Children.Add(ct);
			}
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				map[c] = AddComponent(copy, c.GetType());
			}
			foreach (Transform child in st.m_Children)
				CloneObject(child.m_GameObject, ct, map);
			return copy;
		}

		static readonly Type[] s_EngineBases = { typeof(Component), typeof(MonoBehaviour), typeof(Transform) };

		/// <summary>Copies what Unity would serialise: the engine's own component state, and a script's public or
		/// [SerializeField] fields, with references into the cloned hierarchy pointing at the clone.</summary>
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				if (Array.IndexOf(s_EngineBases, t) >= 0)
					continue;
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!all && !engineType && !IsSerialized(f))
						continue;
					if (f.IsInitOnly)
						continue;
					f.SetValue(target, Remap(f.GetValue(source), map, 0));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsLiteral)
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
				return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return IsSerializableType(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(type.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
				return false;
			if (type.Assembly == typeof(Object).Assembly)
				return true;
			return type.IsSerializable;
		}

		static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a serializable class type stays null in the copy here. Unity's
			// serializer does not keep null for such custom classes and gives the clone a new
			// default instance instead.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return value;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (depth > 7)
				return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(Remap(item, map, depth + 1));
				return list;
			}
			if (type.IsValueType || type.Assembly == typeof(Object).Assembly || !type.IsSerializable)
				return value;
			object clone = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(f) && !f.IsInitOnly)
						f.SetValue(clone, Remap(f.GetValue(value), map, depth + 1));
				}
			}
			return clone;
		}
		#endregion

		/// <summary>Destroys every object and forgets all state, for a fresh start (tests).</summary>
		internal static void Reset()
		{
			foreach (GameObject go in LiveObjects())
			{
				if (go.m_Transform.m_Parent == null)
					DestroyNow(go);
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			s_TimedDestroy.Clear();
			s_PendingLevel = -1;
			s_PendingOperation = null;
			s_DeferDepth = 0;
			s_Deferred = null;
		}
	}
}
