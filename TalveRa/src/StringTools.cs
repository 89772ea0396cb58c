using System.Text;

namespace TalveRa
{
	/// <summary>
	/// Conversions between strings and their bytes.
	/// </summary>
	public class StringTools
	{
		/// <summary>
		/// The UTF-8 bytes of a string, the same bytes that Tools.md5(string) hashes.
		/// </summary>
		public static byte[] GetStringBytes(string Text)
		{
			return Encoding.UTF8.GetBytes(Text);
		}

		public static string GetBytesString(byte[] Bytes)
		{
			return Encoding.UTF8.GetString(Bytes);
		}
	}
}
