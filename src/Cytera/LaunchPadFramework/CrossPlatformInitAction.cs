/*
 * Picks one implementation type for the running platform and store, creates it and passes it to a
 * typed init callback. Entries must be registered through SetDefaultType and AddType before
 * Execute runs. Execute takes the first entry matching Application.platform and the SKU, else the
 * default. It then gates on the Configurator, creates a component or a plain instance, and calls
 * the entry's init once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cytera.MobileNetwork;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Makes the type set for the running platform (and store, matched with the SKU), else the
	/// default type, and hands it to its init with the SKU and its system's configuration.
	/// </summary>
	public abstract class CrossPlatformInitAction : InitAction
	{
		private class Entry
		{
			public RuntimePlatform? Platform;
			public string Store;
			public Type Type;
			public string ConfigName;
			public Action<object, string, IDictionary<string, object>> Init;
		}

		private bool m_createComponent;
		private bool m_runWithoutConfiguration;
		private Transform m_parent;
		private Entry m_default;
		private List<Entry> m_entries = new List<Entry>();

		/// <param name='createComponent'>The type is a component, added to a new GameObject.</param>
		/// <param name='runWithoutConfiguration'>Runs even when no enabled system of the Configurator names it.</param>
		/// <param name='parent'>Parent of the new GameObject, or null.</param>
		protected CrossPlatformInitAction(bool createComponent, bool runWithoutConfiguration, Transform parent)
		{
			m_createComponent = createComponent;
			m_runWithoutConfiguration = runWithoutConfiguration;
			m_parent = parent;
		}

		protected void SetDefaultType<T>(Action<T, string, IDictionary<string, object>> init)
		{
			SetDefaultType<T>(null, init);
		}

		protected void SetDefaultType<T>(string configName, Action<T, string, IDictionary<string, object>> init)
		{
			m_default = CreateEntry<T>(null, null, configName, init);
		}

		protected void AddType<T>(RuntimePlatform platform, Action<T, string, IDictionary<string, object>> init)
		{
			AddType<T>(platform, null, null, init);
		}

		protected void AddType<T>(RuntimePlatform platform, string configName, Action<T, string, IDictionary<string, object>> init)
		{
			AddType<T>(platform, null, configName, init);
		}

		protected void AddType<T>(RuntimePlatform platform, string store, string configName, Action<T, string, IDictionary<string, object>> init)
		{
			m_entries.Add(CreateEntry<T>(platform, store, configName, init));
		}

		private static Entry CreateEntry<T>(RuntimePlatform? platform, string store, string configName, Action<T, string, IDictionary<string, object>> init)
		{
			// The wrapper casts back to T so entries of different types can share one list; the
			// cast holds because Type is typeof(T) and the instance is created from that Type.
			return new Entry { Platform = platform, Store = store, Type = typeof(T), ConfigName = configName, Init = (instance, sku, settings) => init((T)instance, sku, settings) };
		}

		protected override IEnumerator Execute()
		{
			string sku = EnvironmentManager.SKU;
			// Find returns the first match, so registration order decides ties. With entries
			// (Android, null) then (Android, "X") and the SKU "x", the store-less entry wins and
			// the store entry is never reached.
			Entry entry = m_entries.Find(e => e.Platform == Application.platform && (e.Store == null || string.Equals(e.Store, sku, StringComparison.OrdinalIgnoreCase)));
			if (entry == null)
			{
				entry = m_default;
			}
			if (entry == null)
			{
				yield break;
			}

			Configurator configurator = Service.Get<Configurator>();
			// Enabled is false when the entry has no ConfigName or no Configurator is set, since
			// Service.Get then gives null. Such an entry runs only when runWithoutConfiguration is
			// set.
			bool enabled = entry.ConfigName != null && configurator != null && configurator.IsSystemEnabled(entry.ConfigName);
			if (!enabled && !m_runWithoutConfiguration)
			{
				yield break;
			}

			object instance;
			if (m_createComponent)
			{
				GameObject gameObject = new GameObject(entry.Type.Name);
				// A null parent leaves the new GameObject at the scene root.
				gameObject.transform.SetParent(m_parent);
				instance = gameObject.AddComponent(entry.Type);
			}
			else
			{
				instance = Activator.CreateInstance(entry.Type);
			}
			// The settings are null whenever the system is not enabled, so an init registered for
			// a runWithoutConfiguration action must accept a null dictionary.
			entry.Init(instance, sku, enabled ? configurator.GetDictionaryForSystem(entry.ConfigName) : null);
		}
	}
}
