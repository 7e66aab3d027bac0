/*
 * Sets a Text component's line spacing per locale, once, when the component starts. Awake fetches
 * the Text, and Start compares the game's current locale string with each serialized pair.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace GARVETEC
{
	[RequireComponent(typeof(Text))]
	public class TextLineSpacingChange : MonoBehaviour
	{
		[SerializeField]
		private List<LocalePercentPair> 		m_pairs;

		private Text 							m_text;

		private void Awake()
		{
			m_text = GetComponent<Text>();
		}

		private void Start()
		{
			int numPairs = m_pairs.Count;
			for( int i=0; i<numPairs; i++ )
			{
				LocalePercentPair pair = m_pairs[i];
				// The first pair listing the locale wins; if none match, the spacing set in the
				// editor stays.
				if( pair.m_locales.IndexOf( GameStateManager.Instance.LocaleString ) != -1 )
				{
					m_text.lineSpacing = pair.m_lineSpacing;
					return;
				}
			}
		}

		[System.Serializable]
		private struct LocalePercentPair
		{
			public List<string> 								m_locales;
			/// <summary>
			/// Assigned directly to Text.lineSpacing, not scaled.
			/// </summary>
			public float 										m_lineSpacing;
		}
	}
}
