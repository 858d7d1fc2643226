// Stand-in for the Unity engine (not Unity's code): objects, components, cloning and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull == bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Compares references only, so a destroyed object does not Equal null here, unlike Unity,
		/// whose Equals agrees with ==.
		/// </summary>
		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones the whole GameObject with its children and components; returns the copy's
		/// counterpart of what was passed.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(go, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.transform.localPosition = go.transform.position;
			copy.transform.localRotation = go.transform.rotation;
			if (copy.activeInHierarchy)
				copy.Activate();
			return map[original];
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		/// <summary>
		/// Carried out at the end of the frame, then OnDestroy runs.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj != null && !Engine.destroyQueue.Contains(obj))
				Engine.destroyQueue.Add(obj);
		}

		static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(go.name, go.transform is RectTransform);
			copy.activeSelf = go.activeSelf;
			map[go] = copy;
			map[go.transform] = copy.transform;
			foreach (Component c in go.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in go.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent_ = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		// Engine state that a copy does not take over.
		static readonly HashSet<string> engineFields = new HashSet<string> { "gameObject", "parent_", "children", "awoken", "started" };
		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (!fieldCache.TryGetValue(type, out list))
			{
				list = new List<FieldInfo>();
				for (Type t = type; t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Read-only fields keep what the new object was made with, as they aren't serialized.
						if (!f.IsInitOnly && !engineFields.Contains(f.Name))
							list.Add(f);
					}
				}
				fieldCache[type] = list;
			}
			return list;
		}

		// Copies every field; references into the original point into the copy, and materials are copied.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Private fields are copied too, and a Dictionary or other non-list collection is
			// shared with the original, unlike Unity, which copies only serialized fields and
			// leaves the rest to the new object's initializers.
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Material)
				return new Material((Material)value);
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(CopyValue(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public GameObject(string name = "GameObject") : this(name, false)
		{
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			activeSelf = true;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Activate();
		}

		// Awakes, in hierarchy order, every component not awake yet under an active object.
		internal void Activate()
		{
			if (!activeSelf)
				return;
			foreach (Component c in components.ToArray())
				c.AwakeOnce();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Activate();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(transform is RectTransform))
					transform = transform.ToRect();
				return transform;
			}
			if (type.IsSubclassOf(typeof(UI.Graphic)))
				AddComponent(typeof(RectTransform));
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				c.AwakeOnce();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default(T);
			T found = GetComponent<T>();
			if (found != null)
				return found;
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal void AwakeOnce()
		{
			if (awoken)
				return;
			awoken = true;
			if (this is Behaviour || this is ParticleSystem)
				Engine.Register(this);
			OnAwake();
		}

		internal virtual void OnAwake()
		{
		}

		// Engine time for particles and audio.
		internal virtual void Tick(float deltaTime)
		{
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This stub sends no OnEnable or OnDisable messages when this flag or SetActive changes,
		/// unlike Unity.
		/// </summary>
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void OnAwake()
		{
			Engine.Message(this, "Awake");
		}
	}
}
