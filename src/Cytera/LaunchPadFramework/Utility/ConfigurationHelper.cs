using System;
using System.Collections.Generic;

namespace Cytera.LaunchPadFramework.Utility
{
	public static class ConfigurationHelper
	{
		/// <summary>
		/// The entry of a system's dictionary named after the SKU, in any case, or null.
		/// </summary>
		public static IDictionary<string, object> GetSKUDictionaryFromSystemDictionary(IDictionary<string, object> systemDictionary, string skuName)
		{
			if (systemDictionary == null || skuName == null)
			{
				return null;
			}
			foreach (KeyValuePair<string, object> entry in systemDictionary)
			{
				if (string.Equals(entry.Key, skuName, StringComparison.OrdinalIgnoreCase))
				{
					return entry.Value as IDictionary<string, object>;
				}
			}
			return null;
		}
	}
}
