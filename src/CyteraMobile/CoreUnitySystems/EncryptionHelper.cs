using System.Security.Cryptography;
using System.Text;

namespace CyteraMobile.CoreUnitySystems
{
	public static class EncryptionHelper
	{
		/// <summary>
		/// SHA-256 of the UTF-8 text, as lower-case hex.
		/// </summary>
		public static string GenerateHash(string text)
		{
			using (SHA256 sha = SHA256.Create())
			{
				StringBuilder hash = new StringBuilder();
				foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty)))
				{
					hash.Append(b.ToString("x2"));
				}
				return hash.ToString();
			}
		}
	}
}
