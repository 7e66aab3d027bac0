// Stand-in for the device's Java side reached through AndroidJavaClass and AndroidJavaObject.
// Nothing runs on Java here: each call is kept in Calls so the host can see what was sent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();

		protected readonly string m_className;

		public AndroidJavaObject(string className)
		{
			m_className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
		}

		protected void Record(string methodName, object[] args)
		{
			Calls.Add(m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(m_className);
			}
			return default(T);
		}
	}
}
