using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using TalveRa.X3Zip.Types;
using TalveRa.ZLIB;

namespace TalveRa.X3Zip {
	/// <summary>
	/// Archive keeps one open FileStream and lays the file out as: any bytes that were there
	/// before, then entry data from StartData, then the directory at StartDirectory (stored
	/// compressed when that is smaller), then the header at StartInfo. ReadInfo expects the file to
	/// end with a 4-byte header length followed by the 8-byte signature. The directory and header
	/// on disk only match the entries in memory after Save.
	/// </summary>
	public class Archive {
		#region Constructors
		public Archive() {}
		#endregion

		#region Object Properties
		/// <summary>
		/// Gets/Sets the Archive Overwrite Flag
		/// </summary>
		/// <remarks>
		/// If set to true files that are extracting using one of the extracting Functions will overwrite files
		/// in the target directory that already exist (have the same name).<br/>
		/// Defaults to True.
		/// </remarks>
		public bool Overwrite {
			get {return mOverwrite;}
			set {mOverwrite = value;}
		}
		/// <summary>
		/// Gets/Sets if the archive uses Checksums for its data operations
		/// </summary>
		/// <remarks>
		/// If set to true, all data stored in the archive will be checksummed, if possible, each time it is
		/// used.<br/>
		/// Defaults to True.
		/// </remarks>
		public bool UseChecksum {
			get {return mUseChecksum;}
			set {mUseChecksum = value;}
		}
		/// <summary>
		/// Read only, returns the result of the last Extract operation that used a Checksum
		/// (see UseChecksum)
		/// </summary>
		/// <remarks>
		/// After an extract operation is performed on a Entry, the extracted data of that Entry is checked against
		/// the CheckSum created when the Entry was created. The result is used to set this value. This value returns
		/// true if the last extraction of an Entry created a checksum of the extracted data and the 
		/// according extract function returned true, but the data did not match the checksum of the original data.
		/// </remarks>
		public bool ChecksumFailed {
			get {return mChecksumFailed;}
		}
		/// <summary>
		/// Read only, returns the X3Zip Archive Version
		/// </summary>
		public static int Version {
			get {return mVersion;}
		}
		/// <summary>
		/// Read only, returns the FileVersion of the open Archive
		/// </summary>
		/// <remarks>
		/// Sometimes an X3Zip version is compatible with a earlier File version.
		/// </remarks>
		public int FileVersion {
			get {return mFileInfo.Version;}
		}
		/// <summary>
		/// Read/Write , Gets/Sets ReadOnly state of the Archive
		/// </summary>
		/// <remarks>
		/// This signifies whether changes can be written to the archive or not.
		/// Calls to Create the archive, or to save changes to the archive have no
		/// meaning or effect if the archive is in 'ReadOnly' mode.
		/// </remarks>
		public bool ReadOnly {
			get {return mReadOnly;}
			set {mReadOnly = value;}
		}
		/// <summary>
		/// Read Only, Returns true when an archive is considered open
		/// </summary>
		public bool IsOpen {
			get {return mIsOpen;}
		}
		/// <summary>
		/// Read only, returns whether the Archive is new or not
		/// </summary>
		/// <remarks>
		/// If an X3Zip file did not exist before open was called 'IsNew' will be true. If the file
		/// did exist and was a valid X3Zip archive file, 'IsNew' will be false.
		/// </remarks>
		public bool IsNew {
			get {return mIsNew;}
		}
		/// <summary>
		/// Read only, returns the Path of the open Archive, if one is open
		/// </summary>
		public string File {
			get {return mFile;}
		}
		/// <summary>
		/// Read/Write, Gets/Sets the Archive Name
		/// </summary>
		/// <remarks>
		/// The Archive Name is stored in a special location for name spefic information withing the
		/// archive. The Archive Name is independent of the filename created on disk.
		/// </remarks>
		public string Name {
			get {return mFileInfo.Name;}
			set {
				mFileInfo.Name = value;
				// The name is part of the header, so the header size is recomputed whenever it
				// changes.
				mFileInfo.ZipHeaderSize = mFileInfo.Size;
			}
		}
		/// <summary>
		/// Read only, returns the total size of all Entry data in the archive of altered sizes, if the
		/// archive has been altered
		/// </summary>
		/// <remarks>
		/// This is not the true size of the opened archive file on disk (use SizeOfFile() for the FileSize).
		/// This returns the size of the file data not counting X3Zip Directory or other metadata.
		/// </remarks>
		public long DataSize {
			get {return SizeOfData(true);}
		}
		/// <summary>
		/// Read only, returns the total unaltered size of all data in the archive
		/// </summary>
		public long DataSizeOriginal {
			get {return SizeOfData(false);}
		}
		/// <summary>
		/// Read only, returns the difference in file size of the original archive data to the
		/// modified archive data
		/// </summary>
		public long DataSizeDifference {
			get {
				// The result is always non-negative. For example, 1,000 original bytes stored as
				// 600 gives 400, and the same result comes back if the figures are swapped.
				long Diff = SizeOfData(false) - SizeOfData(true);
				if(Diff < 0)
					Diff = Diff * -1;
				return Diff;
			}
		}
		/// <summary>
		/// Read only, returns the total number of entries in the archive
		/// </summary>
		public int TotalEntries {
			get {
				if(mEntries != null)
					return mEntries.Count;
				return 0;
			}
		}
		/// <summary>
		/// Read only, returns the default file extension for X3Zip Archive files
		/// </summary>
		/// <remarks>
		/// This retrieves the default file extension associated with X3Zip archives. Note
		/// that the X3Zip can open ANY file that contains an X3Zip Archive within it. With this in mind
		/// the recommended default extension for X3Zip containers (since X3Zip is one of many containers
		/// that a program can make use of) is "x3z". The extension is returned without the dot.
		/// </remarks>
		public static string DefaultExtension {
			get {return "x3z";}
		}
		/// <summary>
		/// Read only, returns a readonly collection of all entries
		/// </summary>
		/// <remarks>
		/// Returns a ReadOnlyCollection&lt;Entry&gt;
		/// </remarks>
		public ReadOnlyCollection<Entry> Directory {
			// AsReadOnly wraps the live list, so later adds and removes show through. The Entry
			// objects themselves can still be changed.
			get {return Entries.AsReadOnly();}
		}
		/// <summary>
		/// Read only, returns the Signature of an X3Zip Archive
		/// </summary>
		private static ulong Signature {
			get {return mSignature;}
		}
		/// <summary>
		/// Read only, returns the entry list
		/// </summary>
		private List<Entry> Entries {
			get {return mEntries;}
		}
		/// <summary>
		/// Read only, gets the File BinaryReader
		/// </summary>
		private BinaryReader Reader {
			get {return mBinaryReader;}
		}
		/// <summary>
		/// Read only, gets the File BinaryWrite
		/// </summary>
		private BinaryWriter Writer {
			get {return mBinaryWriter;}
		}
		#endregion

