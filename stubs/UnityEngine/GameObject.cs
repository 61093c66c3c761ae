// Stand-in for the game engine (UnityEngine): game objects, their components, active state, tags and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A scene object: a transform plus components; active or not, with a layer and a tag.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;

		public GameObject(string name) : this(name, false)
		{
		}

		/// <summary>Adds the given components (RectTransform makes a UI object).</summary>
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			m_Transform = rectTransform ? new RectTransform() : new Transform();
			m_Transform.gameObject = this;
			m_Components.Add(m_Transform);
			EnginePlayer.s_Objects.Add(this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any layer number is accepted in this stub, and so is any string as a tag. Unity logs an
		/// error for a layer outside 0 to 31 and raises one for a tag that is not defined in the
		/// project.
		/// </summary>
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		public bool CompareTag(string tag) => this.tag == tag;

		/// <summary>Awake/OnEnable or OnDisable run at once for the components whose activity changes.</summary>
		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			EnginePlayer.ActivityChanged(this, wasActive);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return type == typeof(RectTransform) ? MakeRectTransform() : m_Transform;
			}
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				// Only m_Type0 is added in this stub; Unity also adds the types held in the
				// attribute's m_Type1 and m_Type2.
				if (required.m_Type0 != null && !required.m_Type0.IsAbstract && Find(required.m_Type0) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			EnginePlayer.ComponentAdded(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			m_Components.Add(component);
			EnginePlayer.Register(component);
		}

		RectTransform MakeRectTransform()
		{
			if (m_Transform is RectTransform existing)
			{
				return existing;
			}
			Transform old = m_Transform;
			var rt = new RectTransform { gameObject = this };
			rt.CopyLocal(old);
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null)
			{
				List<Transform> siblings = old.m_Parent.m_Children;
				siblings[siblings.IndexOf(old)] = rt;
			}
			foreach (Transform child in old.m_Children)
			{
				child.m_Parent = rt;
				rt.m_Children.Add(child);
			}
			old.m_Destroyed = true;
			m_Components[0] = rt;
			m_Transform = rt;
			return rt;
		}

		Component Find(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					return t;
				}
			}
			return default;
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		/// <summary>This object (searched whatever its own state) then its descendants, depth first; inactive ones only if asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found, true);
			return found.Count > 0 ? found[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found, false);
			return found.ToArray();
		}

		public void GetComponentsInChildren<T>(List<T> results)
		{
			results.Clear();
			Collect(this, false, results, false);
		}

		public T GetComponentInParent<T>()
		{
			// This stub searches inactive objects too, unlike Unity's parameterless
			// GetComponentInParent, which skips components on inactive objects.
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default;
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> into, bool firstOnly)
		{
			foreach (Component c in go.m_Components)
			{
				if (c is T t && !c.m_Destroyed)
				{
					into.Add(t);
					if (firstOnly)
					{
						return;
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (includeInactive || child.gameObject.m_ActiveSelf)
				{
					Collect(child.gameObject, includeInactive, into, firstOnly);
					if (firstOnly && into.Count > 0)
					{
						return;
					}
				}
			}
		}
	}
}
