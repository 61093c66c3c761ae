// Stand-in for the game engine (UnityEngine): legacy animation clips, their events and the Animation player.
//
// Host-facing API (the scene's clips are placeholders that carry length, wrap mode and events):
//   var clip = new AnimationClip { name = "Run", length = 0.8f, wrapMode = WrapMode.Loop };
//   clip.AddEvent(new AnimationEvent { functionName = "FootStepLeft", time = 0.2f });
//   animation.AddClip(clip, "Run");                 // the state's name
//   animation.clip = clip;                          // default clip, played on enable when
//   animation.playAutomatically = true;             //   playAutomatically (the default)
// Nothing is sampled; a clip only keeps time. When its time passes an event's time, the event's
// function is called on every script of the Animation's object, with intParameter / stringParameter
// when the method takes an int / string. A Once clip stops at its end and the next queued clip
// starts; a Loop clip goes on (its time keeps growing, events fire each lap).
// Instantiated copies share the clips and have their own play state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}

	/// <summary>A call of a script method at a time of a clip or animator state.</summary>
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public string stringParameter { get; set; }
	}

	/// <summary>A clip: a length, a wrap mode and events.</summary>
	public sealed class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }

		/// <summary>A copy of the events, in time order.</summary>
		public AnimationEvent[] events
		{
			get => m_Events.ToArray();
			set
			{
				m_Events.Clear();
				foreach (AnimationEvent e in value)
				{
					AddEvent(e);
				}
			}
		}

		public void AddEvent(AnimationEvent evt)
		{
			int i = m_Events.Count;
			while (i > 0 && m_Events[i - 1].time > evt.time)
			{
				i--;
			}
			m_Events.Insert(i, evt);
		}

		/// <summary>Sends the events whose time lies in (from, to] (or [from, to] when includeFrom), laps counted for a loop.</summary>
		internal static void SendEvents(GameObject receiver, AnimationClip clip, string stateName, float length, float from, float to, bool loop, bool includeFrom, Func<bool> stillRunning)
		{
			if (clip == null || clip.m_Events.Count == 0)
			{
				return;
			}
			int firstLap = loop && length > 0f ? (int)Math.Floor(from / length) : 0;
			int lastLap = loop && length > 0f ? (int)Math.Floor(to / length) : 0;
			AnimationEvent[] events = clip.m_Events.ToArray();
			for (int lap = firstLap; lap <= lastLap; lap++)
			{
				foreach (AnimationEvent e in events)
				{
					float t = lap * length + e.time;
					if ((t > from || (includeFrom && t >= from)) && t <= to)
					{
						EnginePlayer.Send(receiver, e.functionName, e,
							"'" + receiver.name + "' AnimationEvent '" + e.functionName + "' on animation '" + stateName + "' has no receiver! Are you missing a component?");
						if (!stillRunning())
						{
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>The play state of one clip in an Animation.</summary>
	public sealed class AnimationState
	{
		internal bool m_Fresh;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
		}

		public AnimationClip clip { get; }
		public string name { get; }
		public float time { get; set; }
		public float length => clip.length;
		public WrapMode wrapMode => clip.wrapMode == WrapMode.Loop ? WrapMode.Loop : WrapMode.Once;

		public float normalizedTime
		{
			get => length > 0f ? time / length : 0f;
			set => time = value * length;
		}
	}

	/// <summary>Plays named clips one at a time (cross-fades play at once), with a queue.</summary>
	public sealed class Animation : Behaviour
	{
		List<AnimationState> m_States = new List<AnimationState>();
		List<AnimationState> m_Queue = new List<AnimationState>();
		AnimationState m_Current;

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;

		public bool isPlaying => m_Current != null;

		public AnimationState this[string name] => Find(name);

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			m_States.Add(new AnimationState(clip, newName));
		}

		public AnimationClip GetClip(string name) => Find(name)?.clip;

		/// <summary>Plays the clip from its start, stopping the others; a clip already playing goes on. False if there is no such clip.</summary>
		public bool Play(string animation)
		{
			AnimationState state = Find(animation);
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
				return false;
			}
			m_Queue.Clear();
			if (m_Current != state)
			{
				Begin(state);
			}
			return true;
		}

		public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);

		/// <summary>Plays the clip once everything before it has stopped (at once if nothing plays).</summary>
		public AnimationState PlayQueued(string animation)
		{
			AnimationState state = Find(animation);
			if (state == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be queued because it couldn't be found!");
				return null;
			}
			if (m_Current == null)
			{
				Begin(state);
			}
			else
			{
				m_Queue.Add(state);
			}
			return state;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f) => PlayQueued(animation);

		public void Stop()
		{
			m_Queue.Clear();
			if (m_Current != null)
			{
				m_Current.time = 0f;
				m_Current = null;
			}
		}

		AnimationState Find(string name) => m_States.Find(s => s.name == name);

		void Begin(AnimationState state)
		{
			if (m_Current != null)
			{
				m_Current.time = 0f;
			}
			state.time = 0f;
			state.m_Fresh = true;
			m_Current = state;
		}

		internal override void EngineEnable()
		{
			if (playAutomatically && clip != null && m_Current == null)
			{
				AnimationState state = m_States.Find(s => s.clip == clip);
				if (state == null)
				{
					AddClip(clip, clip.name);
					state = Find(clip.name);
				}
				Begin(state);
			}
		}

		/// <summary>Disabling the component pauses it; deactivating its object stops it.</summary>
		internal override void EngineDisable()
		{
			if (!gameObject.activeInHierarchy)
			{
				Stop();
			}
		}

		internal override void EngineTick()
		{
			AnimationState state = m_Current;
			if (state == null)
			{
				return;
			}
			bool loop = state.wrapMode == WrapMode.Loop && state.length > 0f;
			float from = state.time;
			float to = from + Time.deltaTime;
			if (!loop && to >= state.length)
			{
				to = state.length;
			}
			state.time = to;
			bool includeFrom = state.m_Fresh;
			state.m_Fresh = false;
			AnimationClip.SendEvents(gameObject, state.clip, state.name, state.length, from, to, loop, includeFrom,
				() => m_Current == state && m_EnabledCalled && !m_Destroyed);
			if (m_Current == state && !loop && state.time >= state.length)
			{
				state.time = 0f;
				m_Current = null;
				if (m_Queue.Count > 0)
				{
					AnimationState next = m_Queue[0];
					m_Queue.RemoveAt(0);
					Begin(next);
				}
			}
		}

		internal override void OnInstantiated()
		{
			m_States = m_States.ConvertAll(s => new AnimationState(s.clip, s.name));
			m_Queue = new List<AnimationState>();
			m_Current = null;
		}
	}
}
