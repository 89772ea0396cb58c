namespace CobaltLibrary.Types
{
	/// <summary>
	/// Holds the size and file count of a backup.
	/// </summary>
	public class BackupStatistics
	{
		/// <summary>
		/// Number of bytes copied.
		/// </summary>
		public long Size;
		/// <summary>
		/// Number of files found.
		/// </summary>
		public int FileCount;
		/// <summary>
		/// Error retrieving statistics.
		/// </summary>
		public bool ErrorFlag;

		/// <summary>
		/// clears local memory
		/// </summary>
		public void Clear() { Size = 0; FileCount = 0; ErrorFlag = false; }
		/// <summary>
		/// Statistics with the error flag set.
		/// </summary>
		public static BackupStatistics Error { get { BackupStatistics bs = new BackupStatistics(); bs.Clear(); bs.ErrorFlag = true; return bs; } }
		/// <summary>
		/// Adds 2 backup statistic structs
		/// </summary>
		/// <param name="bs"></param>
		public void Add(BackupStatistics bs) { this.Size += bs.Size; this.FileCount += bs.FileCount; }
	}
}
