// Stand-in for the game engine (UnityEngine): the Animator and the small state machine the host gives it.
//
// Host-facing API (the scene's animator controller, built on the Animator component):
//   AnimatorState AddState(string name, float length, string nextState = null, params StateMachineBehaviour[] behaviours)
//       the first state added is the initial one; when the state's time reaches its length it moves
//       to nextState (if any); a state with no nextState stays.
//   void AddTrigger(string trigger, string toState)     // SetTrigger(trigger) leads there from any state
//   AnimatorState.AddEvent(AnimationEvent evt)          // sent, when the state's time passes it, to
//                                                       // every script on the Animator's object, as clip events are
// Each frame (while enabled and active): the initial state is entered if none is; a pending trigger
// (one per frame, in the order set) moves to its state; else the state's time advances, its events
// are sent and its behaviours get OnStateUpdate. Entering a state calls OnStateEnter. Disabling the
// Animator pauses it; deactivating its object resets it: it starts again from the initial state.
// Unknown triggers are ignored. Instantiated copies share the states and have their own play state.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What a state-machine behaviour is told about the current state.</summary>
	public struct AnimatorStateInfo
	{
		public float length { get; internal set; }
		public float normalizedTime { get; internal set; }
	}

	/// <summary>A state of a host-built animator controller.</summary>
	public sealed class AnimatorState
	{
		internal readonly List<StateMachineBehaviour> m_Behaviours = new List<StateMachineBehaviour>();
		internal readonly AnimationClip m_Events = new AnimationClip();

		internal AnimatorState(string name, float length, string nextState)
		{
			this.name = name;
			this.length = length;
			this.nextState = nextState;
		}

		public string name { get; }
		public float length { get; }
		public string nextState { get; }

		public AnimatorState AddEvent(AnimationEvent evt)
		{
			m_Events.AddEvent(evt);
			return this;
		}
	}

	/// <summary>Runs a host-built state machine: states with lengths, events and behaviours, reached by triggers.</summary>
	public class Animator : Behaviour
	{
		sealed class Controller
		{
			public readonly List<AnimatorState> states = new List<AnimatorState>();
			public readonly Dictionary<string, string> triggers = new Dictionary<string, string>();
		}

		Controller m_Controller = new Controller();
		List<string> m_Triggers = new List<string>();
		AnimatorState m_State;
		float m_Time;
		bool m_Fresh;

		public AnimatorState AddState(string name, float length, string nextState = null, params StateMachineBehaviour[] behaviours)
		{
			var state = new AnimatorState(name, length, nextState);
			state.m_Behaviours.AddRange(behaviours);
			m_Controller.states.Add(state);
			return state;
		}

		public void AddTrigger(string trigger, string toState) => m_Controller.triggers[trigger] = toState;

		public void SetTrigger(string name)
		{
			if (m_Controller.triggers.ContainsKey(name) && !m_Triggers.Contains(name))
			{
				m_Triggers.Add(name);
			}
		}

		AnimatorStateInfo Info => new AnimatorStateInfo
		{
			length = m_State.length,
			normalizedTime = m_State.length > 0f ? m_Time / m_State.length : 1f,
		};

		bool Running(AnimatorState state) => m_State == state && m_EnabledCalled && !m_Destroyed;

		internal override void EngineTick()
		{
			if (m_Controller.states.Count == 0)
			{
				return;
			}
			bool entered = false;
			if (m_State == null)
			{
				Enter(m_Controller.states[0]);
				entered = true;
			}
			if (m_Triggers.Count > 0 && m_EnabledCalled)
			{
				string trigger = m_Triggers[0];
				m_Triggers.RemoveAt(0);
				AnimatorState target = m_Controller.states.Find(s => s.name == m_Controller.triggers[trigger]);
				if (target != null)
				{
					Enter(target);
					entered = true;
				}
			}
			if (entered || m_State == null)
			{
				return;
			}
			AnimatorState state = m_State;
			float from = m_Time;
			m_Time += Time.deltaTime;
			bool includeFrom = m_Fresh;
			m_Fresh = false;
			AnimationClip.SendEvents(gameObject, state.m_Events, state.name, state.length, from, m_Time, false, includeFrom, () => Running(state));
			foreach (StateMachineBehaviour b in state.m_Behaviours)
			{
				if (!Running(state))
				{
					return;
				}
				EnginePlayer.Call(b, _ => b.OnStateUpdate(this, Info, 0));
			}
			if (Running(state) && state.nextState != null && m_Time >= state.length)
			{
				AnimatorState next = m_Controller.states.Find(s => s.name == state.nextState);
				if (next != null)
				{
					Enter(next);
				}
			}
		}

		void Enter(AnimatorState state)
		{
			m_State = state;
			m_Time = 0f;
			m_Fresh = true;
			foreach (StateMachineBehaviour b in state.m_Behaviours)
			{
				if (!Running(state))
				{
					return;
				}
				EnginePlayer.Call(b, _ => b.OnStateEnter(this, Info, 0));
			}
		}

		/// <summary>Disabling the component pauses it; deactivating its object resets it.</summary>
		internal override void EngineDisable()
		{
			if (!gameObject.activeInHierarchy)
			{
				m_State = null;
				m_Triggers.Clear();
			}
		}

		internal override void OnInstantiated()
		{
			m_Triggers = new List<string>();
			m_State = null;
		}
	}
}
