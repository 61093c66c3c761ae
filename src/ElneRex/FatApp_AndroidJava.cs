/*
 * Fetches the running Android activity from Unity's player class, for Java calls such as
 * FatApp.Start's window lookups.
 */
using UnityEngine;

namespace ElneRex
{
	/// <summary>Java-bridge helpers for the Android device.</summary>
	public static class FatApp_AndroidJava
	{
		public static AndroidJavaObject GetCurrentActivity()
		{
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				return player.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}
}
