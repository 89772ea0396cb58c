namespace CobaltLibrary.Types
{
	/// <summary>
	/// Structure to hold information of what a given file is.
	/// </summary>
	public struct BackupFile
	{
		/// <summary>
		/// Source file destination in the filesystem.
		/// </summary>
		public string File;
		/// <summary>
		/// Backup item that this file is from.
		/// </summary>
		public CobaltLibrary.Item Item;
		/// <summary>
		/// Target Destination in the filesystem.
		/// </summary>
		public string Target;
		/// <summary>
		/// Size of the file in Bytes.
		/// </summary>
		public ulong Size;
		/// <summary>
		/// This is a Folder
		/// </summary>
		public bool IsFolder;
		/// <summary>
		/// Error retrieving file information.
		/// </summary>
		public bool ErrorFlag;
				
		/// <summary>
		/// Default constructor for the struct.
		/// </summary>
		/// <param name="FileSource"></param>
		/// <param name="Item"></param>
		/// <param name="TargetDestination"></param>
		/// <param name="IsFolder"></param>
		public BackupFile(string FileSource, CobaltLibrary.Item Item, string TargetDestination, bool IsFolder)
		{
			this.File = FileSource;
			this.Item = Item;
			this.Target = TargetDestination;
			this.IsFolder = IsFolder;
			this.ErrorFlag = false;
			this.Size = 0;
			// The size is looked up at construction, so it touches the file system for
			// each file.
			this.OnUpdateFileSize();
		}

		/// <summary>
		/// Clears this structure
		/// </summary>
		public void Clear() { File = ""; Item = null; Target = ""; Size = 0; IsFolder = false; ErrorFlag = false; }
		/// <summary>
		/// Sets this structure in one call.
		/// </summary>
		/// <param name="FileSource"></param>
		/// <param name="Item"></param>
		/// <param name="TargetDestination"></param>
		/// <param name="IsFolder"></param>
		public void Set(string FileSource, CobaltLibrary.Item Item, string TargetDestination, bool IsFolder) { Clear(); File = FileSource; this.Item = Item; Target = TargetDestination; this.IsFolder = IsFolder; this.OnUpdateFileSize(); }
		/// <summary>
		/// File information with the error flag set.
		/// </summary>
		public static BackupFile Error { get { BackupFile bfo; bfo = new BackupFile(); bfo.Clear(); bfo.ErrorFlag = true; return bfo; } }

		private void OnUpdateFileSize() { 
			// Folders and missing paths get size 0, since File.Exists is false for
			// directories.
			if(System.IO.File.Exists(File))
				if(this.IsFolder == false)
				{
					this.Size = (ulong)this.GetFileInfo().Length;
					return; 
				}
			this.Size = 0; 
		}

		/// <summary>
		/// Gets the information of the file from the system.
		/// </summary>
		/// <returns></returns>
		public System.IO.FileInfo GetFileInfo() { return new System.IO.FileInfo(this.File); }
	}
}
