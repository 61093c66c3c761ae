// Stand-in for the game engine (UnityEngine.Events): UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A list of listeners called in the order they were added.</summary>
	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) => m_Listeners.Add(call);
		internal void CopyListeners(UnityEvent from) => m_Listeners.AddRange(from.m_Listeners);

		public void Invoke()
		{
			foreach (UnityAction call in m_Listeners.ToArray())
			{
				call();
			}
		}
	}
}
