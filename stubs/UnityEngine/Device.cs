// Stand-in for the game engine (UnityEngine): the Android Java bridge, answered by a small device model.
using System;

namespace UnityEngine
{
	/// <summary>Thrown, as the engine does, when a Java class, field or method does not exist.</summary>
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	/// <summary>
	/// A Java object on the stand-in device. Only the objects the game reaches exist: the player's
	/// current activity, its window and the window's decor view, whose size is the display's.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			object result = (m_ClassName, methodName, args.Length) switch
			{
				("android.app.Activity", "getWindow", 0) => new AndroidJavaObject("android.view.Window"),
				("android.view.Window", "getDecorView", 0) => new AndroidJavaObject("android.view.View"),
				("android.view.View", "getWidth", 0) => Screen.displayWidth,
				("android.view.View", "getHeight", 0) => Screen.displayHeight,
				_ => throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + methodName + " in " + m_ClassName),
			};
			return (T)result;
		}

		public void Dispose()
		{
		}
	}

	/// <summary>A Java class; static field lookups of the player class give the current activity.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly string m_Name;

		public AndroidJavaClass(string className) : base(className)
		{
			m_Name = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			if (m_Name == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			{
				return (T)(object)new AndroidJavaObject("android.app.Activity");
			}
			throw new AndroidJavaException("java.lang.NoSuchFieldError: no field " + fieldName + " in " + m_Name);
		}
	}
}
