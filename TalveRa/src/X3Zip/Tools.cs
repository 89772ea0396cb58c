using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml;

namespace TalveRa.X3Zip
{
	/// <summary>
	/// Helpers of the X3Zip archive: compression of whole buffers, checksums and archive paths.
	/// </summary>
	public class Tools
	{
		/// <summary>
		/// Compresses (compress true) or decompresses input into output. Returns false when the
		/// data cannot be processed, and output is then null.
		/// </summary>
		public static bool Zip(byte[] input, ref byte[] output, bool compress)
		{
			try
			{
				MemoryStream Result = new MemoryStream();
				if (compress)
				{
					using (DeflateStream Deflate = new DeflateStream(Result, CompressionMode.Compress, true))
						Deflate.Write(input, 0, input.Length);
				}
				else
				{
					using (DeflateStream Inflate = new DeflateStream(new MemoryStream(input), CompressionMode.Decompress))
						Inflate.CopyTo(Result);
				}
				output = Result.ToArray();
				return true;
			}
			catch (Exception)
			{
				output = null;
				return false;
			}
		}

		/// <summary>
		/// MD5 of the whole content of a stream, read from its start.
		/// </summary>
		public static byte[] Checksum(Stream Data)
		{
			if (Data.CanSeek)
				Data.Seek(0, SeekOrigin.Begin);
			using (MD5 Hasher = MD5.Create())
				return Hasher.ComputeHash(Data);
		}

		public static byte[] Checksum(string File)
		{
			using (FileStream Data = System.IO.File.OpenRead(File))
				return Checksum(Data);
		}

		public static bool ChecksumCompare(byte[] Checksum1, byte[] Checksum2)
		{
			if (Checksum1 == null || Checksum2 == null || Checksum1.Length != Checksum2.Length)
				return false;
			for (int i = 0; i < Checksum1.Length; i++)
			{
				if (Checksum1[i] != Checksum2[i])
					return false;
			}
			return true;
		}

		/// <summary>
		/// The last segment of an archive path: "Folder\Sub\File.txt" gives "File.txt".
		/// </summary>
		public static string GetFileName(string ArchivePath)
		{
			return ArchivePath.Substring(ArchivePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
		}

		/// <summary>
		/// The parent of an archive path: "Folder\Sub\File.txt" gives "Folder\Sub", and a path of
		/// one segment gives "". An empty path has no parent and gives null, which ends Archive's
		/// walk up a folder path.
		/// </summary>
		public static string GetFilePath(string ArchivePath)
		{
			if (ArchivePath.Length == 0)
				return null;
			int Last = ArchivePath.LastIndexOfAny(new char[] { '\\', '/' });
			return Last < 0 ? "" : ArchivePath.Substring(0, Last);
		}

		/// <summary>
		/// True when the text is a well-formed XML document.
		/// </summary>
		public static bool IsXmlText(string Text)
		{
			try
			{
				new XmlDocument().LoadXml(Text);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
		}
	}
}
