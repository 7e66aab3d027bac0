/*
 * Keeps a static lookup of text strings by key, filled from XML resources by Parse and read by
 * Get. Each child element of the XML root becomes one entry keyed by its element name.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

namespace GARVETEC
{
    public class Strings
    {
		private static Dictionary<string, string> m_dictionary = new Dictionary<string, string>();

		public static string Get( string key )
		{
			if( m_dictionary.ContainsKey( key ) )
				return m_dictionary[key];
			// A missing key yields an empty string rather than null.
			return string.Empty;
		}

		public static void Parse( string path )
		{
			// If no TextAsset is found at path, xmlAsset is null and reading its text throws.
			TextAsset xmlAsset = Resources.Load(path) as TextAsset;

			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched.
			doc.XmlResolver = null;

			doc.LoadXml(xmlAsset.text);

			XmlElement root = doc.DocumentElement;
			int count = root.ChildNodes.Count;

			for( int i = 0; i < count; i++)
			{
				XmlNode node = root.ChildNodes[i];


				// The text holds escapes literally, so backslash-n becomes a newline and
				// backslash-u00A0 a non-breaking space. Dictionary.Add throws on a key already
				// present, including one from an earlier Parse call.
				m_dictionary.Add(node.Name, node.InnerText.Replace("\\n", "\n").Replace("\\u00A0", "\u00A0"));
			}
		}
    }
}
