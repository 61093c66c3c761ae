// Stand-in for the game engine (UnityEngine): touch, mouse and key input, set by the host per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	/// <summary>One finger on the screen.</summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>
	/// A phone's input: at most one finger, set by the host for the next frame (Input.SetTouch) and
	/// cleared when the frame ends; mouse button 0 and mousePosition follow the finger, as on a phone.
	/// The back key is KeyCode.Escape (Input.SetKeyDown).
	/// </summary>
	public static class Input
	{
		static bool s_Touching;
		static Touch s_Touch;
		static Vector3 s_MousePosition;
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;
		public static int touchCount => s_Touching ? 1 : 0;
		public static Vector3 mousePosition => s_MousePosition;

		public static Touch GetTouch(int index)
		{
			if (!s_Touching || index != 0)
			{
				throw new ArgumentException("Index out of bounds.");
			}
			return s_Touch;
		}

		public static bool GetMouseButtonDown(int button) => button == 0 && s_Touching && s_Touch.phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_Touching && (s_Touch.phase == TouchPhase.Ended || s_Touch.phase == TouchPhase.Canceled);
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);

		/// <summary>Host: the finger is at this pixel in this phase during the next frame.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			s_Touching = true;
			s_Touch = new Touch { position = position, phase = phase };
			s_MousePosition = new Vector3(position.x, position.y, 0f);
		}

		/// <summary>Host: the key goes down during the next frame.</summary>
		public static void SetKeyDown(KeyCode key) => s_KeysDown.Add(key);

		internal static void EndFrame()
		{
			s_Touching = false;
			s_KeysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			s_MousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
