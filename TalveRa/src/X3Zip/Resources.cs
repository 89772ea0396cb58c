using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TalveRa.X3Zip
{
	/// <summary>
	/// Use to create and extract special resource files.
	/// 
	/// The file extension by default should be .x3r for this type of resource file.
	/// 
	/// Each resource is stored as an entry of the underlying archive, together with information that describes
	/// whether the resource is binary data, text or an image. This allows you to reference a resource by name
	/// from the resource file itself, without needing to extract it to a temporary directory first.
	/// </summary>
	/// <example>
	/// TalveRa.X3Zip.Resources ResourceObject = new TalveRa.X3Zip.Resources();
	/// if (ResourceObject.Open("MyResource.x3r", true) == true)
	/// {
	///		Bitmap Result = ResourceObject.ExtractBitmap("pix16.png");
	///		if (Result != null)
	///		{
	///			Result.Save("pix.bmp");
	///		}
	///
	///		ResourceObject.Close(false);
	/// }
	/// </example>
	public class Resources
	{
		/// <summary>
		/// Class constructor
		/// </summary>
		public Resources()
		{
		}

		private Archive mArchive = new Archive();
		private Types.ResourceHeader mHeader = new Types.ResourceHeader();

		/// <summary>
		/// IsResourceFile reads the first eight bytes of the archive's reserved data as a
		/// little-endian ulong and compares them with this value. Changing it makes every existing
		/// resource file fail that check.
		/// </summary>
		private static ulong mSignature = 4990923338413196626ul;
		/// <summary>
		/// Open rejects an existing file whose header Version differs from this value, so raising
		/// it makes files written by earlier versions unopenable.
		/// </summary>
		private static int mVersion = 1;
		private ImageFormat mDefaultImageFormat = ImageFormat.Bmp;

		/// <summary>
		/// Returns the underlying archive object.
		/// </summary>
		public Archive Archive
		{
			get
			{
				return mArchive;
			}
		}

		/// <summary>
		/// Returns true if the Resource Archive is open, else its false.
		/// </summary>
		public bool IsOpen
		{
			get
			{
				return mArchive.IsOpen;
			}
		}

		/// <summary>
		/// DefaultExtension is the standard extension to use on resource files.
		/// x3r - X3ResourceS
		/// </summary>
		public static string DefaultExtension
		{
			get
			{
				return "x3r";
			}
		}

		/// <summary>
		/// Returns the name of the file being opened as a resource.
		/// </summary>
		public string File
		{
			get
			{
				return mArchive.File;
			}
		}

		/// <summary>
		/// Returns and changes the name assigned to this Resources object.
		/// </summary>
		public string Name
		{
			get
			{
				return mArchive.Name;
			}
			set
			{
				mArchive.Name = value;
			}
		}

		/// <summary>
		/// Return the total resources in the archive.
		/// </summary>
		public int TotalResources
		{
			get
			{
				return mArchive.TotalEntries;
			}
		}

		/// <summary>
		/// Returns the data size stored in the archive.
		/// </summary>
		public long DataSize
		{
			get
			{
				return mArchive.DataSize;
			}
		}

		/// <summary>
		/// Returns the difference between the compressed and the uncompressed file size.
		/// </summary>
		public long DataSizeDifference
		{
			get
			{
				return mArchive.DataSizeDifference;
			}
		}

		/// <summary>
		/// Returns the data size if it was uncompressed.
		/// </summary>
		public long DataSizeOriginal
		{
			get
			{
				return mArchive.DataSizeOriginal;
			}
		}

		/// <summary>
		/// Returns if the archive is open for read only access.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return mArchive.ReadOnly;
			}
		}

		/// <summary>
		/// Returns the version number of the class.
		/// </summary>
		public static int Version
		{
			get
			{
				return mVersion;
			}
		}

		/// <summary>
		/// Returns the file version number of the open file.
		/// </summary>
		public int FileVersion
		{
			get
			{
				return mHeader.Version;
			}
		}

		/// <summary>
		/// Returns the archive file version number of the open file.
		/// </summary>
		public int ArchiveFileVersion
		{
			get
			{
				return mArchive.FileVersion;
			}
		}

		/// <summary>
		/// Returns the version number of the archive assembly.
		/// </summary>
		public static int ArchiveVersion
		{
			get
			{
				return Archive.Version;
			}
		}

		/// <summary>
		/// Get a list of all resources.
		/// </summary>
		public List<Types.ResourceInfo> ResourceList
		{
			get
			{
				// This builds a new list on every call and reads every entry's info.
				return GenerateResourceList();
			}
		}

		/// <summary>
		/// Returns the signature used in the X3Resource code.
		/// </summary>
		private static ulong Signature
		{
			get
			{
				return mSignature;
			}
		}

		/// <summary>
		/// Change or get the default image format.
		/// </summary>
		/// <remarks>
		/// The default is in this object as Bmp (Bitmap), which means, when you use the extract without specifying the
		/// image type, it will extract the resource as a bitmap by default. 
		/// </remarks>
		public ImageFormat DefaultImageFormat
		{
			get
			{
				return mDefaultImageFormat;
			}
			set
			{
				mDefaultImageFormat = value;
			}
		}

		#region Main Object

		/// <summary>
		/// Open a resource archive by its file name.
		/// </summary>
		/// <param name="File"></param>
		/// <returns>False if the resource could not be opened.</returns>
		public bool Open(string File)
		{
			return Open(File, false);
		}

		/// <summary>
		/// Open a resource archive by its file name, with the option to open it as a resource archive in read-only.
		/// ReadOnly also gives the benefit of faster archive open.
		/// </summary>
		/// <param name="File"></param>
		/// <param name="ReadOnly">Open in read only mode or not</param>
		/// <returns>False if the resource could not be opened.</returns>
		public bool Open(string File, bool ReadOnly)
		{
			if (mArchive.Open(File, ReadOnly) == false)
			{
				return false;
			}

			// A new archive has no reserved data of its own, so the resource header has to be
			// written into it here, or a later Open would find nothing to read.
			if (mArchive.IsNew == true)
			{
				mHeader.Version = Version;
				mHeader.Signature = (long)Signature;
				// Size serializes the header into a scratch stream and measures it. The header is
				// a long plus two ints, so this is 8 + 4 + 4 = 16 bytes.
				mHeader.ResourceHeaderSize = mHeader.Size;

				MemoryStream SubData = new MemoryStream();
				BinaryWriter SubWriter = new BinaryWriter(SubData);

				if (mHeader.Write(SubWriter) == false)
				{
					// Close(false) keeps the half-initialised archive from being saved to disk.
					Close(false);
					return false;
				}

				//We have a new archive. So the archive itself does not 
				//set the reserved data. This is going to do it.
				mArchive.SetReservedData(SubData.ToArray());

				SubWriter.Close();
				SubData.Close();
			}
			else
			{
				if(IsResourceFile() == false)
				{
					mArchive.Close(false);
					return false;
				}

				byte[] InformationBytes = mArchive.GetReservedData();
				MemoryStream SubData = new MemoryStream(InformationBytes);
				BinaryReader SubReader = new BinaryReader(SubData);

				if (mHeader.Read(SubReader) == false)
				{
					Close(false);
					return false;
				}

				// A header from another class version is rejected. The archive is closed without
				// saving so the file on disk is not rewritten.
				if (mHeader.Version != Version)
				{
					Close(false);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Close the resource archive file and save if it was open for modification/write access.
		/// Same as calling Close(true).
		/// </summary>
		public void Close()
		{
			Close(true);
		}

		/// <summary>
		/// Close the resource archive file and save if it was open for access. By passing false, the
		/// resource archive file will not be saved when closed. 
		/// </summary>
		/// <param name="AutoSave">True to save and close, or false to close without saving.</param>
		public void Close(bool AutoSave)
		{ 
			mArchive.Close(AutoSave); 
		}

		/// <summary>
		/// Save the resource archive.
		/// </summary>
		/// <returns>False if the archive could not be saved.</returns>
		public bool Save()
		{ 
			return mArchive.Save(); 
		}

		/// <summary>
		/// Returns True if the file carries the resource signature. The file is opened in read-only mode.
		/// </summary>
		/// <param name="File">The resource file.</param>
		/// <returns>True if the file is a resource file.</returns>
		/// <remarks>
		/// If the file cannot be opened, the answer is 'no'.
		/// </remarks>
		public bool IsResourceFile(string File)
		{
			// A separate archive object is used so that the file this object has open is not
			// affected.
			Archive TempArchive = new Archive();
			if (TempArchive.Open(File, true) == false)
			{
				return false;
			}

			bool Results = IsResourceFile(TempArchive);
			TempArchive.Close(false);
			return Results;
		}

		/// <summary>
		/// Test if the open resource file carries the resource signature.
		/// </summary>
		/// <returns></returns>
		private bool IsResourceFile()
		{
			return IsResourceFile(mArchive);
		}

		private bool IsResourceFile(Archive ArchiveObject)
		{
			if (ArchiveObject.IsOpen == false)
			{
				return false;
			}

			byte[] InformationBytes = ArchiveObject.GetReservedData();
			if (InformationBytes == null)
			{
				return false;
			}

			// Fewer than eight bytes cannot hold the signature, and ReadUInt64 would throw on
			// them.
			if (InformationBytes.Length < Marshal.SizeOf(typeof(ulong)))
			{
				return false;
			}

			MemoryStream SubData = new MemoryStream(InformationBytes);
			BinaryReader SubReader = new BinaryReader(SubData);
			ulong Check = SubReader.ReadUInt64();
			SubReader.Close();
			SubData.Close();
			InformationBytes = null;

			if (Check == Signature)
			{
				return true;
			}

			return false;
		}

		#endregion

		#region Resources

		/// <summary>
		/// Remove all resources from this resources archive file.
		/// 
		/// If the archive was not in write mode, this will return with a false.
		/// </summary>
		/// <returns></returns>
		public bool RemoveAllResources()
		{
			if (mArchive.RemoveAllEntries() == false)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Take the bytes of a ResourceInfo structure and convert them to the structure.
		/// </summary>
		/// <param name="Bytes"></param>
		/// <returns></returns>
		private Types.ResourceInfo ConvertBytesToResourceInfo(byte[] Bytes)
		{
			MemoryStream SubData = new MemoryStream(Bytes);
			BinaryReader SubReader = new BinaryReader(SubData);
			
			Types.ResourceInfo InfoObject = new Types.ResourceInfo();

			if (InfoObject.Read(SubReader) == false)
			{
				return null;
			}

			SubReader.Close();
			SubData.Close();

			return InfoObject;
		}

		/// <summary>
		/// Take a resource structure and convert it to bytes.
		/// </summary>
		/// <param name="Info"></param>
		/// <returns></returns>
		private byte[] ConvertResourceInfoToBytes(Types.ResourceInfo Info)
		{
			MemoryStream SubData = new MemoryStream();
			BinaryWriter SubWriter = new BinaryWriter(SubData);

			if (Info.Write(SubWriter) == false)
			{
				return null;
			}

			byte[] InformationBytes = SubData.ToArray();
			SubWriter.Close();
			SubData.Close();

			return InformationBytes;
		}

		/// <summary>
		/// Test if the resource exists in the open archive.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public bool IsResource(string Name)
		{
			return mArchive.IsEntry(Name);
		}

		/// <summary>
		/// Generate a list of all resources in the resource file.
		/// </summary>
		/// <returns></returns>
		private List<Types.ResourceInfo> GenerateResourceList()
		{
			if(IsOpen == false)
			{
				return null;
			}

			List<Types.ResourceInfo> Infos = new List<Types.ResourceInfo>();

			// Entries whose resource info cannot be read are left out. The result is null when the
			// archive is closed and an empty list when it has no entries.
			foreach(Types.Entry EntryObject in mArchive.Directory)
			{
				Types.ResourceInfo Info = GetResourceInfo(EntryObject);
				if (Info != null)
				{
					Infos.Add(Info);
				}
			}

			return Infos;
		}

		/// <summary>
		/// Find a resource by its name.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public Types.Entry GetEntry(string Name)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (Name == null)
			{
				return null;
			}

			return mArchive.GetEntry(Name);
		}

		/// <summary>
		/// Get the resource information about the specified resource name.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public Types.ResourceInfo GetResourceInfo(string Name)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (Name == null)
			{
				return null;
			}

			Types.Entry EntryObject = mArchive.GetEntry(Name);
			if (EntryObject == null)
			{
				return null;
			}

			return GetResourceInfo(EntryObject);
		}

		/// <summary>
		/// Return the resource information about the entry object.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public Types.ResourceInfo GetResourceInfo(Types.Entry e)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (e == null)
			{
				return null;
			}

			// This only accepts entries that belong to this archive.
			if (mArchive.IsEntry(e) == false)
			{
				return null;
			}

			// The resource description lives in the entry's own reserved data, which AddToArchive
			// writes.
			return ConvertBytesToResourceInfo(mArchive.GetReservedData(e));
		}
		#endregion

		#region Add and Delete

		/// <summary>
		/// Add a resource to the resource file with it's resource information and the data to add.
		/// </summary>
		/// <param name="ResourceInfo"></param>
		/// <param name="Data"></param>
		/// <param name="Save"></param>
		/// <returns></returns>
		private bool AddToArchive(Types.ResourceInfo ResourceInfo, byte[] Data, bool Save)
		{
			if (IsOpen == false)
			{
				return false;
			}

			if (Name == null || ResourceInfo == null || Data == null)
			{
				return false;
			}

			MemoryStream SubData = new MemoryStream();
			try
			{
				SubData.Write(Data, 0, Data.Length);
			}
			catch
			{
				return false;
			}

			// The entry is named after ResourceInfo.Name, so lookups by resource name find it by
			// that same string.
			Types.Entry EntryObject = mArchive.AddData(SubData, ResourceInfo.Name, "", false);
			if (EntryObject == null)
			{
				return false;
			}

			// This must come after AddData, because the entry has to exist before its reserved
			// data can be set.
			if (mArchive.SetReservedData(EntryObject, ConvertResourceInfoToBytes(ResourceInfo)) == false)
			{
				return false;
			}

			// Passing Save as false lets a caller add several resources and save once.
			if (Save == true)
			{
				this.Save();
			}

			return true;
		}

		#endregion

		#region Extracting

		/// <summary>
		/// Extract any resource from this resource archive to a regular file.
		/// 
		/// This method will attempt to find the resource information about the resource and
		/// extract it in its proper method. If the resource is a text resource, then it will
		/// be extracted as text. The file extension will be automatically added if the target file
		/// has no extesion.
		/// 
		/// If the resource is a bitmap, it will be extracted as bmp by default, which can be changed by
		/// using the DefaultImageFormat variable.
		/// 
		/// If the resource is binary, this will attempt to extract it as binary. 
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <returns></returns>
		public bool ExtractToFile(string Name, string TargetFile)
		{
			return ExtractToFile(Name, TargetFile, true);
		}

		/// <summary>
		/// Extract any resource from this resource archive to a regular file.
		/// 
		/// This method will attempt to find the resource information about the resource and
		/// extract it in its proper method. If the resource is a text resource, then it will
		/// be extracted as text. The file extension will be automatically added if the target file
		/// has no extesion.
		/// 
		/// If the resource is a bitmap, it will be extracted as bmp by default, which can be changed by
		/// using the DefaultImageFormat variable.
		/// 
		/// If the resource is binary, this will attempt to extract it as binary. 
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <param name="AutoAddExtension">True to automatically add the extension</param>
		/// <returns></returns>
		public bool ExtractToFile(string Name, string TargetFile, bool AutoAddExtension)
		{
			if (IsOpen == false)
			{
				return false;
			}

			//Find the object then decide what type it holds by extracting it as such.
			if (Name == null)
			{
				return false;
			}

			Types.ResourceInfo Info = GetResourceInfo(Name);
			if (Info == null)
			{
				return false;
			}

			// The stored type byte picks the extractor. Binary output never gets an extension
			// added, and an unknown type byte gives false.
			bool Results = true;
			switch (Info.TypeAsEnum)
			{
				case Types.ResourceType.Binary:
					Results = ExtractBinaryToFile(Name, TargetFile);
					break;
				case Types.ResourceType.Text:
					Results = ExtractTextToFile(Name, TargetFile, AutoAddExtension);
					break;
				case Types.ResourceType.Image:
					// Image resources use DefaultImageFormat here, whereas the ExtractBitmapToFile
					// overloads without a format always use Bmp.
					Results = ExtractBitmapToFile(Name, TargetFile, DefaultImageFormat, AutoAddExtension);
					break;
				default:
					Results = false;
					break;
			}

			return Results;
		}
		#endregion
		
		#region Bitmap

		/// <summary>
		/// Extract a bitmap resource to a file.
		/// </summary>
		/// <param name="Name">Resource name</param>
		/// <param name="TargetFile">The new file name</param>
		/// <returns></returns>
		public bool ExtractBitmapToFile(string Name, string TargetFile)
		{
			return ExtractBitmapToFile(Name, TargetFile, ImageFormat.Bmp, true);
		}

		/// <summary>
		/// Extract a bitmap resource to a file.
		/// </summary>
		/// <param name="Name">Resource name</param>
		/// <param name="TargetFile">The new file name</param>
		/// <param name="AutoAddExtension">True to automatically add the extension based upon the format, else false</param>
		/// <returns></returns>
		public bool ExtractBitmapToFile(string Name, string TargetFile, bool AutoAddExtension)
		{
			return ExtractBitmapToFile(Name, TargetFile, ImageFormat.Bmp, AutoAddExtension);
		}

		/// <summary>
		/// Extract a bitmap resource to a file.
		/// </summary>
		/// <param name="Name">Resource name</param>
		/// <param name="TargetFile">The new file name</param>
		/// <param name="Format">Format to save the image as</param>
		/// <returns></returns>
		public bool ExtractBitmapToFile(string Name, string TargetFile, ImageFormat Format)
		{
			return ExtractBitmapToFile(Name, TargetFile, Format, true);
		}

		/// <summary>
		/// Extract a bitmap resource to a file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <param name="Format"></param>
		/// <param name="AutoAddExtension">True to automatically add the extension based upon the format, else false</param>
		/// <returns></returns>
		public bool ExtractBitmapToFile(string Name, string TargetFile, ImageFormat Format, bool AutoAddExtension)
		{
			Bitmap Image = ExtractBitmap(Name);
			if (Image == null)
			{
				return false;
			}

			// An extension is only added when TargetFile has none. "pic" with Png becomes
			// "pic.png", but "pic.jpg" keeps its name and is still written as PNG.
			if (System.IO.Path.HasExtension(TargetFile) == false)
			{
				if (AutoAddExtension == true)
				{
					string Extension = "";
					if (ImageFormat.Bmp == Format)
					{
						Extension = ".bmp";
					}
					else if (ImageFormat.Emf == Format)
					{
						Extension = ".emf";
					}
					else if (ImageFormat.Exif == Format)
					{
						Extension = ".exif";
					}
					else if (ImageFormat.Gif == Format)
					{
						Extension = ".gif";
					}
					else if (ImageFormat.Icon == Format)
					{
						Extension = ".ico";
					}
					else if (ImageFormat.Jpeg == Format)
					{
						Extension = ".jpeg";
					}
					else if (ImageFormat.MemoryBmp == Format)
					{
						// MemoryBmp is saved to a file with the same .bmp extension as Bmp.
						Extension = ".bmp";
					}
					else if (ImageFormat.Png == Format)
					{
						Extension = ".png";
					}
					else if (ImageFormat.Tiff == Format)
					{
						Extension = ".tiff";
					}
					else if (ImageFormat.Wmf == Format)
					{
						Extension = ".wmf";
					}
					else
					{
						Extension = "";
					}

					TargetFile = System.IO.Path.ChangeExtension(TargetFile, Extension);
				}
			}

			try
			{
				// Any exception from GDI+ or the file system is reported as false.
				Image.Save(TargetFile, Format);
			}
			catch
			{
				return false;
			}
			finally
			{
				Image.Dispose();
			}

			return true;
		}

		/// <summary>
		/// Extract an image resource as a bitmap.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public Bitmap ExtractBitmap(string Name)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (Name == null)
			{
				return null;
			}

			Types.Entry EntryObject = GetEntry(Name);
			if (EntryObject == null)
			{
				return null;
			}

			Types.ResourceInfo Info = GetResourceInfo(EntryObject);
			if (Info == null)
			{
				return null;
			}

			if (Info.TypeAsEnum != Types.ResourceType.Image)
			{
				return null;
			}

			MemoryStream SubData = new MemoryStream();
			if (mArchive.Extract(EntryObject, SubData, false, true) == false)
			{
				return null;
			}

			// SubData is not disposed because a Bitmap built from a stream needs that stream for
			// its whole lifetime.
			return new Bitmap(SubData);
		}

		/// <summary>
		/// Add a bitmap to the resource file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="Image"></param>
		/// <returns></returns>
		public bool Add(string Name, Bitmap Image)
		{
			return Add(Name, Image, true);
		}

		/// <summary>
		/// Add a bitmap to the resource file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="Image"></param>
		/// <param name="Save"></param>
		/// <returns></returns>
		/// <remarks>
		/// This will accept any bitmap of any color bit depth. The image is stored in the png format.
		/// </remarks>
		public bool Add(string Name, Bitmap Image, bool Save)
		{ 
			if (IsOpen == false)
			{ 
				return false;
			}

			if (Image == null)
			{
				return false;
			}

			//Save it to a stream of bytes since the image is not the same as the bits in the image.
			MemoryStream SubData = new MemoryStream();
			try
			{
				// PNG is lossless and accepts any source bit depth, so every image resource is
				// stored as PNG whatever its original format.
				Image.Save(SubData, ImageFormat.Png);
			}
			catch
			{
				return false;
			}
			byte[] Data = SubData.ToArray();

			Types.ResourceInfo Info = new Types.ResourceInfo();
			Info.Type = (byte)Types.ResourceType.Image;
			Info.Name = Name;
			// Width and height are recorded so that ResourceList can report them without decoding
			// the image.
			Info.ImageWidth = Image.Width;
			Info.ImageHeight = Image.Height;
			Info.TextLength = 0;
			Info.BinaryLength = 0;
			Info.DataSize = Data.Length;
			// This has to be measured after Name is set, because the string adds its length prefix
			// and its UTF-8 bytes. For example, the six ints take 24 bytes, "pix16.png" takes 1 +
			// 9, and Type takes 1, giving 35.
			Info.ResourceInfoSize = Info.Size;

			if (AddToArchive(Info, Data, Save) == false)
			{
				return false;
			}

			return true;
		}

		#endregion

		#region Text

		/// <summary>
		/// Extract a text resource to a file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <returns></returns>
		public bool ExtractTextToFile(string Name, string TargetFile)
		{
			return ExtractTextToFile(Name, TargetFile, true);
		}

		/// <summary>
		/// Extract a text resource to a file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <param name="AutoAddExtension">True to add an extension to the file automatically.</param>
		/// <returns></returns>
		public bool ExtractTextToFile(string Name, string TargetFile, bool AutoAddExtension)
		{
			string Text = ExtractText(Name);
			if (Text == null)
			{
				return false;
			}

			if (System.IO.Path.HasExtension(TargetFile) == false)
			{
				if (AutoAddExtension == true)
				{
					string Extension = "";
					if (Tools.IsXmlText(Text) == true)
					{
						Extension = ".xml";
					}
					else
					{
						Extension = ".txt";
					}

					TargetFile = System.IO.Path.ChangeExtension(TargetFile, Extension);
				}
			}

			bool Results = true;
			
			System.IO.StreamWriter File = null;
			try
			{
				// StreamWriter overwrites an existing file and writes UTF-8 without a byte order
				// mark.
				File = new System.IO.StreamWriter(TargetFile);
			}
			catch
			{
				return false;
			}
			
			//Write
			try
			{
				File.Write(Text);
			}
			catch
			{
				Results = false;
			}

			//End the file.
			File.Close();

			return Results;
		}

		/// <summary>
		/// Extract a text resource to a string. Use this to retrieve text data from the resource archive.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public string ExtractText(string Name)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (Name == null)
			{
				return null;
			}

			Types.Entry EntryObject = GetEntry(Name);
			if (EntryObject == null)
			{
				return null;
			}

			Types.ResourceInfo Info = GetResourceInfo(EntryObject);
			if (Info == null)
			{
				return null;
			}

			if (Info.TypeAsEnum != Types.ResourceType.Text)
			{
				return null;
			}

			MemoryStream SubData = new MemoryStream();
			BinaryReader SubReader = new BinaryReader(SubData);
			
			if (mArchive.Extract(EntryObject, SubData, false, true) == false)
			{
				return null;
			}

			// This rewinds so that ReadString starts at the first byte that Extract wrote.
			SubData.Seek(0, SeekOrigin.Begin);

			// ReadString expects exactly the length-prefixed form written by Add(string, string,
			// bool). Text stored any other way will not decode.
			return SubReader.ReadString();
		}

		/// <summary>
		/// Add a text resource to the resource archive.
		/// </summary>
		/// <param name="Name">The name of the text resource</param>
		/// <param name="Text">The text to save to the resource archive</param>
		/// <returns></returns>
		public bool Add(string Name, string Text)
		{
			return Add(Name, Text, true);
		}

		/// <summary>
		/// Add a text resource to the resource archive.
		/// </summary>
		/// <param name="Name">The name of the text resource</param>
		/// <param name="Text">The text to save to the resource archive</param>
		/// <param name="Save">True to save the resource archive right away.</param>
		/// <returns></returns>
		public bool Add(string Name, string Text, bool Save)
		{
			if (IsOpen == false)
			{
				return false;
			}

			if (Text == null)
			{
				return false;
			}

			byte[] Data = null;
			try
			{
				MemoryStream SubData = new MemoryStream();
				BinaryWriter SubWriter = new BinaryWriter(SubData);

				// BinaryWriter.Write(string) stores UTF-8 bytes behind a 7-bit encoded length. For
				// example, "hello" takes 1 + 5 = 6 bytes, and 200 ASCII characters take 2 + 200 =
				// 202.
				SubWriter.Write(Text);
				SubWriter.Flush();

				Data = SubData.ToArray();

				SubWriter.Close();
				SubData.Close();
			}
			catch
			{
				return false;
			}

			Types.ResourceInfo Info = new Types.ResourceInfo();
			Info.Type = (byte)Types.ResourceType.Text;
			Info.Name = Name;
			Info.ImageWidth = 0;
			Info.ImageHeight = 0;
			// TextLength counts UTF-16 characters, while DataSize counts stored bytes including
			// the length prefix. The two differ for any text, and more so for non-ASCII text.
			Info.TextLength = Text.Length;
			Info.BinaryLength = 0;
			Info.DataSize = Data.Length;
			Info.ResourceInfoSize = Info.Size;

			if (AddToArchive(Info, Data, Save) == false)
			{
				return false;
			}

			return true;
		}
		#endregion

		#region Binary

		/// <summary>
		/// Extract a binary resource to a file.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="TargetFile"></param>
		/// <returns></returns>
		public bool ExtractBinaryToFile(string Name, string TargetFile)
		{
			//Make sure we have the resource and we can extract it properly
			//and we can.
			byte[] BinaryData = ExtractBinary(Name);
			if(BinaryData == null)
			{
				return false;
			}

			//We can do it all.
			bool Results = true;

			System.IO.FileStream File = null;
			try
			{
				// FileMode.Create truncates an existing file, and FileShare.None blocks other
				// opens while it is written.
				File = new System.IO.FileStream(TargetFile, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
			}
			catch
			{
				return false;
			}

			//Write
			try
			{
				// If the write fails the file is still closed, and whatever was written stays on
				// disk.
				File.Write(BinaryData, 0, BinaryData.Length);
			}
			catch
			{
				Results = false;
			}

			//End the file.
			File.Close();

			//Exit this method.
			return Results;
		}

		/// <summary>
		/// Extract a binary resource to a byte array.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public byte[] ExtractBinary(string Name)
		{
			if (IsOpen == false)
			{
				return null;
			}

			if (Name == null)
			{
				return null;
			}

			Types.Entry EntryObject = GetEntry(Name);
			if (EntryObject == null)
			{
				return null;
			}

			Types.ResourceInfo Info = GetResourceInfo(EntryObject);
			if (Info == null)
			{
				return null;
			}

			MemoryStream SubData = new MemoryStream();
			
			if (mArchive.Extract(EntryObject, SubData, false, true) == false)
			{
				return null;
			}

			byte[] Results = SubData.ToArray();
			SubData.Close();
			
			return Results;
		}

		/// <summary>
		/// Add a binary resource.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="BinaryData"></param>
		/// <returns></returns>
		public bool Add(string Name, byte[] BinaryData)
		{
			return Add(Name, BinaryData, true);
		}

		/// <summary>
		/// Add a binary resource.
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="BinaryData"></param>
		/// <param name="Save"></param>
		/// <returns></returns>
		public bool Add(string Name, byte[] BinaryData, bool Save)
		{
			if (IsOpen == false)
			{
				return false;
			}

			if (BinaryData == null)
			{
				return false;
			}

			Types.ResourceInfo Info = new Types.ResourceInfo();
			Info.Type = (byte)Types.ResourceType.Binary;
			Info.Name = Name;
			Info.ImageWidth = 0;
			Info.ImageHeight = 0;
			Info.TextLength = 0;
			// Binary data is stored raw, so BinaryLength and DataSize are always equal.
			Info.BinaryLength = BinaryData.Length;
			Info.DataSize = BinaryData.Length;
			Info.ResourceInfoSize = Info.Size;

			if (AddToArchive(Info, BinaryData, Save) == false)
			{
				return false;
			}

			return true;
		}
		#endregion
	}
}
