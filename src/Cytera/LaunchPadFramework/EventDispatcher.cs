using System;
using System.Collections.Generic;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Sends events to the listeners of their type. A listener that returns true has handled its
	/// event and stops listening; one that returns false goes on listening.
	/// </summary>
	public class EventDispatcher
	{
		private List<KeyValuePair<Type, Func<BaseEvent, bool>>> m_listeners = new List<KeyValuePair<Type, Func<BaseEvent, bool>>>();

		public void AddListener<T>(Func<T, bool> listener) where T : BaseEvent
		{
			m_listeners.Add(new KeyValuePair<Type, Func<BaseEvent, bool>>(typeof(T), evt => listener((T)evt)));
		}

		public void DispatchEvent(BaseEvent evt)
		{
			foreach (KeyValuePair<Type, Func<BaseEvent, bool>> listener in m_listeners.ToArray())
			{
				if (listener.Key.IsInstanceOfType(evt) && listener.Value(evt))
				{
					m_listeners.Remove(listener);
				}
			}
		}
	}
}
