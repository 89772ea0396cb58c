using System;

namespace CobaltLibrary
{
	#region Events
		namespace Events
		{
			/// <summary>
			/// Backup has been started.
			/// </summary>
			public class EventBackupStartedArgs : System.EventArgs
			{
				private Backup mBackup; 
				/// <summary>
				/// Backup that was started.
				/// </summary>
				public Backup Backup { get { return this.mBackup; } }
				public EventBackupStartedArgs(Backup b) { mBackup = b; }
			}

			/// <summary>
			/// Backup has ended in some capacity.
			/// </summary>
			public class EventBackupEndedArgs : System.EventArgs
			{
				private Backup mBackup;
				/// <summary>
				/// Backup that was ended.
				/// </summary>
				public Backup Backup { get { return this.mBackup; } }
				public EventBackupEndedArgs(Backup b) { mBackup = b; }
			}

			/// <summary>
			/// A file copy has started.
			/// </summary>
			public class EventBackupFileCopyStartArgs : System.EventArgs
			{
				private Backup mBackup;
				private string mFile;
				private string mFileTarget;
				private System.IO.FileInfo mFileInfo;

				/// <summary>
				/// Backup that the file belongs to.
				/// </summary>
				public Backup Backup { get { return this.mBackup; } }

				/// <summary>
				/// File being backed up.
				/// </summary>
				public string File { get { return this.mFile; } }

				/// <summary>
				/// File target.
				/// </summary>
				public string FileTarget { get { return this.mFileTarget; } }

				/// <summary>
				/// Information about the file.
				/// </summary>
				public System.IO.FileInfo FileInfo { get { return this.mFileInfo; } }

				public EventBackupFileCopyStartArgs(Backup b, string f, string t)
				{
					mBackup = b;
					mFile = f;
					mFileTarget = t;
					mFileInfo = new System.IO.FileInfo(f);
				}
			}

			/// <summary>
			/// Backup progress.
			/// </summary>
			public class EventBackupFileCopyProgressArgs : System.EventArgs
			{
				/// <summary>
				/// Static, so one stopwatch and speed are shared by all progress events and all
				/// backups at once; Speed shows the most recent event, not this one.
				/// </summary>
				private static System.Diagnostics.Stopwatch Stopwatch = new System.Diagnostics.Stopwatch();
				private static float mSpeed = 0;
				private Backup mBackup;
				private string mFile;
				private System.IO.FileInfo mFileInfo;
				private long mFilePosition;
				private long mFileTotal;
				private long mBackupPosition;
				private long mBackupTotal;
				private long mBytesCopiedSinceLastEvent;

				/// <summary>
				/// Backup in progress.
				/// </summary>
				public Backup Backup { get { return this.mBackup; } }

				/// <summary>
				/// File being backed up.
				/// </summary>
				public string File { get { return this.mFile; } }

				/// <summary>
				/// Information about the file.
				/// </summary>
				public System.IO.FileInfo FileInfo { get { return this.mFileInfo; } }

				/// <summary>
				/// Position in the file.
				/// </summary>
				public long FilePosition { get { return this.mFilePosition; } }

				/// <summary>
				/// Length of the file.
				/// </summary>
				public long FileTotal { get { return this.mFileTotal; } }

				/// <summary>
				/// Position in the backup.
				/// </summary>
				public long BackupPosition { get { return this.mBackupPosition; } }

				/// <summary>
				/// Length of all files in the backup.
				/// </summary>
				public long BackupTotal { get { return this.mBackupTotal; } }

				/// <summary>
				/// Number of bytes copied since the last event was fired.
				/// </summary>
				public long BytesCopiedSinceLastEvent { get { return this.mBytesCopiedSinceLastEvent; } }

				/// <summary>
				/// Speed (bytes/second).
				/// </summary>
				public float Speed { get { return mSpeed; } }
				
				public EventBackupFileCopyProgressArgs(Backup b, string f, long fpos, long ftotal, long bpos, long btotal, long lastbytes)
				{
					// The first event of a backup, whose bytes are all the backup has copied, has no
					// earlier event of it to be timed from (the stopwatch starts here or still runs
					// from an earlier backup), so its speed is 0.
					if(Stopwatch.IsRunning == false)
						Stopwatch.Start();
					Stopwatch.Stop();
					// Speed is bytes since the last event divided by seconds since then, to the
					// tick: 1048576 bytes over 500 ms gives 2097152 bytes/second.
					mSpeed = (bpos == lastbytes) ? 0 : (float)((double)lastbytes / Stopwatch.Elapsed.TotalSeconds);
					// Restart begins from zero, so Elapsed measures from the last event.
					Stopwatch.Restart();

					mBackup = b;
					mFile = f;
					// FileInfo reads file data lazily, so its values come from the time they are
					// first read.
					mFileInfo = new System.IO.FileInfo(f);
					mFilePosition = fpos;
					mFileTotal = ftotal;
					mBackupPosition = bpos;
					mBackupTotal = btotal;
					mBytesCopiedSinceLastEvent = lastbytes;
				}
			}

			/// <summary>
			/// Backup failed.
			/// </summary>
			public class EventBackupFailedArgs : System.EventArgs
			{
				private Backup mBackup;
				/// <summary>
				/// Backup that failed.
				/// </summary>
				public Backup Backup { get { return this.mBackup; } }
				public EventBackupFailedArgs(Backup b) { mBackup = b; }
			}
		}
	#endregion

	#region Types
		namespace Types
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
				public System.IO.FileInfo GetFileInfo() { System.IO.FileInfo fi = new System.IO.FileInfo(this.File); return fi; }
			}
		}
	#endregion
}
