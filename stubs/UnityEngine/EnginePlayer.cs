// Stand-in for the game engine (UnityEngine): the player's frame loop and the scripts' life cycle.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine player, driven by the host: scene builders, one Step per frame, pause and quit.
	/// A frame: Start for scripts not yet started, Update, coroutines, animations and animators,
	/// LateUpdate, the frame's Destroy calls, a requested scene load, then one-frame input is cleared.
	/// While a scene builder runs, new components wait: when it returns, Awake then OnEnable run on
	/// the components of active objects in creation order, as a scene load does.
	/// </summary>
	public static class EnginePlayer
	{
		public const float FrameTime = 1f / 30f;

		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static int s_Frame;
		internal static bool s_InStep;
		static readonly List<MonoBehaviour> s_Scripts = new List<MonoBehaviour>();
		static readonly List<Component> s_Tickers = new List<Component>();
		static readonly List<Component> s_PendingAwake = new List<Component>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<Type, bool> s_TickTypes = new Dictionary<Type, bool>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		static int s_Building;

		#region Host API
		/// <summary>SceneManager.LoadScene(name) destroys the old scene's objects and calls this builder.</summary>
		public static void RegisterScene(string name, Action builder) => s_Scenes[name] = builder;

		public static void Step()
		{
			s_Frame++;
			s_InStep = true;
			try
			{
				MonoBehaviour[] scripts = s_Scripts.ToArray();
				foreach (MonoBehaviour mb in scripts)
				{
					if (!mb.m_Started && mb.m_EnabledCalled && !mb.m_Destroyed)
					{
						mb.m_Started = true;
						Call(mb, mb.m_Script.Start);
					}
				}
				foreach (MonoBehaviour mb in scripts)
				{
					if (mb.m_Started && mb.m_EnabledCalled && !mb.m_Destroyed)
					{
						Call(mb, mb.m_Script.Update);
					}
				}
				Coroutine.RunAll();
				foreach (Component c in s_Tickers.ToArray())
				{
					if (c.m_EnabledCalled && !c.m_Destroyed)
					{
						c.EngineTick();
					}
				}
				foreach (MonoBehaviour mb in scripts)
				{
					if (mb.m_Started && mb.m_EnabledCalled && !mb.m_Destroyed)
					{
						Call(mb, mb.m_Script.LateUpdate);
					}
				}
				FlushDestroys();
				UnityEngine.SceneManagement.SceneManager.LoadRequested();
			}
			finally
			{
				s_InStep = false;
				Input.EndFrame();
				s_Objects.RemoveAll(o => o.m_Destroyed);
				s_Scripts.RemoveAll(c => c.m_Destroyed);
				s_Tickers.RemoveAll(c => c.m_Destroyed);
			}
		}

		/// <summary>Steps frames for that much game time (stops early once the game asks to quit).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / (double)FrameTime - 1e-3);
			for (int i = 0; i < frames && !QuitRequested; i++)
			{
				Step();
			}
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears time, input and the scene list.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null)
				{
					DestroyNow(go);
				}
			}
			s_Objects.Clear();
			s_Scripts.Clear();
			s_Tickers.Clear();
			s_PendingAwake.Clear();
			s_DestroyQueue.Clear();
			s_Scenes.Clear();
			Coroutine.Clear();
			UnityEngine.SceneManagement.SceneManager.ClearRequest();
			Input.Reset();
			PlayerPrefs.Reload();
			s_Frame = 0;
			s_Building = 0;
			QuitRequested = false;
		}

		/// <summary>OnApplicationPause(paused) to every active and enabled script.</summary>
		public static void SetApplicationPaused(bool paused)
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
			{
				if (mb.m_EnabledCalled && !mb.m_Destroyed && mb.m_Script.OnApplicationPause != null)
				{
					Invoke(mb, mb.m_Script.OnApplicationPause, new object[] { paused });
				}
			}
		}

		/// <summary>OnApplicationQuit to every active and enabled script, then PlayerPrefs are saved.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in s_Scripts.ToArray())
			{
				if (mb.m_EnabledCalled && !mb.m_Destroyed)
				{
					Call(mb, mb.m_Script.OnApplicationQuit);
				}
			}
			PlayerPrefs.Save();
			QuitRequested = true;
		}
		#endregion

		#region Life cycle
		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.m_Script = ScriptMethods.Of(mb.GetType());
				s_Scripts.Add(mb);
			}
			Type type = c.GetType();
			if (!s_TickTypes.TryGetValue(type, out bool ticks))
			{
				MethodInfo tick = type.GetMethod(nameof(Component.EngineTick), BindingFlags.Instance | BindingFlags.NonPublic);
				s_TickTypes[type] = ticks = tick.DeclaringType != typeof(Component);
			}
			if (ticks)
			{
				s_Tickers.Add(c);
			}
		}

		internal static bool HasScene(string name) => s_Scenes.ContainsKey(name);

		/// <summary>Destroys the root objects not kept by DontDestroyOnLoad, then builds the scene; its components wake when the builder returns.</summary>
		internal static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
			s_Building++;
			try
			{
				s_Scenes[name]();
			}
			finally
			{
				s_Building--;
			}
			if (s_Building == 0)
			{
				Component[] pending = s_PendingAwake.ToArray();
				s_PendingAwake.Clear();
				foreach (Component c in pending)
				{
					if (!c.m_Destroyed && c.gameObject.activeInHierarchy)
					{
						Wake(c);
					}
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (s_Building > 0)
			{
				s_PendingAwake.Add(c);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				Wake(c);
			}
		}

		/// <summary>Wakes or disables the components whose activity changed (wasActive false for a new hierarchy from Instantiate).</summary>
		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			bool active = go.activeInHierarchy;
			if (active && !wasActive)
			{
				if (s_Building > 0)
				{
					s_PendingAwake.AddRange(go.GetComponentsInChildren<Component>(true));
				}
				else
				{
					ActivateTree(go);
				}
			}
			else if (wasActive && !active)
			{
				DeactivateTree(go);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_Awoken || b.m_Destroyed || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			if (b.m_Enabled)
			{
				Wake(b);
			}
			else
			{
				Disable(b);
			}
		}

		static void Wake(Component c)
		{
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				c.EngineAwake();
			}
			if (!c.m_EnabledCalled && c.IsEnabled && !c.m_Destroyed && c.gameObject.activeInHierarchy)
			{
				c.m_EnabledCalled = true;
				c.EngineEnable();
			}
		}

		static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				if (!c.m_Destroyed)
				{
					Wake(c);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
				{
					ActivateTree(child.gameObject);
				}
			}
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				Disable(c);
			}
			Coroutine.StopAll(go);
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				DeactivateTree(child.gameObject);
			}
		}

		static void Disable(Component c)
		{
			if (c.m_EnabledCalled)
			{
				c.m_EnabledCalled = false;
				c.EngineDisable();
			}
		}
		#endregion

		#region Destruction
		internal static void QueueDestroy(Object obj)
		{
			if (obj && !s_DestroyQueue.Contains(obj))
			{
				s_DestroyQueue.Add(obj);
			}
		}

		static void FlushDestroys()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queued = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object obj in queued)
				{
					DestroyNow(obj);
				}
			}
		}

		/// <summary>OnDisable, then OnDestroy for the components that woke, then the object counts as null.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
			{
				return;
			}
			switch (obj)
			{
				case GameObject go:
					if (go.activeInHierarchy)
					{
						DeactivateTree(go);
					}
					CallOnDestroy(go);
					MarkDestroyed(go);
					go.transform.m_Parent?.m_Children.Remove(go.transform);
					break;
				case Transform t:
					Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
					break;
				case Component c:
					Disable(c);
					if (c.m_Awoken)
					{
						c.EngineDestroy();
					}
					c.m_Destroyed = true;
					c.gameObject.m_Components.Remove(c);
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Awoken && !c.m_Destroyed)
				{
					c.EngineDestroy();
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				CallOnDestroy(child.gameObject);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
			}
			go.m_Destroyed = true;
			foreach (Transform child in go.transform.m_Children)
			{
				MarkDestroyed(child.gameObject);
			}
		}
		#endregion

		#region Calls into game code
		/// <summary>An exception from a game script is printed as the engine does, and the loop goes on.</summary>
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Debug.LogError(e);
		}

		internal static void Call(object target, Action<object> method)
		{
			if (method == null)
			{
				return;
			}
			try
			{
				method(target);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		static void Invoke(object target, MethodInfo method, object[] args)
		{
			try
			{
				method.Invoke(target, args);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		/// <summary>
		/// Calls the animation event's method (any visibility, no or one parameter) on every script of the
		/// object; the parameter is the event's int or string (or the event itself).
		/// </summary>
		internal static void Send(GameObject go, string methodName, AnimationEvent evt, string noReceiver)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed)
				{
					continue;
				}
				MethodInfo m = MessageMethod(c.GetType(), methodName);
				if (m == null)
				{
					continue;
				}
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { EventArgument(evt, ps[0].ParameterType) };
				Invoke(c, m, args);
			}
			if (!received)
			{
				Debug.LogError(noReceiver);
			}
		}

		static object EventArgument(AnimationEvent evt, Type type)
		{
			if (type == typeof(int))
			{
				return evt.intParameter;
			}
			if (type == typeof(string))
			{
				return evt.stringParameter;
			}
			if (type.IsEnum)
			{
				return Enum.ToObject(type, evt.intParameter);
			}
			return type.IsInstanceOfType(evt) ? evt : null;
		}

		static MethodInfo MessageMethod(Type type, string name)
		{
			if (!s_Messages.TryGetValue((type, name), out MethodInfo found))
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						{
							found = m;
							break;
						}
					}
				}
				s_Messages[(type, name)] = found;
			}
			return found;
		}
		#endregion
	}
}
