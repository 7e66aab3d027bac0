/*
 * Loads images from Resources into Sprites kept in a static cache by key, and reports each load by
 * key through the two static events. LoadSprite first looks for a raw-bytes TextAsset at the path
 * and decodes it into a new texture, otherwise it loads a Texture2D asset; GetSprite then reads
 * the cache.
 */
using UnityEngine;
using System.Xml.XPath;
using System.Collections.Generic;

namespace GARVETEC
{
    public class SpriteResourceManager
    {
		public static System.Action<string> OnSpriteLoaded;
		public static System.Action<string> OnSpriteLoadFailed;

		#region Variables
		private static Dictionary<string, Sprite> s_dictionary = new Dictionary<string, Sprite>();
		#endregion

		#region Public Methods
		public static void LoadSprite( string key, string path )
		{
			Texture2D texture = null;
			TextAsset textAsset = Resources.Load<TextAsset>( path );

			if( textAsset != null )
			{
				// The 1x1 size is only a start; LoadImage replaces it with the decoded image's
				// size.
				texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				texture.wrapMode = TextureWrapMode.Clamp; 
				texture.name = path;

				texture.LoadImage( textAsset.bytes );
				// The text asset is released once its bytes are in the texture.
				Resources.UnloadAsset( textAsset );
			}
			else
			{
				// Everything from the first dot on is dropped, so "ui/icon.png" falls back to the
				// resource "ui/icon".
				texture = Resources.Load<Texture2D>( path.Split(new char[]{'.'})[0] );
			}

			if( texture != null)
			{
				// The sprite covers the whole texture with its pivot at the center.
				Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

				// A repeated key overwrites the earlier sprite.
				s_dictionary[key] = sprite;

				if( OnSpriteLoaded != null ) {
					OnSpriteLoaded(key);
				}
			} 
			else 
			{
				if( OnSpriteLoadFailed != null ) {
					OnSpriteLoadFailed(key);
				}
			}
		}

		public static Sprite GetSprite( string key)
		{
			if( s_dictionary.ContainsKey( key ) )
				return s_dictionary[key];
			// Unknown keys give null, so callers must check.
			return null;
		}
		#endregion
	}
}
