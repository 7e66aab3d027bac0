using UnityEngine;
using UnityEngine.UI;

namespace GARVETEC
{
    /// <summary>
    /// Shows the sprite stored under m_key and swaps it when that sprite finishes loading.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class LocalizedImage : MonoBehaviour
    {
        private Image m_image;
        
        [SerializeField]
        private string m_key;
    
        private void Awake()
        {
            m_image = GetComponent<Image>();            
        }
        
        /// <summary>
        /// Start takes whatever is already loaded, and the OnEnable subscription catches sprites
        /// that load later. Loads while disabled are picked up at the next OnEnable.
        /// </summary>
        private void Start()
        {
            UpdateSprite();        
        }
        
        
        private void OnEnable()
        {
            SpriteResourceManager.OnSpriteLoaded += HandleOnSpriteLoaded;
            UpdateSprite();
        }
        
        private void OnDisable()
        {
            SpriteResourceManager.OnSpriteLoaded -= HandleOnSpriteLoaded;
        }
        
        private void HandleOnSpriteLoaded(string key)
        {
            if(key == m_key)
            {
                UpdateSprite();
            }
        }
        
        private void UpdateSprite()
        {
            Sprite sprite = SpriteResourceManager.GetSprite(m_key);
            
            // A missing sprite keeps the current one. SetNativeSize resizes the rect to the new
            // sprite's pixel size.
            if(sprite != null)
            {
                m_image.sprite = sprite;
                m_image.SetNativeSize();
            }
        }        
    }
}
