// Stand-in for the game engine (UnityEngine): components, behaviours, game scripts and scriptable objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A part of a game object. The engine drives it through the internal Engine* hooks.</summary>
	public class Component : Object
	{
		internal bool m_Awoken;
		internal bool m_EnabledCalled;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(List<T> results) => gameObject.GetComponentsInChildren(results);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

		internal virtual bool IsEnabled => true;
		internal virtual void EngineAwake() { }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineDestroy() { }
		/// <summary>Once a frame after coroutines and before LateUpdate, while active and enabled (override to be ticked).</summary>
		internal virtual void EngineTick() { }
		/// <summary>Called on a copy made by Instantiate once its fields are copied.</summary>
		internal virtual void OnInstantiated() { }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					EnginePlayer.EnabledChanged(this);
				}
			}
		}

		/// <summary>True between OnEnable and OnDisable.</summary>
		public bool isActiveAndEnabled => m_EnabledCalled && !m_Destroyed;

		internal override bool IsEnabled => m_Enabled;
	}

	/// <summary>Base of game scripts: the engine calls their Awake, OnEnable, Start, Update... by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal ScriptMethods m_Script;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine);

		internal override void EngineAwake() => EnginePlayer.Call(this, m_Script.Awake);
		internal override void EngineEnable() => EnginePlayer.Call(this, m_Script.OnEnable);
		internal override void EngineDisable() => EnginePlayer.Call(this, m_Script.OnDisable);
		internal override void EngineDestroy() => EnginePlayer.Call(this, m_Script.OnDestroy);
	}

	/// <summary>The life-cycle methods one script type declares (any visibility, base classes too), found once per type.</summary>
	sealed class ScriptMethods
	{
		static readonly Dictionary<Type, ScriptMethods> s_Cache = new Dictionary<Type, ScriptMethods>();

		public Action<object> Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
		public MethodInfo OnApplicationPause;

		public static ScriptMethods Of(Type type)
		{
			if (!s_Cache.TryGetValue(type, out ScriptMethods m))
			{
				s_Cache[type] = m = new ScriptMethods
				{
					Awake = Compile(type, "Awake"),
					OnEnable = Compile(type, "OnEnable"),
					Start = Compile(type, "Start"),
					Update = Compile(type, "Update"),
					LateUpdate = Compile(type, "LateUpdate"),
					OnDisable = Compile(type, "OnDisable"),
					OnDestroy = Compile(type, "OnDestroy"),
					OnApplicationQuit = Compile(type, "OnApplicationQuit"),
					OnApplicationPause = Find(type, "OnApplicationPause", new[] { typeof(bool) }),
				};
			}
			return m;
		}

		internal static MethodInfo Find(Type type, string name, Type[] parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		static Action<object> Compile(Type type, string name)
		{
			MethodInfo m = Find(type, name, Type.EmptyTypes);
			if (m == null)
			{
				return null;
			}
			ParameterExpression target = Expression.Parameter(typeof(object));
			return Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(target, type), m), target).Compile();
		}
	}

	/// <summary>A data object not attached to a game object.</summary>
	public class ScriptableObject : Object
	{
	}

	/// <summary>A script on an animator state; see Animator.cs for how the host attaches it.</summary>
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}
}
