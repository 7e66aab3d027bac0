/*
 * Scales a Text component's font size for chosen locales, once, when the component starts, using a
 * first-match search over serialized locale lists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace GARVETEC
{
	[RequireComponent(typeof(Text))]
	public class TextPercentChange : MonoBehaviour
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
				if( pair.m_locales.IndexOf( GameStateManager.Instance.LocaleString ) != -1 )
				{
					// m_percent is a multiplier, not a percentage: size 30 with 0.85 gives 25.5,
					// floored to 25. Start runs once, so the factor is applied once per component.
					m_text.fontSize = (int) Mathf.Floor( m_text.fontSize * pair.m_percent );
					return;
				}
			}
		}


		[System.Serializable]
		private struct LocalePercentPair
		{
			public List<string> 								m_locales;
			public float 										m_percent;
		}
	}
}