		#region Archive Stats
		/// <summary>
		/// Returns true if the file specified is an X3Zip archive
		/// </summary>
		/// <param name="FilePath">The file to test (absolute path recommended)</param>
		/// <remarks>
		/// Use to determine whether a given file is an X3Zip archive.
		/// </remarks>
		public static bool IsX3ZipFile(string FilePath) {
			FileStream fs;
			try {
				fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}catch {
				return false;
			}

			if(!(fs.CanSeek)) {
				fs.Close();
				return false;
			}

			try {
				// Signature is a ulong, so this seeks to the last 8 bytes. A file shorter than
				// that makes the seek throw, and the method returns false.
				fs.Seek(-1 * Marshal.SizeOf(Signature), SeekOrigin.End);
			}catch {
				fs.Close();
				return false;
			}
			ulong Sig = 0;
			BinaryReader br;
			try {
				br = new BinaryReader(fs);
				Sig = br.ReadUInt64();
			}catch {
				fs.Close();
				return false;
			}
			br.Close();

			if(Sig != Signature)
				return false;

			return true;
		}
		/// <summary>
		/// Returns true if the currently open archive is an X3Zip archive
		/// </summary>
		/// <remarks>
		/// This function will always return false if the archive is not currently open, since it
		/// checks the signature at the end of the open archive stream.<br/>
		/// Can be used as an extra precautionary check
		/// </remarks>
		private bool IsX3ZipFile() {
			if(!IsOpen)
				return false;
			// Files under 8 bytes cannot hold the signature, so they are rejected before seeking.
			if(mFileStream.Length < Marshal.SizeOf(typeof(ulong)))
				return false;
			if(!(mFileStream.CanSeek))
				return false;

			try {
				mFileStream.Seek(-1 * Marshal.SizeOf(typeof(ulong)), SeekOrigin.End);
			}catch {
				return false;
			}
			ulong Sig = 0;
			try {
				Sig = Reader.ReadUInt64();
			}catch {
				return false;
			}

			if(Sig != Signature)
				return false;

			return true;
		}
		/// <summary>
		/// Performs a simple test of the open archive
		/// </summary>
		/// <remarks>
		/// Performs a simple check for information that will occur if we needed to know if an internal
		/// archive file position or size is out of whack.<br/>
		/// Again, since this isn't static, we don't need to pass an instance of an archive in
		/// </remarks>
		private bool Validate() {
			if(mFileInfo.StartDirectory < 0 ||
				mFileInfo.ZipHeaderSize < 0 ||
				mFileInfo.StartData < 0 ||
				mFileInfo.StartData < 0 ||
				mFileInfo.StartInfo < 0 ||
				mFileInfo.Total < 0)
				return false;
			// Only files whose header version equals the current Version are accepted.
			if(mFileInfo.Version != Version)
				return false;
			// The file must be at least as long as the header and, below, as long as the total
			// stored entry data.
			if(mFileStream.Length < mFileInfo.ZipHeaderSize)
				return false;
			if(mFileStream.Length < SizeOfData(true))
				return false;
			return true;
		}

		/// <summary>
		/// Returns the total size, in bytes, on disk of the Archive Information (in bytes)
		/// </summary>
		/// <remarks>
		/// This function returns the size of the Archive Information. The archve information includes
		/// the size of the X3Zip Archive Headers, as well as the size of the directory and 
		/// the size of the information stored with function SetReservedData(). The sum is the
		/// information size of the X3Zip Archive; the description on this is good info for
		/// exploring X3Zip archive structure.
		/// </remarks>
		private int SizeOfInfo() {
			// Convert.ToInt32 throws OverflowException if the header size is above int.MaxValue.
			return Convert.ToInt32(mFileInfo.Size);
		}
		/// <summary>
		/// Returns the size, in bytes, on disk of the Archive Directory (alone)
		/// </summary>
		private int SizeOfDirectory() {
			// This serializes the whole directory just to measure it, so the cost grows with the
			// number of entries. The byte count is the uncompressed size.
			byte[] b=WriteDirectoryToMemory();
			return b.Length;
		}
		/// <summary>
		/// Returns the total size, in bytes, of data in the archive
		/// </summary>
		/// <remarks>
		/// This is not the true size of the archive on disk. Use SizeOfFile for that
		/// </remarks>
		public long SizeOfData() {
			return SizeOfData(true);
		}
		/// <summary>
		/// Returns the original or altered total size of all the data in the archive
		/// </summary>
		/// <param name="StoredSize">True uses the stored data sizing, false uses the orignal size</param>
		/// <remarks>
		/// This returns the true total figures based on all data in the opened archive.
		/// This is not the true size of the archive on disk (use SizeOfFile() for that).
		/// </remarks>
		public long SizeOfData(bool StoredSize) {
			// Returns 0 when no archive is open. Folder entries add nothing because their sizes
			// are 0.
			if(!IsOpen)
				return 0;
			long Sum = 0;
			foreach(Entry e in Directory) {
				if(StoredSize)
					Sum += e.SizeStored;
				else
					Sum += e.SizeOriginal;
			}
			return Sum;
		}
		/// <summary>
		/// Returns the size of any file in bytes
		/// </summary>
		/// <param name="FilePath">The path of the file to check</param>
		/// <remarks>
		/// This function is used to determine the true file size of any given file, including archives.
		/// If the path given is the path of the open archive, this will defer to length of that file.
		/// Use any absolute or relative path like any other file access operation.
		/// </remarks>
		public long SizeOfFile(string FilePath) {
			//if it is the path to the open archve, return the length of the open stream
			if(String.Compare(Path.GetFullPath(FilePath), File) == 0)
				return SizeOfFile();
			//not the archive, use the length of the file on disk
			FileInfo fi = new FileInfo(FilePath);
			return fi.Length;
		}
		/// <summary>
		/// Returns the total size on disk, in bytes, of the open archive (or -1 if unable to open)
		/// </summary>
		public long SizeOfFile() {
			// A closed archive returns -1 so it can be told apart from an empty file.
			if(!IsOpen)
				return -1;
			return mFileStream.Length;
		}

		#endregion

		#region Writing/Reading/Flush

