/*
 * Removes every dictionary entry that a key-and-value predicate matches, collecting the keys first
 * and removing them afterwards.
 */
using System;
using System.Collections.Generic;

namespace ElneRex
{
	/// <summary>Dictionary helpers.</summary>
	public static class DictionaryExtensions
	{
		/// <summary>Removes every entry the predicate matches.</summary>
		public static void RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dict, Func<TKey, TValue, bool> match)
		{
			// Removing entries during the enumeration would invalidate the enumerator and throw.
			List<TKey> keys = new List<TKey>();
			foreach (KeyValuePair<TKey, TValue> entry in dict)
			{
				if (match(entry.Key, entry.Value))
				{
					keys.Add(entry.Key);
				}
			}
			foreach (TKey key in keys)
			{
				dict.Remove(key);
			}
		}
	}
}
