// Stand-in for the game engine (UnityEngine): coroutines and the things they can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Base of what a coroutine can yield.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>A wait the coroutine resumes from once keepWaiting turns false.</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	/// <summary>A background operation (a scene load); a coroutine yielding it resumes when it is done.</summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	/// <summary>
	/// A running coroutine. It runs to its first yield at once, then resumes once a frame after
	/// Update: `null` (or any other value) waits one frame; a Coroutine or nested IEnumerator waits
	/// until it finishes (resuming as it ends); an AsyncOperation until isDone; a CustomYieldInstruction while keepWaiting.
	/// It stops when its script is destroyed or its object deactivated.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();

		readonly MonoBehaviour m_Owner;
		readonly IEnumerator m_Routine;
		object m_Wait;
		Coroutine m_Waiter;
		int m_ResumeFrame;
		bool m_Done;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			co.MoveNext();
			if (!co.m_Done)
			{
				s_All.Add(co);
			}
			return co;
		}

		void MoveNext()
		{
			bool more;
			try
			{
				more = m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				EnginePlayer.Report(e);
				more = false;
			}
			if (!more)
			{
				m_Done = true;
				if (m_Waiter != null && m_Waiter.m_Wait == this && !m_Waiter.m_Done)
				{
					m_Waiter.MoveNext();
				}
				return;
			}
			m_Wait = m_Routine.Current is IEnumerator nested ? Start(m_Owner, nested) : m_Routine.Current;
			m_ResumeFrame = EnginePlayer.s_Frame + 1;
			if (m_Wait is Coroutine child)
			{
				child.m_Waiter = this;
			}
		}

		bool Ready => m_Wait switch
		{
			Coroutine c => c.m_Done,
			AsyncOperation op => op.isDone,
			CustomYieldInstruction custom => !custom.keepWaiting,
			_ => EnginePlayer.s_Frame >= m_ResumeFrame,
		};

		internal static void RunAll()
		{
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy)
				{
					co.m_Done = true;
				}
				else if (co.Ready)
				{
					co.MoveNext();
				}
			}
			s_All.RemoveAll(c => c.m_Done);
		}

		internal static void StopAll(GameObject go)
		{
			foreach (Coroutine co in s_All)
			{
				if (ReferenceEquals(co.m_Owner.gameObject, go))
				{
					co.m_Done = true;
				}
			}
		}

		internal static void Clear() => s_All.Clear();
	}
}