		/// <summary>
		/// Writes the Headers to the opened Archive
		/// </summary>
		/// <returns>True on success, false otherwise</returns>
		/// <remarks>
		/// Once an archive file has been opened, this function is used to write changes in the archive
		/// information, such as entry changes, flushing and creating new archive information inside
		/// the opened archive file.
		/// </remarks>
		private bool WriteInfo() {
			//cannot write if not open
			if(!IsOpen)
				return false;
			//don't write it if it is readonly
			if(ReadOnly)
				return false;

			//set the size we'll write into the archive, the size of info, the directory and total entries
			mFileInfo.ZipHeaderSize = SizeOfInfo();
			// DirectorySize is the uncompressed directory length. WriteDirectory stores the same
			// value, and ReadDirectory compares against it after decompressing.
			mFileInfo.DirectorySize = SizeOfDirectory();
			mFileInfo.Total = Entries.Count;

			//seek the position in the archive to write the archive info
			mFileStream.Seek(mFileInfo.StartInfo, SeekOrigin.Begin);
			if(!mFileInfo.Write(Writer))
				return false;

			//don't forget to cut off the end of the file if .Write() wrote less than the file was before
			mFileStream.SetLength(mFileStream.Position);

			return true;
		}
		/// <summary>
		/// Reads the Archive Header Information from the end of a IXRONIX Zip file
		/// </summary>
		private bool ReadInfo() {
			long EndPos = 0;
			if(!IsOpen)
				return false;

			//get to the end of the file, remove the Signature size from the pos and size of the length int
			//and we'll be at the position of the info length
			EndPos -= Marshal.SizeOf(typeof(ulong));
			EndPos -= Marshal.SizeOf(typeof(int));
			// This seeks 12 bytes back from the end, 8 for the signature and 4 for the header
			// length, to land on the stored header length.
			mFileStream.Seek(EndPos, SeekOrigin.End);

			//set the header size and seek to the begin of the header, counted back from the end of the file
			mFileInfo.ZipHeaderSize = Reader.ReadInt32();
			// The header length is counted back from the end of the file, so it includes the
			// trailing length and signature. For example, a 10,000-byte file with a header length
			// of 200 has its header starting at byte 9,800.
			mFileStream.Seek(-1 * mFileInfo.ZipHeaderSize, SeekOrigin.End);

			//now read the headers
			if(!mFileInfo.Read(Reader))
				return false;

			return true;
		}

		private byte[] WriteDirectoryToMemory() {
			if(!IsOpen)
				return null;
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);

			//write all the entries to the memory stream the same way
			//we write entries to the program filestream, but this time
			//in memory, rather than saving space by working directly with the archive on disk
			foreach(Entry e in Entries)
				e.Write(bw);

			bw.Flush();
			return ms.ToArray();
		}

		private bool WriteDirectory() {
			if(!IsOpen || ReadOnly)
				return false;

			byte[] buff = WriteDirectoryToMemory();

			// The uncompressed length is kept so that ReadDirectory can check the size it gets
			// back after decompressing.
			mFileInfo.DirectorySize = buff.Length;
			
			//Attempt to compress the directory
			byte[] outbuff = null;
			bool Status = Tools.Zip(buff, ref outbuff, true);
			//if we did, and the length is less than the total, we can save space, so switch to outbuff
			if(Status && (buff.Length > 0) && (outbuff.Length < buff.Length)) {
				buff = new byte[outbuff.Length];
				Buffer.BlockCopy(outbuff, 0, buff, 0, outbuff.Length);
				mFileInfo.CompressedDirectory = true; //note in the header this is the case
			}else
				mFileInfo.CompressedDirectory = false;

			// DirectoryStoredSize is the byte count actually on disk, compressed or not.
			// ReadDirectory reads exactly this many bytes.
			mFileInfo.DirectoryStoredSize = buff.Length;

			mFileStream.Seek(mFileInfo.StartDirectory, SeekOrigin.Begin);
			Writer.Write(buff);
			Writer.Flush();
			
			// The header goes directly after the directory, so WriteDirectory must run before
			// WriteInfo. Save and Open keep that order.
			mFileInfo.StartInfo = mFileStream.Position;
			
			return true;
		}

		private bool ReadDirectoryFromMemory(byte[] Bytes) {
			if(!IsOpen)
				return false;

			MemoryStream ms = new MemoryStream(Bytes);
			BinaryReader br = new BinaryReader(ms);

			Entries.Clear();
			// Exactly Total entries are read, and the list is cleared first so reloading never
			// appends to old entries.
			for(int i = 0; i < mFileInfo.Total; i++) {
				Entry e = new Entry();
				e.Read(br);
				Entries.Add(e);
			}
			return true;
		}
		private bool ReadDirectory() {
			if(!IsOpen)
				return false;

			// A stored size of 0 means an empty directory, and nothing is read from the file.
			if(mFileInfo.DirectoryStoredSize == 0) {
				Entries.Clear();
				return true;
			}

			mFileStream.Seek(mFileInfo.StartDirectory, SeekOrigin.Begin);
			byte[] buff = Reader.ReadBytes(mFileInfo.DirectoryStoredSize);

			if(mFileInfo.CompressedDirectory) {
				byte[] outbuff = null;
				Tools.Zip(buff, ref outbuff, false); //Directory is compressed, so false means decompress
				buff = new byte[outbuff.Length];
				Buffer.BlockCopy(outbuff, 0, buff, 0, outbuff.Length);
			}
			// A length that differs from the recorded uncompressed size makes the open fail, which
			// catches a damaged or mis-sized directory.
			if(buff.Length != mFileInfo.DirectorySize)
				return false;

			if(!ReadDirectoryFromMemory(buff))
				return false;

			return true;
		}
		#endregion

		#region Accessor Functions
		/// <summary>
		/// Gets an entry object from the specified Entry Path (in the Archive object)
		/// </summary>
		/// <param name="Path">
		/// The path to the entry in the archive
		/// </param>
		/// <returns>The Entry object, or null if it does not exist</returns>
		public Entry GetEntry(string Path) {
			Entry e=null;
			try {
				// Matching is on Destination without regard to case. The first match is returned,
				// and null when there is none.
				e=mEntries.Find(delegate(Entry re) { if(String.Compare(re.Destination, Path, true) == 0) return true; return false; });
			}catch {}
			return e;
		}
		/// <summary>
		/// Returns true if a given Entry exists
		/// </summary>
		/// <param name="FileName">The File Name of the Entry (not the path, not the destination)</param>
		/// <param name="FilePath">The Path of the Entries File</param>
		/// <returns>True if the Entry exists in the archive, false otherwise</returns>
		/// <remarks>
		/// This function works with Entries in the opened archive, only checking the name and path
		/// of Entries in the opened archive (Archive.IsEntry = true only means an entry with the Name and Path
		/// was found in the opened archive, not that it exists on disk somewhere else.
		/// </remarks>
		public bool IsEntry(string FileName, string FilePath) {
			// Both name and path are compared without regard to case, so "A.txt" in "Img" matches
			// "a.TXT" in "img".
			return mEntries.Exists(delegate(Entry e) { if(String.Compare(e.FileName, FileName, true) == 0 && String.Compare(e.Path, FilePath, true) == 0) return true; return false; });
		}
		/// <summary>
		/// Returns true if a given Entry exists, by path (Destination) specification
		/// </summary>
		/// <param name="Path">The Destination Directory plus File Name of the entry to find</param>
		public bool IsEntry(string Path) {
			return mEntries.Exists(delegate(Entry e) { if(String.Compare(e.Destination, Path, true) == 0) return true; return false; });
		}
		/// <summary>
		/// Returns true if a given Entry exists
		/// </summary>
		/// <param name="e">The Entry to find the object for</param>
		/// <returns>True if the Entry exists in the archive, false otherwise</returns>
		/// <remarks>
		/// This function works with Entries in the opened archive, only with the object passed, it checks
		/// to see if the Entry object passed exists in the Opened archive, so false mean it does not.
		/// True means it does in the opened archive, not that it exists on disk somewhere.
		/// Passing null to this function will return false.
		/// </remarks>
		public bool IsEntry(Entry e) {
			return mEntries.Contains(e);
		}

