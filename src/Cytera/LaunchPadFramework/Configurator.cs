using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Cytera.LaunchPadFramework
{
	/// <summary>
	/// Reads the Configuration resource: one dictionary per system, enabled unless its "enabled"
	/// entry is false. Objects come out as IDictionary&lt;string, object&gt;, lists as ArrayList,
	/// whole numbers as int and true/false as bool.
	/// </summary>
	public class Configurator
	{
		private const string RESOURCE_PATH = "Configuration";
		private static IDictionary<string, object> s_systems;

		/// <summary>
		/// The resource is read once and shared; reload reads it again.
		/// </summary>
		public void Init(bool reload)
		{
			if (s_systems == null || reload)
			{
				TextAsset configuration = Resources.Load<TextAsset>(RESOURCE_PATH);
				using (JsonDocument document = JsonDocument.Parse(configuration.text))
				{
					s_systems = (IDictionary<string, object>)Convert(document.RootElement);
				}
			}
		}

		public bool IsSystemEnabled(string systemName)
		{
			IDictionary<string, object> system = GetDictionaryForSystem(systemName);
			return system != null && !false.Equals(system.ContainsKey("enabled") ? system["enabled"] : null);
		}

		public IDictionary<string, object> GetDictionaryForSystem(string systemName)
		{
			object system;
			return s_systems.TryGetValue(systemName, out system) ? system as IDictionary<string, object> : null;
		}

		private static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dictionary[property.Name] = Convert(property.Value);
					}
					return dictionary;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(Convert(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					int whole;
					return element.TryGetInt32(out whole) ? (object)whole : element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
