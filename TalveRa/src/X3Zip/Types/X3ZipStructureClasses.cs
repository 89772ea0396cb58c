/*
 * Defines flat record types that are saved and loaded by reflection: BaseType walks the public
 * fields returned by GetFields() and handles each one by its type through BinaryWriter or
 * BinaryReader. Clear, Write and Read all follow that same field order, so a type's public fields
 * must stay the same between writing a record and reading it back. Size measures a record by
 * writing it to a throwaway MemoryStream. ZipHeader, Entry, ResourceHeader and ResourceInfo are
 * field sets in on-disk order, and Resources keeps ResourceHeader and ResourceInfo bytes in the
 * archive's reserved data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace TalveRa.X3Zip.Types
{
	//Define the structures.
	public abstract class BaseType
	{
		/// <summary>
		/// Clear the settings to null/empty values.
		/// </summary>
		/// <remarks>
		/// Subclasses are not supported.
		/// </remarks>
		public void Clear()
		{
			// GetFields() with no flags returns public instance and static fields; fields of a
			// type not listed below keep their value.
			Type thisType = GetType();
			FieldInfo[] Info = thisType.GetFields();
			foreach (FieldInfo Field in Info)
			{
				if (Field.FieldType == typeof(bool))
				{
					Field.SetValue(this, false);
				}
				else if (Field.FieldType == typeof(byte))
				{
					Field.SetValue(this, (byte)0);
				}
				else if (Field.FieldType == typeof(char))
				{
					Field.SetValue(this, '\0');
				}
				else if (Field.FieldType == typeof(decimal))
				{
					Field.SetValue(this, (decimal)0);
				}
				else if (Field.FieldType == typeof(double))
				{
					Field.SetValue(this, (double)0);
				}
				else if (Field.FieldType == typeof(float))
				{
					Field.SetValue(this, (float)0);
				}
				else if (Field.FieldType == typeof(int))
				{
					Field.SetValue(this, 0);
				}
				else if (Field.FieldType == typeof(long))
				{
					Field.SetValue(this, (long)0);
				}
				else if (Field.FieldType == typeof(sbyte))
				{
					Field.SetValue(this, (sbyte)0);
				}
				else if (Field.FieldType == typeof(short))
				{
					Field.SetValue(this, (short)0);
				}
				else if (Field.FieldType == typeof(string))
				{
					// Strings become "" rather than null, so a later Write has a value to write
					// for them.
					Field.SetValue(this, "");
				}
				else if (Field.FieldType == typeof(uint))
				{
					Field.SetValue(this, (uint)0);
				}
				else if (Field.FieldType == typeof(ulong))
				{
					Field.SetValue(this, (ulong)0);
				}
				else if (Field.FieldType == typeof(ushort))
				{
					Field.SetValue(this, (ushort)0);
				}
				else if (Field.FieldType == typeof(byte[]))
				{
					Field.SetValue(this, new byte[0]);
				}
			}
		}

		/// <summary>
		/// Write the settings to the binary writer. Subclasses are not supported.
		/// </summary>
		/// <param name="Writer"></param>
		/// <returns></returns>
		public bool Write(BinaryWriter Writer)
		{
			// Nothing is written when the writer is null or its stream cannot be written.
			if (Writer == null || !Writer.BaseStream.CanWrite)
			{
				return false;
			}

			Type thisType = GetType();
			FieldInfo[] Info = thisType.GetFields();
			// If an unsupported field type appears, the method returns false after the earlier
			// fields have already gone to the stream.
			foreach (FieldInfo Field in Info)
			{
				if (Field.FieldType == typeof(bool))
				{
					// BinaryWriter writes a bool as one byte.
					Writer.Write((bool)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(byte))
				{
					Writer.Write((byte)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(char))
				{
					Writer.Write((char)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(decimal))
				{
					Writer.Write((decimal)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(double))
				{
					Writer.Write((double)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(float))
				{
					Writer.Write((float)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(int))
				{
					Writer.Write((int)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(long))
				{
					Writer.Write((long)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(sbyte))
				{
					Writer.Write((sbyte)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(short))
				{
					Writer.Write((short)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(uint))
				{
					Writer.Write((uint)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(ulong))
				{
					Writer.Write((ulong)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(ushort))
				{
					Writer.Write((ushort)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(string))
				{
					// A null string is replaced on the object itself before writing, so Write can
					// change the record.
					if (Field.GetValue(this) == null)
					{
						Field.SetValue(this, "");
					}
					// BinaryWriter writes a 7-bit encoded length followed by UTF-8 bytes, so "ab"
					// takes 3 bytes and "" takes 1.
					Writer.Write((string)Field.GetValue(this));
				}
				else if (Field.FieldType == typeof(byte[]))
				{
					if (Field.GetValue(this) == null)
					{
						Field.SetValue(this, new byte[0]);
					}

					// Byte arrays are written as an Int32 length followed by the raw bytes, so an
					// empty array takes 4 bytes; Read expects this layout.
					Writer.Write(((byte[])Field.GetValue(this)).Length);
					Writer.Write((byte[])Field.GetValue(this));
				}
				else
				{
					//Write() does not support writing subclasses of the BaseType.
					return false;
				}
			}

			Writer.Flush();
			return true;
		}

		/// <summary>
		/// Read settings from the Binary Reader. Subclasses are not supported.
		/// </summary>
		/// <param name="Reader"></param>
		/// <returns></returns>
		public bool Read(BinaryReader Reader)
		{
			// Nothing is read when the reader is null or its stream cannot be read.
			if (Reader == null || !Reader.BaseStream.CanRead)
			{
				return false;
			}

			Type thisType = GetType();
			FieldInfo[] Info = thisType.GetFields();
			foreach (FieldInfo Field in Info)
			{
				if (Field.FieldType == typeof(bool))
				{
					Field.SetValue(this, Reader.ReadBoolean());
				}
				else if (Field.FieldType == typeof(byte))
				{
					Field.SetValue(this, Reader.ReadByte());
				}
				else if (Field.FieldType == typeof(char))
				{
					Field.SetValue(this, Reader.ReadChar());
				}
				else if (Field.FieldType == typeof(decimal))
				{
					Field.SetValue(this, Reader.ReadDecimal());
				}
				else if (Field.FieldType == typeof(double))
				{
					Field.SetValue(this, Reader.ReadDouble());
				}
				else if (Field.FieldType == typeof(float))
				{
					Field.SetValue(this, Reader.ReadSingle());
				}
				else if (Field.FieldType == typeof(int))
				{
					Field.SetValue(this, Reader.ReadInt32());
				}
				else if (Field.FieldType == typeof(long))
				{
					Field.SetValue(this, Reader.ReadInt64());
				}
				else if (Field.FieldType == typeof(sbyte))
				{
					Field.SetValue(this, Reader.ReadSByte());
				}
				else if (Field.FieldType == typeof(short))
				{
					Field.SetValue(this, Reader.ReadInt16());
				}
				else if (Field.FieldType == typeof(string))
				{
					// Reads the length-prefixed form that Write produces for strings.
					Field.SetValue(this, Reader.ReadString());
				}
				else if (Field.FieldType == typeof(uint))
				{
					Field.SetValue(this, Reader.ReadUInt32());
				}
				else if (Field.FieldType == typeof(ulong))
				{
					Field.SetValue(this, Reader.ReadUInt64());
				}
				else if (Field.FieldType == typeof(ushort))
				{
					Field.SetValue(this, Reader.ReadUInt16());
				}
				else if (Field.FieldType == typeof(byte[]))
				{
					// A length beyond the end of the stream is refused before any buffer is made,
					// and a negative length throws.
					int Length = Reader.ReadInt32();
					if (Length > Reader.BaseStream.Length - Reader.BaseStream.Position)
					{
						return false;
					}
					Field.SetValue(this, Reader.ReadBytes(Length));
				}
				else
				{
					//Read() does not support subclasses.
					return false;
				}
			}

			// When the stream ends early, the BinaryReader calls throw EndOfStreamException
			// instead of returning false.
			return true;
		}

		/// <summary>
		/// Get the size of the structure by measuing the stream length.
		/// </summary>
		public int Size
		{
			get
			{
				// For a ResourceHeader this gives 8 (long) + 4 + 4 (ints) = 16 bytes.
				MemoryStream SubData = new MemoryStream();
				BinaryWriter SubWriter = new BinaryWriter(SubData);

				if (Write(SubWriter) == false)
				{
					// A zero size means Write found a field type it cannot serialize.
					return 0;
				}

				return (int)SubData.Length;
			}
		}
	}

	public class ZipHeader : BaseType
	{
		/// <summary>
		/// The declaration order below is the serialized order.
		/// </summary>
		public int Version;
		public long DateCreated;
		public long Total;
		public bool CompressedDirectory;
		public long StartData;
		public long StartDirectory;
		public long StartInfo;
		public int DirectorySize;
		public int DirectoryStoredSize;
		public string Name = "";
		public byte[] ReservedData = new byte[0];
		public int ZipHeaderSize;
		public ulong Signature;
	}

	public class Entry : BaseType
	{
		public int EntryInfoSize;
		public long SizeStored;
		public long SizeOriginal;
		public long StartData;
		public bool Compressed;
		public bool IsFolder;
		/// <summary>
		/// Resources keeps each entry's serialized ResourceInfo in these per-entry bytes.
		/// </summary>
		public byte[] ReservedData = new byte[0];
		public string FileName = "";
		public string Path = "";
		public string OriginalFile = "";
		public byte[] Checksum = new byte[0];

		public string Destination
		{
			get
			{
				return System.IO.Path.Combine(Path, FileName);
			}
		}

		public string OriginalFileName
		{
			get
			{
				return Tools.GetFileName(OriginalFile);
			}
		}

		public string OriginalFilePath
		{
			get
			{
				return Tools.GetFilePath(OriginalFile);
			}
		}

		public long SizeDifference
		{
			get
			{
				// This is an absolute gap: an original size of 100 with 60 stored gives 40, and
				// with 120 stored it gives 20.
				long Size = SizeOriginal - SizeStored;
				if (Size < 0)
				{
					Size = Size * -1;
				}

				return Size;
			}
		}

		public override string ToString()
		{
			// Returns "" if either part has been set to null, because Path.Combine would throw on
			// a null argument.
			if(FileName != null && Path != null)
			{
				return Destination;
			}

			return "";
		}
	}

	public class ResourceHeader : BaseType
	{
		/// <summary>
		/// Signature is the first field, so Resources.IsResourceFile can compare the signature by
		/// reading the first 8 reserved bytes with ReadUInt64.
		/// </summary>
		public long Signature;
		public int ResourceHeaderSize;
		public int Version;

		public ResourceHeader()
		{
			// Size is measured while ResourceHeaderSize is still 0, but an int always takes 4
			// bytes, so the stored 16 is correct.
			ResourceHeaderSize = Size;
		}
	}

	public class ResourceInfo : BaseType
	{
		public int ResourceInfoSize;

		public int DataSize;
		public int ImageWidth;
		public int ImageHeight;
		public int TextLength;
		public int BinaryLength;

		public string Name = "";
		/// <summary>
		/// A new record defaults to the Text type.
		/// </summary>
		public byte Type = (byte)ResourceType.Text;

		public ResourceInfo()
		{
			// The size depends on the Name length; it is measured with Name "": six ints (24) + 1
			// string-length byte + 1 type byte = 26. The Add methods in Resources set Name first
			// and then assign Size again.
			ResourceInfoSize = Size;
		}

		public ResourceType TypeAsEnum
		{
			get
			{
				// The byte is cast without any check, so an unknown value becomes an unnamed enum
				// value and takes the default branch in Resources.ExtractToFile.
				return (ResourceType)Type;
			}
		}
	}
}
