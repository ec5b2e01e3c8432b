// Stand-in for the Unity 4 player loop: the one static world of objects, their messages
// (Awake, OnEnable, Start, Update, coroutines, LateUpdate, OnGUI, OnDisable, OnDestroy),
// end-of-frame Destroy, Instantiate and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly List<Exception> Errors = new List<Exception>();
		internal static bool Loading;
		internal static int Frame;
		internal static int PendingLevel = -1;

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo cached))
				return cached;
			MethodInfo found = null;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name)
					{
						found = m;
						break;
					}
				}
			}
			s_Methods[(type, name)] = found;
			return found;
		}

		internal static void Send(Behaviour behaviour, string message, params object[] args)
		{
			if (!(behaviour is MonoBehaviour))
				return;
			MethodInfo method = FindMethod(behaviour.GetType(), message);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator routine)
					StartCoroutine((MonoBehaviour)behaviour, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine(e);
		}

		// Awake once, then OnEnable: for a behaviour that has just become active.
		internal static void Activate(Behaviour behaviour)
		{
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
				Send(behaviour, "OnEnable");
		}

		internal static void Walk(GameObject root, Func<GameObject, bool> visit)
		{
			if (!visit(root))
				return;
			foreach (Transform child in new List<Transform>(root.transform.m_Children))
				Walk(child.gameObject, visit);
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			if (Loading || wasActive == go.activeInHierarchy)
				return;
			bool nowActive = !wasActive;
			Walk(go, o =>
			{
				if (!ReferenceEquals(o, go) && !o.m_Active)
					return false;
				foreach (Component c in new List<Component>(o.m_Components))
				{
					if (!(c is Behaviour b))
						continue;
					if (nowActive)
						Activate(b);
					else
					{
						StopCoroutines(b);
						if (b.m_Awoken && b.enabled)
							Send(b, "OnDisable");
					}
				}
				return true;
			});
		}

		internal static void AwakenScene()
		{
			foreach (GameObject go in new List<GameObject>(Objects))
			{
				if (go.transform.m_Parent is null && go.activeInHierarchy)
					ActivationChanged(go, false);
			}
		}

		internal static void LoadScene(int index)
		{
			foreach (GameObject go in new List<GameObject>(Objects))
			{
				if (go.transform.m_Parent is null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			Loading = true;
			try
			{
				Scenes[index]();
			}
			finally
			{
				Loading = false;
			}
			AwakenScene();
		}

		// ---- Destroy ----

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.m_Destroyed)
				return;
			if (Loading)
				DestroyNow(obj);
			else if (!s_DestroyQueue.Contains(obj))
				s_DestroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			if (obj is GameObject go)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform child in new List<Transform>(go.transform.m_Children))
					DestroyNow(child.gameObject);
				foreach (Component c in new List<Component>(go.m_Components))
					DestroyComponent(c, active);
				go.m_Destroyed = true;
				if (!(go.transform.m_Parent is null))
					go.transform.m_Parent.m_Children.Remove(go.transform);
				Objects.Remove(go);
			}
			else if (obj is Component component && !(obj is Transform))
			{
				DestroyComponent(component, component.gameObject.activeInHierarchy);
				component.gameObject.m_Components.Remove(component);
			}
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is Behaviour b)
			{
				StopCoroutines(b);
				if (active && b.m_Awoken && b.enabled)
					Send(b, "OnDisable");
				if (b.m_Awoken)
					Send(b, "OnDestroy");
			}
			c.m_Destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = Loading;
			Loading = true;
			GameObject clone = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			}
			Loading = wasLoading;
			clone.name = source.name + "(Clone)";
			if (!Loading && clone.activeInHierarchy)
				ActivationChanged(clone, false);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_Active = source.m_Active;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = parent is null ? source.transform.position : source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			if (!(parent is null))
			{
				go.transform.m_Parent = parent;
				parent.m_Children.Add(go.transform);
			}
			foreach (Component c in source.m_Components)
			{
				if (c is Transform)
					continue;
				map[c] = go.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.m_Children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// Unity's serialisation: the engine's own components keep all their state; a script keeps
		// its public (or [SerializeField]) fields of serialisable types; references into the cloned
		// hierarchy point at the clones.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(World).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (t.Assembly != engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (t.Assembly != engine && !IsSerialisable(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool IsSerialisable(Type type)
		{
			if (type.IsArray)
				return IsSerialisable(type.GetElementType());
			// Lists and classes marked [Serializable] don't count here, so such fields of a clone
			// keep their initial values, whereas Unity copies them.
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
				|| (type.IsValueType && type.Namespace == "UnityEngine");
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is Array values)
				return values.Clone();
			return value;
		}

		// ---- Coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"));
				return null;
			}
			Coroutine co = new Coroutine(owner, routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine co in s_Coroutines)
			{
				if (ReferenceEquals(co.m_Owner, owner))
					co.m_Done = true;
			}
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				co.m_Done = true;
				return;
			}
			object current = co.m_Routine.Current;
			co.m_ResumeFrame = Frame + 1;
			co.m_ResumeTime = Time.s_Time;
			co.m_WaitFor = null;
			if (current is WaitForSeconds wait)
				co.m_ResumeTime = Time.s_Time + wait.m_Seconds;
			else if (current is Coroutine nested)
				co.m_WaitFor = nested;
			else if (current is IEnumerator inner)
				co.m_WaitFor = StartCoroutine(co.m_Owner, inner);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_ResumeFrame > Frame || co.m_ResumeTime > Time.s_Time + 1e-6)
					continue;
				if (co.m_WaitFor != null && !co.m_WaitFor.m_Done)
					continue;
				Advance(co);
			}
			s_Coroutines.RemoveAll(co => co.m_Done);
		}

		// ---- The frame ----

		static List<Behaviour> LiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in Objects)
			{
				foreach (Component c in go.m_Components)
				{
					if (c is MonoBehaviour b)
						list.Add(b);
				}
			}
			return list;
		}

		static bool Runs(Behaviour b)
		{
			return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy && b.m_BornFrame < Frame;
		}

		internal static void Step(float deltaTime)
		{
			Frame++;
			Time.deltaTime = deltaTime;
			Time.s_Time += deltaTime;
			Input.BeginFrame();
			List<Behaviour> behaviours = LiveBehaviours();
			foreach (Behaviour b in behaviours)
			{
				if (Runs(b) && !b.m_Started)
				{
					b.m_Started = true;
					Send(b, "Start");
				}
			}
			// OnGUI is sent once a frame here; Unity sends it at least twice a frame, for layout
			// and for repaint, plus once for each input event.
			foreach (string message in new[] { "Update", "Coroutines", "LateUpdate", "OnGUI" })
			{
				if (message == "Coroutines")
				{
					RunCoroutines();
					continue;
				}
				foreach (Behaviour b in behaviours)
				{
					if (Runs(b) && b.m_Started)
						Send(b, message);
				}
			}
			foreach (Object obj in s_DestroyQueue.ToArray())
				DestroyNow(obj);
			s_DestroyQueue.Clear();
			if (PendingLevel >= 0)
			{
				int level = PendingLevel;
				PendingLevel = -1;
				LoadScene(level);
			}
		}

		internal static void SendToAll(string message, params object[] args)
		{
			foreach (Behaviour b in LiveBehaviours())
			{
				if (b.gameObject.activeInHierarchy)
					Send(b, message, args);
			}
		}

		internal static void Reset()
		{
			foreach (GameObject go in new List<GameObject>(Objects))
			{
				if (go.transform.m_Parent is null)
					DestroyNow(go);
			}
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			Errors.Clear();
			PendingLevel = -1;
			Frame = 0;
			Time.s_Time = 0;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Resources.s_Cache.Clear();
			TouchScreenKeyboard.s_Open = null;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		internal int m_ResumeFrame;
		internal double m_ResumeTime;
		internal Coroutine m_WaitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}
	}
}
