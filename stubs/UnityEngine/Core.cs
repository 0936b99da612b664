// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform): messages by name, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;
		private string m_sName = string.Empty;

		public virtual string name
		{
			get { return m_sName; }
			set { m_sName = value; }
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_bDestroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Compares references only, so unlike Unity's Equals a destroyed object is not equal to
		/// null here.
		/// </summary>
		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		protected virtual Object Clone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_bDestroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null)
				return Cloner.CloneHierarchy(go);
			Component c = original as Component;
			if (c != null)
			{
				GameObject clone = Cloner.CloneHierarchy(c.gameObject);
				return clone.m_components[c.gameObject.m_components.IndexOf(c)];
			}
			return original.Clone();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object o)
		{
			if (o)
				EngineLoop.QueueDestroy(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (o)
				o.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_bDestroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		private bool m_bActiveSelf = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.Attach(this);
			m_components.Add(t);
			EngineLoop.Register(this);
		}

		public GameObject() : this("New Game Object")
		{
		}

		public Transform transform
		{
			get { return (Transform)m_components[0]; }
		}

		public bool activeSelf
		{
			get { return m_bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_bActiveSelf || m_bDestroyed)
					return false;
				Transform parent = transform.parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == m_bActiveSelf || m_bDestroyed)
				return;
			bool wasActive = activeInHierarchy;
			m_bActiveSelf = value;
			if (wasActive != activeInHierarchy)
				PropagateActive(value);
		}

		internal void SetActiveSilently(bool value)
		{
			m_bActiveSelf = value;
		}

		internal void PropagateActive(bool active)
		{
			List<GameObject> affected = new List<GameObject>();
			CollectActiveSelf(affected);
			foreach (GameObject go in affected)
			{
				foreach (Component c in go.m_components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && !b.m_bDestroyed)
						b.OnActiveChanged(active);
				}
			}
		}

		private void CollectActiveSelf(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in transform)
			{
				if (child.gameObject.m_bActiveSelf)
					child.gameObject.CollectActiveSelf(list);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			m_components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
				b.OnActiveChanged(true);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_bDestroyed)
					return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>
		/// Includes components on inactive objects, whereas Unity's GetComponentsInChildren skips
		/// them unless includeInactive is true.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectComponents(found);
			return found.ToArray();
		}

		private void CollectComponents<T>(List<T> found)
		{
			foreach (Component c in m_components)
			{
				if (c is T && !c.m_bDestroyed)
					found.Add((T)(object)c);
			}
			foreach (Transform child in transform)
				child.gameObject.CollectComponents(found);
		}

		/// <summary>
		/// A message that no component handles is dropped silently, whereas Unity's SendMessage
		/// logs an error by default.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
			{
				if (!c.m_bDestroyed)
					Messages.Send(c, methodName, value);
			}
		}

		internal override void DestroyNow()
		{
			if (m_bDestroyed)
				return;
			if (activeInHierarchy)
				PropagateActive(false);
			m_bDestroyed = true;
			transform.parent = null;
			MarkDestroyed();
		}

		private void MarkDestroyed()
		{
			foreach (Transform child in transform)
				child.gameObject.MarkDestroyed();
			foreach (Component c in m_components)
				c.m_bDestroyed = true;
			m_bDestroyed = true;
			EngineLoop.Unregister(this);
		}
	}

	public class Component : Object
	{
		private GameObject m_gameObject;

		internal void Attach(GameObject go)
		{
			m_gameObject = go;
		}

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		internal override void DestroyNow()
		{
			if (m_bDestroyed)
				return;
			Behaviour b = this as Behaviour;
			if (b != null && m_gameObject.activeInHierarchy)
				b.OnActiveChanged(false);
			m_gameObject.m_components.Remove(this);
			m_bDestroyed = true;
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool m_bEnabled = true;
		internal bool m_bAwoken;
		internal bool m_bStarted;
		internal bool m_bLive;

		public bool enabled
		{
			get { return m_bEnabled; }
			set
			{
				if (m_bEnabled == value)
					return;
				m_bEnabled = value;
				if (m_bAwoken && gameObject.activeInHierarchy && !m_bDestroyed)
					SetLive(value);
			}
		}

		internal void OnActiveChanged(bool active)
		{
			if (active && !m_bAwoken)
			{
				m_bAwoken = true;
				EngineLoop.RegisterBehaviour(this);
				Messages.Call(this, "Awake");
			}
			if (m_bEnabled && !m_bDestroyed)
				SetLive(active);
		}

		private void SetLive(bool live)
		{
			if (m_bLive == live)
				return;
			m_bLive = live;
			Messages.Call(this, live ? "OnEnable" : "OnDisable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 0);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutines(this);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour m_owner;
		private IEnumerator m_routine;
		internal object m_waitingOn;
		internal int m_nYieldFrame;
		internal bool m_bDone;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (m_waitingOn is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || m_nYieldFrame == EngineLoop.frameCount)
				return false;
			// Any other yielded value resumes on the next frame, so waiting for seconds or for a
			// nested coroutine adds no delay here, while Unity waits out the time or the inner
			// coroutine.
			WWW www = m_waitingOn as WWW;
			return www == null || www.isDone;
		}

		internal void Step()
		{
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				more = false;
			}
			if (!more)
			{
				m_bDone = true;
				EngineLoop.RemoveCoroutine(this);
				return;
			}
			m_waitingOn = m_routine.Current;
			m_nYieldFrame = EngineLoop.frameCount;
			EngineLoop.AddCoroutine(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform m_parent;
		private List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(m_parent, value))
					return;
				bool wasActive = gameObject.activeInHierarchy;
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				// Only the local values are kept, so the world position moves with the new parent;
				// Unity's parent setter instead adjusts the local values to keep the world
				// position, rotation and scale.
				m_parent = value;
				if (value != null)
					value.m_children.Add(this);
				bool isActive = gameObject.activeInHierarchy;
				if (wasActive != isActive)
					gameObject.PropagateActive(isActive);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Vector3 lossyScale
		{
			get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public void RotateAround(Vector3 axis, float radians)
		{
			rotation = Quaternion.AngleAxis(radians * Mathf.Rad2Deg, axis) * rotation;
		}
	}

	internal static class Messages
	{
		private static Dictionary<string, MethodInfo> s_cache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int maxParams)
		{
			string key = type.FullName + ":" + name + ":" + maxParams;
			MethodInfo found;
			if (s_cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= maxParams)
					{
						found = m;
						break;
					}
				}
			}
			s_cache[key] = found;
			return found;
		}

		internal static void Call(Component target, string name)
		{
			MethodInfo m = Find(target.GetType(), name, 0);
			if (m != null)
				Invoke(m, target, null);
		}

		internal static void Send(Component target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, 1);
			if (m != null)
				Invoke(m, target, m.GetParameters().Length == 0 ? null : new object[] { value });
		}

		private static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}
	}

	internal static class Cloner
	{
		internal static GameObject CloneHierarchy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> originals = new List<GameObject>();
			GameObject root = CloneObject(original, null, map, originals);
			foreach (GameObject o in originals)
			{
				GameObject c = (GameObject)map[o];
				for (int i = 1; i < o.m_components.Count; i++)
					CopyFields(o.m_components[i], c.m_components[i], map);
			}
			if (original.activeSelf)
			{
				root.SetActiveSilently(false);
				root.SetActive(true);
			}
			return root;
		}

		private static GameObject CloneObject(GameObject o, Transform parent, Dictionary<Object, Object> map, List<GameObject> originals)
		{
			// Keeps the original name, whereas Unity's Instantiate adds "(Clone)" to the name of
			// the copy it returns.
			GameObject c = new GameObject(o.name);
			c.SetActiveSilently(parent == null ? false : o.activeSelf);
			c.layer = o.layer;
			map[o] = c;
			map[o.transform] = c.transform;
			originals.Add(o);
			c.transform.parent = parent;
			c.transform.localPosition = o.transform.localPosition;
			c.transform.localRotation = o.transform.localRotation;
			c.transform.localScale = o.transform.localScale;
			for (int i = 1; i < o.m_components.Count; i++)
			{
				Component comp = (Component)Activator.CreateInstance(o.m_components[i].GetType(), true);
				comp.Attach(c);
				c.m_components.Add(comp);
				map[o.m_components[i]] = comp;
			}
			foreach (Transform child in o.transform)
				CloneObject(child.gameObject, c.transform, map, originals);
			return c;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A public field marked [NonSerialized] is still copied here, while Unity's
					// Instantiate does not carry it over.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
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
			// Other values, such as plain class instances, are shared between original and clone,
			// whereas Unity's serialization gives the clone its own copies of serializable class
			// instances.
			return value;
		}
	}
}
