// Stand-in for the Unity engine's assets: Resources reads the Resources folder beside the built
// program, TextAsset, textures that know a PNG's size, sprites, and WWW, which reads a file URL
// or path (there is no network here).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] s_imageExtensions = { ".png", ".jpg" };

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// This stub's body is empty, where Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload)
		{
		}

		private static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string directory = Path.GetDirectoryName(full);
			if (!Directory.Exists(directory))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(directory))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full))
				{
					continue;
				}
				Object asset;
				if (Array.IndexOf(s_imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
				{
					Texture2D texture = new Texture2D(2, 2);
					texture.LoadImage(File.ReadAllBytes(file));
					asset = texture;
				}
				else
				{
					asset = new TextAsset(File.ReadAllBytes(file));
				}
				asset.name = Path.GetFileName(full);
				if (type.IsInstanceOfType(asset))
				{
					return asset;
				}
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public enum TextureFormat
	{
		ARGB32
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format = TextureFormat.ARGB32, bool mipmap = true)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// In this stub, only the width and height are read from a PNG header. JPG and other data
		/// return false and leave the texture 2 by 2, unlike Unity, which decodes PNG and JPG
		/// pixels.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 0x89, 0x50, 0x4E, 0x47 };
			if (data == null || data.Length < 24 || data[0] != signature[0] || data[1] != signature[1] || data[2] != signature[2] || data[3] != signature[3])
			{
				return false;
			}
			width = ReadBigEndian(data, 16);
			height = ReadBigEndian(data, 20);
			return true;
		}

		private static int ReadBigEndian(byte[] data, int offset)
		{
			return data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// This stub ignores the pivot, where Unity stores it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public class WWW
	{
		private readonly byte[] m_bytes;

		public WWW(string url)
		{
			Uri uri;
			string path = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
			if (File.Exists(path))
			{
				m_bytes = File.ReadAllBytes(path);
			}
			else
			{
				error = "Cannot resolve destination host";
			}
		}

		public string error { get; private set; }

		public Texture2D texture
		{
			get
			{
				Texture2D texture = new Texture2D(2, 2);
				texture.LoadImage(m_bytes);
				return texture;
			}
		}
	}
}
