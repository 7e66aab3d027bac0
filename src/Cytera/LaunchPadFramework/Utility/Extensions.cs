using System.Collections.Generic;

namespace Cytera.LaunchPadFramework.Utility
{
	public static class Extensions
	{
		/// <summary>
		/// TryGetValue that answers false, with the default value, for a null key.
		/// </summary>
		public static bool SafeTryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, out TValue value)
		{
			value = default(TValue);
			return key != null && dictionary.TryGetValue(key, out value);
		}

		/// <summary>
		/// Clamps the variable itself into min..max.
		/// </summary>
		public static void Clamp(this ref int value, int min, int max)
		{
			value = value < min ? min : value > max ? max : value;
		}
	}
}
