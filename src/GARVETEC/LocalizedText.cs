/*
 * Fills the attached Text with the localized string for m_stringId each time the component is
 * enabled. Optional upper or lower casing is applied, and line spacing is widened for some
 * locales.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GARVETEC
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        [System.Serializable]
        private enum Capitalization
        {
            None,
            Upper,
            Lower
        }
        
        [SerializeField]
        private string m_stringId;
        
        [SerializeField]
        private Capitalization m_capitalization;
        
        private Text m_text;
        private float m_baseLineSpacing;
    
        private void Awake()
        {
            m_text = GetComponent<Text>();
            // Captured once so every later spacing change scales from this value rather than from
            // an already widened one.
            m_baseLineSpacing = m_text.lineSpacing;
        }
        
        private void OnEnable()
        {
            // The text refreshes only on enable, so a locale change while enabled is not shown
            // until the object is re-enabled.
            UpdateDisplay();
        }
        
        private void UpdateDisplay()
        {
            string displayText = Strings.Get(m_stringId);

            if (m_capitalization == Capitalization.Upper)
            {
                displayText = displayText.ToUpper();
            }
            else if (m_capitalization == Capitalization.Lower)
            {
                displayText = displayText.ToLower();
            }

            // Lower-cased so "zh-TW" and "zh-tw" both match. Other locales get the base lineSpacing
            // back.
            switch (GameStateManager.Instance.GetDashedLocale().ToLower())
            {
                case "zh-tw" :
                case "zh-cn" :
                case "ko-kr" :
                    // e.g. a base spacing of 1.0 becomes 1.2, and repeated enables keep 1.2
                    // instead of growing.
                    m_text.lineSpacing = m_baseLineSpacing * 1.2f;
                    break;
                default :
                    m_text.lineSpacing = m_baseLineSpacing;
                    break;
            }
            m_text.text = displayText;
        }
    }
}
