// Stand-in for the game engine (UnityEngine): the base of every engine object; Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Base of engine objects: a name, an instance id, and "== null" once destroyed.</summary>
	public class Object
	{
		static int s_NextID;
		int m_InstanceID = ++s_NextID;
		string m_Name;
		internal bool m_Destroyed;

		public virtual string name { get => m_Name; set => m_Name = value; }

		public int GetInstanceID() => m_InstanceID;

		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

		public static bool operator ==(Object a, Object b) => (IsNull(a) && IsNull(b)) || (ReferenceEquals(a, b) && !IsNull(a));
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		/// <summary>Destroys at the end of the current frame (the object stays usable until then).</summary>
		public static void Destroy(Object obj) => EnginePlayer.QueueDestroy(obj);
		public static void DestroyObject(Object obj) => EnginePlayer.QueueDestroy(obj);
		public static void DestroyImmediate(Object obj) => EnginePlayer.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null)
			{
				return;
			}
			if (go.transform.m_Parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.m_DontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) => Cloner.Clone(original, null);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

		/// <summary>Objects of type T on active game objects (components enabled or not), in creation order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in EnginePlayer.s_Objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (go is T self)
				{
					found.Add(self);
				}
				foreach (Component c in go.m_Components)
				{
					if (c is T t && !c.m_Destroyed)
					{
						found.Add(t);
					}
				}
			}
			return found.ToArray();
		}

		internal Object ShallowCopy()
		{
			var copy = (Object)MemberwiseClone();
			copy.m_InstanceID = ++s_NextID;
			return copy;
		}
	}

	/// <summary>
	/// Instantiate's work: copies a hierarchy (objects, components, field values) and points every
	/// reference into the original hierarchy at the copy's counterpart. Game scripts copy their
	/// serialized fields (public or [SerializeField]; arrays, List&lt;&gt; and [Serializable] classes by
	/// value), as the engine's serializer does; engine components copy all their fields.
	/// </summary>
	static class Cloner
	{
		static readonly Dictionary<Type, (FieldInfo field, bool deep)[]> s_Fields = new Dictionary<Type, (FieldInfo, bool)[]>();

		internal static Object Clone(Object original, Transform parent)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			if (root == null)
			{
				// The copy is a shallow memberwise copy with a new instance id and a "(Clone)"
				// name, so any reference-type field, such as a Material's property dictionary,
				// stays shared with the original. Unity instead copies the object's serialized
				// data into an independent object.
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject clone = CopyTree(root, map, pairs);
			foreach (var (from, to) in pairs)
			{
				foreach (var (field, deep) in FieldsOf(from.GetType()))
				{
					field.SetValue(to, CopyValue(field.GetValue(from), map, deep, 0));
				}
				to.OnInstantiated();
			}
			clone.name = root.name + "(Clone)";
			if (parent)
			{
				clone.transform.SetParent(parent, false);
			}
			else
			{
				clone.transform.localPosition = root.transform.position;
				clone.transform.localRotation = root.transform.rotation;
			}
			EnginePlayer.ActivityChanged(clone, false);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name, src.transform is RectTransform);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.layer = src.layer;
			go.tag = src.tag;
			go.transform.CopyLocal(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b)
				{
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				}
				go.Attach(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map, pairs);
				childCopy.transform.m_Parent = go.transform;
				go.transform.m_Children.Add(childCopy.transform);
			}
			return go;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool deep, int depth)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Array array when array.Rank == 1:
					Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
					{
						arrayCopy.SetValue(CopyValue(array.GetValue(i), map, deep, depth + 1), i);
					}
					return arrayCopy;
				case IList list when JsonUtility.ElementType(list.GetType()) != null:
					var listCopy = (IList)Activator.CreateInstance(list.GetType());
					foreach (object item in list)
					{
						listCopy.Add(CopyValue(item, map, deep, depth + 1));
					}
					return listCopy;
			}
			Type type = value.GetType();
			if (!deep || depth > 7 || type.IsValueType || type == typeof(string) || !HasSerializable(type) || value is Delegate)
			{
				return value;
			}
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: RuntimeHelpers.GetUninitializedObject(type);
			foreach (var (field, fieldDeep) in FieldsOf(type))
			{
				field.SetValue(copy, CopyValue(field.GetValue(value), map, fieldDeep, depth + 1));
			}
			return copy;
		}

		/// <summary>The fields Instantiate copies, per type: every field of the engine's own types, the serialized ones of game types.</summary>
		static (FieldInfo, bool)[] FieldsOf(Type type)
		{
			if (s_Fields.TryGetValue(type, out var cached))
			{
				return cached;
			}
			var fields = new List<(FieldInfo, bool)>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine)
					{
						fields.Add((f, false));
					}
					else if (JsonUtility.IsSerializedField(f) && SerializableElement(JsonUtility.ElementType(f.FieldType) ?? f.FieldType))
					{
						fields.Add((f, true));
					}
				}
			}
			return s_Fields[type] = fields.ToArray();
		}

		static bool HasSerializable(Type t) => t.IsDefined(typeof(SerializableAttribute), false);

		static bool SerializableElement(Type t) =>
			t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| (!t.IsArray && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
				&& (HasSerializable(t) || (t.Namespace ?? "").StartsWith("UnityEngine", StringComparison.Ordinal)));
	}
}
