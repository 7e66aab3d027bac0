using System;
using System.Collections.Generic;

namespace Cytera.MobileNetwork
{
	/// <summary>
	/// Holds one shared instance per type; Get gives the default while none is set.
	/// </summary>
	public static class Service
	{
		private static Dictionary<Type, object> s_services = new Dictionary<Type, object>();

		public static void Set<T>(T instance)
		{
			s_services[typeof(T)] = instance;
		}

		public static T Get<T>()
		{
			object instance;
			return s_services.TryGetValue(typeof(T), out instance) ? (T)instance : default(T);
		}

		public static bool IsSet<T>()
		{
			return s_services.ContainsKey(typeof(T));
		}
	}
}