		#endregion

		#region Opening/Closing Functions

		/// <summary>
		/// Creates or Opens an X3Zip Archive for processing
		/// </summary>
		/// <param name="File">The path to the filename to open, (the FileName)</param>
		/// <returns>Status of the Operation (true success, false failure)</returns>
		/// <remarks>
		/// This function takes a given filename, and either loads the X3Zip archive within if 
		/// it exists, or creates a new archive if it does not exist in that location. When an 
		/// archive is new, all other functions will work on the new archive with a basic
		/// archive header that has no entries (no directories).
		/// </remarks>
		public bool Open(string File) {
			return Open(File, false);
		}
		/// <summary>
		/// Creates or Opens an X3Zip Archive for processing
		/// </summary>
		/// <param name="File">The path to the filename to open, (the FileName)</param>
		/// <param name="ReadOnly">
		/// True creates file locks on the file specified preventing writing to the file. If the file
		/// does not exist, this option will fail, since no X3Zip Archive can be created in Read Only mode.
		/// False creates file locks to prevent other programs from writing (or reading) to the opened archive
		/// while it is being worked on locally.
		/// </param>
		/// <returns>Status of the Operation (true success, false failure)</returns>
		/// <remarks>
		/// This function takes a given filename, and either loads the X3Zip archive within if 
		/// it exists, or creates a new archive if it does not exist in that location. When an 
		/// archive is new, all other functions will work on the new archive with a basic
		/// archive header that has no entries (no directories).<br/>
		/// If an archive is loaded in Read Only mode, when the archive is closed (see the Close function)
		/// rather than a Save, the archive is simply closed, no attempt to flush is made (some programmers
		/// will use the Read only flag to signify that the archive is 'watch only' for caching remote
		/// archive configurations
		/// </remarks>
		public bool Open(string File, bool ReadOnly) {
			bool NewFile = false;
			if(System.IO.File.Exists(File))
				NewFile = false;
			else
				NewFile = true;

			FileAccess fa;
			FileShare fs;
			if(ReadOnly) {
				fa = FileAccess.Read;
				fs = FileShare.Read;
			}else {
				fa = FileAccess.ReadWrite;
				fs = FileShare.None;
			}

			try {
				// OpenOrCreate creates the file even in read-only mode. That is why the read-only
				// branch below can delete a file it just created.
				mFileStream = new FileStream(File, FileMode.OpenOrCreate, fa, fs);
				mBinaryReader = new BinaryReader(mFileStream);
				// A BinaryWriter refuses a stream it cannot write, so a read-only archive has none.
				mBinaryWriter = ReadOnly ? null : new BinaryWriter(mFileStream);
			}catch {
				Close();
				return false;
			}

			mFile = Path.GetFullPath(File);
			mReadOnly = ReadOnly;
			mIsOpen = true;
			// mIsOpen must already be true here, because the private IsX3ZipFile returns false
			// when the archive is not open. A file without the trailing signature is treated as a
			// new archive.
			if(NewFile || !IsX3ZipFile()) {
				//create new archive in it's place
				mIsNew = true;
				//bail, since we are readonly, no new file to create or info to write
				if(ReadOnly) {
					if(NewFile) {
						string CreatedFile = mFile;
						Close(false);
						//the file did not exist before and was only created by opening it, delete it
						System.IO.File.Delete(CreatedFile);
					}
					Close(false);
					return false;
				}

				// A new archive is appended after whatever the file already holds, so existing
				// bytes are kept and StartData, StartDirectory and StartInfo all begin at the old
				// end of the file. With an empty directory the header is written right there.
				long fpos = mFileStream.Seek(0, SeekOrigin.End);
				mFileInfo.Name = "UNKNOWN";
				mFileInfo.Version = Version;
				mFileInfo.DateCreated = DateTime.Now.ToBinary();
				mFileInfo.DirectorySize = 0;
				mFileInfo.Total = 0;
				mFileInfo.StartData = fpos;
				mFileInfo.StartDirectory = fpos;
				mFileInfo.StartInfo = fpos;
				mFileInfo.Signature = Signature;

				bool Fail = false;
				if(!WriteDirectory())
					Fail = true;
				if(!WriteInfo())
					Fail = true;
				if(Fail) {
					string CreatedFile = mFile;
					Close(false);
					if(NewFile) //the file did not exist before, delete the one we created
						System.IO.File.Delete(CreatedFile);
					return false;
				}
			}else {
				mIsNew = false;
				
				// The order matters: ReadInfo loads the offsets and Total, Validate checks them,
				// and ReadDirectory then uses StartDirectory, the sizes and Total.
				if(!ReadInfo()) {
					Close(false);
					return false;
				}
				if(!Validate()) {
					Close(false);
					return false;
				}
				if(!ReadDirectory()) {
					Close(false);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Application Convenience Function, closes the archive and saves, without needing to call save manually
		/// </summary>
		/// <param name="AutoSave">True closes the archive file saving (if the archive is not read only),
		/// false closes the archive file without saving</param>
		/// <remarks>
		/// This function can be called instead of using close and save separately. An autosave may be used
		/// if the X3Zip archive is not loaded in Read Only mode
		/// </remarks>
		public void Close(bool AutoSave) {
			// Saving happens only when the archive is open and writable. The rest of this method
			// also runs on a closed archive, so calling Close twice is harmless.
			if(AutoSave && IsOpen && !ReadOnly)
				Save();

			if(mBinaryReader != null)
				mBinaryReader.Close();
			if(mBinaryWriter != null)
				mBinaryWriter.Close();
			if(mFileStream != null)
				mFileStream.Close();
			mBinaryReader = null;
			mBinaryWriter = null;
			mFileStream = null;
			mFile = "";
			mReadOnly = false;
			mIsOpen = false;
			mIsNew = false;
			// Header and entries are cleared so a later Open starts from nothing left over from
			// this archive.
			mFileInfo.Clear();
			Entries.Clear();
		}
		/// <summary>
		/// Closes the archive file
		/// </summary>
		/// <remarks>
		/// Closes the archive file and properly flushes any changes made to it with Save()<br/>
		/// This function has no meaning if the archive is not open (nor does calling it cause an error).
		/// </remarks>
		public void Close() {
			Close(true);
		}

		/// <summary>
		/// Writes Current Header Information, flushing the archive file from a temporary state
		/// </summary>
		/// <remarks>
		/// This function is used to flush changes made to the archive file. When functions such
		/// as AddFolder, AddFile or AddData are called without saving, their changes are kept in the
		/// archive headers and directory in memory, but the directory and headers are not written to the file.<br/>
		/// Committing these changes is necessary to make the archive able to be loaded properly after shutdown.
		/// Programmers should use Save when a series of changes have been made to the archive and a temporary
		/// suspend or close operation is going to take place.<br/>
		/// Calling this function when the archive is ReadOnly has no meaning or effect.
		/// </remarks>
		public bool Save() {
			if(ReadOnly)
				return false;
			if(!WriteDirectory())
				return false;
			if(!WriteInfo())
				return false;
			return true;
		}
		#endregion

		#region Extract Functions

		/// <summary>
		/// Extracts an Entry from the opened archive to the given destination folder
		/// </summary>
		/// <param name="File">The path/filename of the entry to extract</param>
		/// <param name="ToFolder">The destination folder to extract to (absolute path recommended)</param>
		/// <returns>True on success, false otherwise</returns>
		public bool Extract(string File, string ToFolder) {
			return Extract(File, ToFolder, false);
		}
		/// <summary>
		/// Extracts an Entry from the opened archive to the given destination folder with more options
		/// </summary>
		/// <param name="File">The path/filename of the entry to extract</param>
		/// <param name="ToFolder">The destination folder to extract to (absolute path recommended)</param>
		/// <param name="IgnoreEntryPath">Causes the output file to be placed in the ToFolder Directory without backcreation
		/// of the entry's local paths. See notes for more on this.
		/// </param>
		/// <returns>True on success, false otherwise</returns>
		/// <remarks>
		/// This Function extracts a file from the given path in the opened archive to the given Destination
		/// directory. If The IgnoreEntryPath flag (default: false) is set true, the function will ignore
		/// the entry destination path, and simply extract the
		/// file to the specified folder. 
		/// </remarks>
		public bool Extract(string File, string ToFolder, bool IgnoreEntryPath) {
			if(!IsOpen)
				return false;
			Entry e=GetEntry(File);
			if(e == null)
				return false;
			return Extract(e, ToFolder, IgnoreEntryPath);
		}
		/// <summary>
		/// Extracts an Entry Object to a Destination Folder on the local disk
		/// (file or directory)
		/// </summary>
		/// <param name="e">The Entry Object to Extract</param>
		/// <param name="ToFolder">The OutputFolder (absolute path recommended)</param>
		/// <returns>True on Success, False otherwise</returns>
		public bool Extract(Entry e, string ToFolder) {
			return Extract(e, ToFolder, false);
		}

		/// <summary>
		/// Extracts an Entry Object to a Destination Folder on the local disk
		/// (file or directory)
		/// </summary>
		/// <param name="e">The Entry Object to Extract</param>
		/// <param name="ToFolder">The OutputFolder (absolute path recommended)</param>
		/// <param name="IgnoreEntryPath">Causes the output file to be placed in the ToFolder Directory
		/// without any local entry path directory creation of the destination (the path of the file within the archive)
		/// </param>
		/// <returns>True on Success, False otherwise</returns>
		/// <remarks>
		/// This function takes an Entry object (which obviously should be a part of the internal directory
		/// list, and not made by hand) and extracts that file object to the given destination.
		/// </remarks>
		public bool Extract(Entry e, string ToFolder, bool IgnoreEntryPath) {
			if(!IsOpen)
				return false;
			if(e == null)
				return false;
			if(!IsEntry(e))
				return false;

			// Dest may come from IgnoreEntryPath, from a rooted Destination taken as it is, or
			// from Destination under ToFolder. All three still have to pass the IsInsideFolder
			// test below, so a rooted Destination outside ToFolder is refused.
			string Dest="";
			//simplify process, don't do any more checks, set the destination path in these cases
			if(IgnoreEntryPath)
				Dest = Path.Combine(ToFolder, e.FileName);
			else if(Path.IsPathRooted(e.Destination))
				Dest = e.Destination;
			else
				Dest = Path.Combine(ToFolder, e.Destination);

			//the entry must resolve to a location within the output folder
			if(!IsInsideFolder(Dest, ToFolder))
				return false;

			// Folder entries hold no data, so extracting one only creates the directory.
			if(e.IsFolder) {
				if(!System.IO.Directory.Exists(Dest)) { //folder does not exists, create it if possible
					try {
						System.IO.Directory.CreateDirectory(Dest);
					}catch {
						return false;
					}
				}
			}else if(!(System.IO.File.Exists(Dest)) || (System.IO.File.Exists(Dest) && Overwrite)) {
				//NOTE: This is one of the most important features of the Extract function, since Extract allows
				//the programmer to use a base path for extraction (any specified ToFolder given), we need to auto-create
				//any local directories/folders not specified in the FileSystem, this code will make sure such a file
				//that is not rooted already will be created in the proper target directory, preventing file not
				//found errors or access denied errors (so say, extracting "stuff\a.txt" to "c:\datafolder" will
				//actually create the "c:\datafolder\stuff" directory).
				if(Tools.GetFilePath(Dest).Length > 0 && !System.IO.Directory.Exists(Tools.GetFilePath(Dest))) {
					try {
						System.IO.Directory.CreateDirectory(Tools.GetFilePath(Dest));
					}catch {
						return false;
					}
				}
				FileStream DestFS = null;
				try {
					// FileMode.Create truncates an existing file. This line is only reached when
					// the file is absent or Overwrite is true.
					DestFS = new FileStream(Dest, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
					if(DestFS == null)
						return false;
				}catch {
					return false;
				}
				//extract the file with a call to the other extraction function
				if(!Extract(e, DestFS, true))
					return false;
			}
			//a file that exists but can't be overwritten is not treated as an error, it is just not extracted
			return true;
		}

		/// <summary>
		/// Extracts an Entry from an X3Zip Archive File to a given file stream
		/// </summary>
		/// <param name="e">The Entry Object to extract</param>
		/// <param name="TargetStream">The Target Stream (in any mode that allows reading for the entire Stream,
		/// and if Checksums are on, Writing AND Reading on that stream</param>
		/// <param name="CloseTargetStream">If true, the stream will be closed after, if false, it will be left
		/// to the position after the extract</param>
		/// <returns>True on Success, False otherwise</returns>
		public bool Extract(Entry e, Stream TargetStream, bool CloseTargetStream) {
			return Extract(e, TargetStream, CloseTargetStream, false);
		}
		/// <summary>
		/// Extracts an Entry from an X3Zip Archive File to a given file stream
		/// </summary>
		/// <param name="e">The Entry Object to extract</param>
		/// <param name="TargetStream">The Target Stream (in any mode that allows reading for the entire Stream,
		/// and if Checksums are on, Writing AND Reading on that stream</param>
		/// <param name="CloseTargetStream">If true, the stream will be closed after, if false, it will be left
		/// to the position after the extract</param>
		/// <param name="MaintainStreamPosition">If true and the stream is Seekable and left open, the stream is
		/// repositioned to its original position in the stream, if false, it is left at its position after the extract</param>
		/// <returns>True on Success, False otherwise</returns>
		/// <remarks>
		/// This function takes an Entry object, finds the entry in the opened archive, and extracts it to
		/// the filestream given. This data is pure raw file
		/// data from the archive, so no special headers, just enough information as is in the given entry
		/// object (Entries have hte largest size with all meta-data inside).
		/// </remarks>
		public bool Extract(Entry e, Stream TargetStream, bool CloseTargetStream, bool MaintainStreamPosition) {
			if(!IsOpen)
				return false;
			if(e == null)
				return false;
			if(!IsEntry(e))
				return false;
			// The checksum is computed by reading the target stream back, so read access is
			// required only when UseChecksum is on.
			if(TargetStream == null || !TargetStream.CanWrite || (UseChecksum && !TargetStream.CanRead))
				return false;
			if(e.IsFolder)
				return false;

			long SavedPos=TargetStream.Position;
			ZOutputStream ZOut=null;
			// Stored bytes pass through ZOut on their way to TargetStream, so TargetStream
			// receives the data as the entry held it before it was added.
			if(e.Compressed) {
				ZOut=new ZOutputStream(TargetStream, true);
				if(ZOut==null)
					return false;
			}

			mFileStream.Seek(e.StartData, SeekOrigin.Begin);
			byte[] Buffer=new byte[mDefaultBufferSize];
			int ChunkSize=0;
			int BytesRead=0;
			long Remaining=e.SizeStored;

			// The data is copied in chunks of at most the buffer size. For example, a SizeStored
			// of 2,500,000 with a 1,048,576-byte buffer reads 1,048,576, then 1,048,576, then
			// 402,848. A SizeStored of 0 runs once, reading 0 bytes. An archive file that ends
			// early ends the loop when Read returns 0.
			do {
				if(Remaining <= mDefaultBufferSize)
					ChunkSize = (int)Remaining;
				else
					ChunkSize = mDefaultBufferSize;
				BytesRead = mFileStream.Read(Buffer, 0, ChunkSize);
				if(e.Compressed) {
					ZOut.Write(Buffer, 0, BytesRead);
				}else {
					TargetStream.Write(Buffer, 0, BytesRead);
				}
				Remaining=Remaining-BytesRead;
			}while(Remaining > 0 && BytesRead > 0);
			// finish() has to run before the checksum so that all output has reached TargetStream.
			if(e.Compressed) {
				ZOut.Flush();
				ZOut.finish();
			}

			// ChecksumFailed is overwritten by every stream extract. With UseChecksum off it is
			// always false.
			if(UseChecksum) {
				byte[] Checksum=Tools.Checksum(TargetStream);
				mChecksumFailed=!Tools.ChecksumCompare(Checksum, e.Checksum);
			}else {
				mChecksumFailed=false;
			}
			TargetStream.Flush();

			if(CloseTargetStream)
				TargetStream.Close();
			else {
				// The saved position is restored only when the stream stays open, can seek, and
				// MaintainStreamPosition is true. Otherwise the stream is left where the extract
				// ended.
				if(TargetStream.CanSeek) {
					if(MaintainStreamPosition)
						TargetStream.Seek(SavedPos, SeekOrigin.Begin);
				}
			}
			
			return true;
		}

		/// <summary>
		/// Extracts All the Entries in the Open Archive to the current application directory.
		/// </summary>
		/// <returns>True on success, false otherwise.</returns>
		public bool ExtractAll() {
			return ExtractAll(System.IO.Directory.GetCurrentDirectory());
		}
		/// <summary>
		/// Extracts all the entries in the open archive to the specified folder
		/// </summary>
		/// <param name="ToFolder">The path to the output folder</param>
		/// <returns>True on Success, false otherwise</returns>
		public bool ExtractAll(string ToFolder) {
			if(!IsOpen)
				return false;

			bool AnyChecksumFailed=false;

			// This stops at the first entry that fails to extract. ChecksumFailed is reset after
			// each entry, so it is collected here, and the result is true if any extracted entry
			// failed its checksum.
			foreach(Entry e in Entries)
				if(!Extract(e, ToFolder))
					return false;
				else
					if(ChecksumFailed)
						AnyChecksumFailed=true;
			mChecksumFailed=AnyChecksumFailed;
			return true;
		}
		#endregion

		#region Archive Manipulation Functions

		/// <summary>
		/// Copies an external file stream to the opened archive
		/// </summary>
		/// <param name="SourceStream">The source stream to copy from</param>
		/// <param name="FileName">The name the stream should be called (it's extracted name, not it's name as it was before)</param>
		/// <param name="DestinationPath">The local path that the stream belongs in when extracted (if the files extract to c:\images, then their local path is images, regardless of how they have to be addressed in the archive)</param>
		/// <returns>null on error, or the Entry object created for the operation</returns>
		/// <remarks>
		/// This function uses the source stream and copies it into the opened archive using the FileName and
		/// Destination Path as it's archive path.<br/>
		/// If there already is a file in the archive with that specified name and path, a new entry is not
		/// created and this function will return null (NOTE: But it will not tell you what why it is null,
		/// name/path error, source error, destination error, so be sure to test those thigns out before
		/// calling this function).
		/// </remarks>
		public Entry AddData(System.IO.Stream SourceStream, string FileName, string DestinationPath) {
			return AddData(SourceStream, FileName, DestinationPath, true);
		}
		/// <summary>
		/// Copies an external file stream to the opened archive
		/// </summary>
		/// <param name="SourceStream">The source stream to copy from</param>
		/// <param name="FileName">The name the stream should be called (it's extracted name, not it's name as it was before)</param>
		/// <param name="DestinationPath">The local path that the stream belongs in when extracted (if the files extract to c:\images, then their local path is images, regardless of how they have to be addressed in the archive)</param>
		/// <param name="Save">If true, directory and flush operations are completed on exit, if false they are not and need be called manually</param>
		/// <returns>null on error, or the Entry object created for the operation</returns>
		/// <remarks>
		/// This function uses the source stream and copies it into the opened archive using the FileName and
		/// Destination Path as it's archive path.<br/>
		/// If there already is a file in the archive with that specified name and path, a new entry is not
		/// created and this function will return null (NOTE: But it will not tell you what why it is null,
		/// name/path error, source error, destination error, so be sure to test those thigns out before
		/// calling this function).
		/// </remarks>
		public Entry AddData(System.IO.Stream SourceStream, string FileName, string DestinationPath, bool Save) {
			if(!IsOpen)
				return null;
			if(SourceStream == null)
				return null;
			// A name and path already present, compared without regard to case, makes this return
			// null without writing anything.
			if(IsEntry(FileName, DestinationPath))
				return null;
			//ensure that all the paths needed exist
			if(!EnsureDirectoryPathExists(DestinationPath, Save))
				return null;

			//create a neew entry for the file
			Entry e=new Entry();
			e.FileName=FileName;
			e.Path=DestinationPath;
			e.OriginalFile="";
			// Length requires a stream that supports it. The stored size starts equal to it and is
			// replaced once the copy is done.
			e.SizeOriginal=SourceStream.Length;
			e.SizeStored=e.SizeOriginal;
			// New data is written starting where the saved directory begins, so it overwrites that
			// directory on disk. Until Save writes a new directory and header after the data, the
			// file on disk cannot be reopened. This is why Save=false callers must call Save
			// themselves.
			e.StartData=mFileInfo.StartDirectory;
			e.Checksum=Tools.Checksum(SourceStream);
			e.Compressed=false;
			e.IsFolder=false;
			e.EntryInfoSize=e.Size;
			Entries.Add(e); //add to the directory

			// Streams under 512 bytes are stored as they are. For example, a 511-byte stream gets
			// SizeStored 511, while a 512-byte stream goes through ZOut.
			if(e.SizeOriginal < 512) //very small, don't compress
				e.Compressed=false;
			else
				e.Compressed=true;

			ZOutputStream ZOut=null;
			if(e.Compressed)
				ZOut=new ZOutputStream(mFileStream, -1, true);
			if(ZOut == null)
				e.Compressed=false;

			// Compressed output goes through ZOut, which writes into mFileStream, so the seek has
			// to happen before the first write below.
			mFileStream.Seek(e.StartData, SeekOrigin.Begin);
			// Rewinds the source so copying starts at its first byte, whatever position it was
			// left at. A stream that cannot seek is copied from its current position.
			if(SourceStream.CanSeek)
				SourceStream.Seek(0, SeekOrigin.Begin);
			byte[] Buffer=new byte[mDefaultBufferSize];
			int BuffSz=0;
			long OutputSize=0;
			while((BuffSz=SourceStream.Read(Buffer, 0, mDefaultBufferSize)) > 0) {
				if(e.Compressed) {
					ZOut.Write(Buffer, 0, BuffSz);
					OutputSize=ZOut.TotalOut;

				}else {
					mFileStream.Write(Buffer, 0, BuffSz);
					OutputSize=OutputSize+BuffSz;
				}
			}

			// finish() ends the compressed stream. TotalOut is then the number of bytes placed in
			// the archive, and that becomes SizeStored, the count Extract reads back.
			if(e.Compressed) { //Flush the outputstream
				ZOut.Flush();
				ZOut.finish();
				e.SizeStored=ZOut.TotalOut;
			}else {
				e.SizeStored=OutputSize;
			}
			//this is important so that AddFile works after AddData
			Writer.Flush();
			
			// The next directory, and the next AddData, start right after the bytes just written.
			// The flush above ensures Position includes everything written through Writer.
			mFileInfo.StartDirectory=mFileStream.Position;
			mFileInfo.Total=Entries.Count;
			
			if(Save)
				this.Save(); //update the headers, don't need to Save after this since our
			//entries are handled in here now.

			return e;
		}

		/// <summary>
		/// Copies an external file into the opened archive
		/// </summary>
		/// <param name="SourceFile">The external source file path</param>
		/// <param name="FileName">The Name to save the file as (NOT including the path to its original file)</param>
		/// <param name="DestinationPath">The local path to the destination of the entry once extracted</param>
		/// <returns>Null on error, or the entry object created for the operation</returns>
		public Entry AddFile(string SourceFile, string FileName, string DestinationPath) {
			return AddFile(SourceFile, FileName, DestinationPath, true);
		}
		/// <summary>
		/// Copies an external file into the opened archive
		/// </summary>
		/// <param name="SourceFile">The external source file path</param>
		/// <param name="FileName">The Name to save the file as (NOT including the path to its original file)</param>
		/// <param name="DestinationPath">The local path to the destination of the entry once extracted</param>
		/// <param name="Save">If true, directory and flush operations will be done, if false you must do them manually</param>
		/// <returns>Null on error, or the entry object created for the operation</returns>
		/// <remarks>
		/// This function copies an external file to the opened archive, using the Destination Path as
		/// the local destination (relative to the opened archive file) of the entry once extracted<br/>
		/// IE: Call this function with a passed value of "c:\images\faces\00003948374959.jpg" for SourceFile,
		/// and "Images\Faces" for the DestinationPath - if the file is extracted back to the folder
		/// "C:\Backup" from the opened X3Zip archive then it will be extracted specifically to the folder
		/// "C:\Backup\Images\Faces"
		/// </remarks>
		public Entry AddFile(string SourceFile, string FileName, string DestinationPath, bool Save) {
			if(!IsOpen)
				return null;
			if(!System.IO.File.Exists(SourceFile))
				return null;
			if(IsEntry(FileName, DestinationPath))
				return null;
			System.IO.FileStream fs=null;
			try {
				fs=new System.IO.FileStream(SourceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			}catch {
				return null;
			}
			// With Save true, the directory is saved inside AddData before OriginalFile is set
			// below. The saved copy holds an empty OriginalFile until the next Save.
			Entry e=AddData(fs, FileName, DestinationPath, Save);
			fs.Close();
			if(e == null) {
				return null;
			}
			e.OriginalFile=SourceFile;
			return e;
		}
		/// <summary>
		/// Creates a new directory in the opened archive
		/// </summary>
		/// <param name="FolderName">The Name of the directory to create</param>
		/// <param name="DestinationPath">The local path to the opened archive at which the Folder should reside</param>
		/// <returns>Null on error, or the created entry</returns>
		public Entry AddFolder(string FolderName, string DestinationPath) {
			return AddFolder(FolderName, DestinationPath, true);
		}
		/// <summary>
		/// Creates a new directory in the opened archive
		/// </summary>
		/// <param name="FolderName">The Name of the directory to create</param>
		/// <param name="DestinationPath">The local path to the opened archive at which the Folder should reside</param>
		/// <param name="Save">If true, directory and save operations will be performed Automatically, if false, you must do them manually</param>
		/// <returns>Null on error, or the created entry</returns>
		public Entry AddFolder(string FolderName, string DestinationPath, bool Save) {
			if(!IsOpen)
				return null;
			if(IsEntry(FolderName, DestinationPath))
				return null;
			// This adds folder entries for any missing parent levels, using the same Save flag,
			// before this folder itself is added.
			if(!EnsureDirectoryPathExists(DestinationPath, Save))
				return null;

			Entry e=new Entry();
			e.FileName=FolderName;
			e.Path=DestinationPath;
			e.OriginalFile="";
			e.SizeOriginal=0;
			e.SizeStored=0;
			// Folders hold no data, so their start, sizes and checksum stay empty.
			e.StartData=0;
			e.Checksum=new byte[0];
			e.Compressed=false;
			e.IsFolder=true;
			e.EntryInfoSize=e.Size;
			Entries.Add(e);
			mFileInfo.Total=Entries.Count;

			if(Save)
				this.Save();
			return e;
		}
		/// <summary>
		/// Remove All the entries, rather than slowly remove each file/folder, just clear the internal
		/// directory.
		/// </summary>
		/// <remarks>
		/// Removing all the files from a given archive is different from just creating a new one, you
		/// either need to delete the X3Zip or simply clear out the entries in the archive, this function
		/// does this.<br/>
		/// The directory is cleared and the archive is saved.<br/>
		/// This is ideal for archives that users are constantly deleting their archive and recreating it, just
		/// use the existing X3Zip archive (or have an option to delete X3Zip archive file and recreate it)
		/// </remarks>
		public bool RemoveAllEntries() {
			if(!IsOpen)
				return false;

			// Pointing the directory back at the start of the data lets the next data or directory
			// overwrite the old bytes. Save then cuts the file after the new header.
			mFileInfo.StartDirectory=mFileInfo.StartData; //jump back the the beginning of the archives data

			Entries.Clear(); //just clear the internal directory, so that we really don't have any data, not even dead data
			//we need to save, or else the archive didn't really have it's data removed
			Save();

			return true;
		}
		#endregion

		#region Supporting Functions
		/// <summary>
		/// Creates each sub directory entry in the path when needed
		/// </summary>
		private bool EnsureDirectoryPathExists(string Path, bool Save) {
			string Dir=Path;
			// Trailing separators are removed so the last segment is a folder name rather than an
			// empty string.
			Dir = Dir.TrimEnd('\\', '/'); //one for windows, the other for Linux's mono

			// Each pass takes the last segment and its parent path, adds a folder entry when
			// missing, then moves to the parent. The loop ends when the parent is null or empty.
			// The adds are unsaved, and one Save below covers them.
			do {
				string FName=Tools.GetFileName(Dir); //get the sub dir at the end
				string FPath=Tools.GetFilePath(Dir); //get the sub path at the end
				if(FPath == null)
					break;
				if(!IsEntry(FName, FPath))
					AddFolder(FName, FPath, false); //this is where Save or not Save comes in

				Dir=FPath; //move up the path segment
			}while(Dir.Length > 0);
			if(Save)
				this.Save();
			return true;
		}
		/// <summary>
		/// Returns true if the given path resolves to the given folder or a location below it
		/// </summary>
		private static bool IsInsideFolder(string FilePath, string Folder) {
			try {
				// Trailing separators are removed from both paths, so "C:\out\" and "C:\out"
				// compare equal. A null or empty folder means the current directory.
				string Base = Path.GetFullPath(String.IsNullOrEmpty(Folder) ? "." : Folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				string Full = Path.GetFullPath(FilePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				if(String.Compare(Full, Base, StringComparison.OrdinalIgnoreCase) == 0)
					return true;
				// The separator is appended before the prefix test, so "C:\output\a.txt" is not
				// inside "C:\out", while "C:\out\a.txt" is. Invalid paths throw inside the try and
				// count as outside.
				return Full.StartsWith(Base + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
			}catch {
				return false;
			}
		}
		#endregion

		#region Reserved Data Functions
		/// <summary>
		/// Returns the global reserved data block of the archive
		/// </summary>
		public byte[] GetReservedData() {
			return GetReservedData((Entry)null);
		}
		/// <summary>
		/// Returns the reserved data block of the entry at the Entry path specified
		/// </summary>
		public byte[] GetReservedData(string Path) {
			Entry e=GetEntry(Path);
			if(e == null)
				return null;
			return GetReservedData(e);
		}
		/// <summary>
		/// Returns the data block for either the archive header (ie: e==null) or a specified entry (e!=null)
		/// </summary>
		public byte[] GetReservedData(Entry e) {
			if(!IsOpen)
				return null;

			// Callers always get a copy, so writing to the returned array changes nothing in the
			// archive.
			if(e == null) { //Archive.Header
				//cloned version
				byte[] b=new byte[mFileInfo.ReservedData.Length];
				Array.Copy(mFileInfo.ReservedData, b, mFileInfo.ReservedData.Length);
				return b;
			}
			//cloned
			byte[] b2=new byte[e.ReservedData.Length];
			Array.Copy(e.ReservedData, b2, e.ReservedData.Length);
			return b2;
		}

		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(string EntryPath, byte[] Data) {
			return SetReservedData(EntryPath, Data, true);
		}
		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(string EntryPath, byte[] Data, bool Save) {
			// A path that matches no entry returns false. Archive-wide reserved data is set only
			// through the overloads without a path.
			Entry e=GetEntry(EntryPath);
			if(e == null)
				return false;
			return SetReservedData(e, Data, Save);
		}
		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(byte[] Data) {
			return SetReservedData((Entry)null, Data, true);
		}
		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(byte[] Data, bool Save) {
			return SetReservedData((Entry)null, Data, Save);
		}
		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(Entry e, byte[] Data) {
			return SetReservedData(e, Data, true);
		}
		/// <summary>
		/// Sets the Global reserved data of the archive, or the specific reserved data of a file (higher
		/// priority than global data)
		/// </summary>
		public bool SetReservedData(Entry e, byte[] Data, bool Save) {
			if(!IsOpen)
				return false;
			if(e == null) { //Archive.Header
				//cloned version
				mFileInfo.ReservedData=new byte[Data.Length];//clone the data, even if just defaulted, we don't want refs to data passed with an external reference
				Array.Copy(Data, mFileInfo.ReservedData, Data.Length);
				// Reserved data is part of the header, so its size is recomputed. The entry branch
				// below does the same with EntryInfoSize.
				mFileInfo.ZipHeaderSize=mFileInfo.Size;
				if(Save)
					this.Save();
				return true;
			}
			//cloned
			e.ReservedData=new byte[Data.Length];
			Array.Copy(Data, e.ReservedData, Data.Length);
			e.EntryInfoSize=e.Size;
			if(Save)
				this.Save();
			return true;
		}
		#endregion

		#region Members
		bool mChecksumFailed;
		bool mOverwrite=true;
		bool mUseChecksum=true;
		/// <summary>
		/// Extract copies data in chunks of this size.
		/// </summary>
		int mDefaultBufferSize=1048576;
		bool mReadOnly;
		bool mIsOpen;
		bool mIsNew;
		string mFile="";
		ZipHeader mFileInfo=new ZipHeader();
		List<Entry> mEntries=new List<Entry>();
		FileStream mFileStream;
		BinaryReader mBinaryReader;
		BinaryWriter mBinaryWriter;

		static int mVersion=1;
		/// <summary>
		/// This value is compared with the last 8 bytes of a file to recognise an archive.
		/// </summary>
		static ulong mSignature=TalveRa.Tools.MakeSignature("XZIPFILE");
		#endregion
	}
}
