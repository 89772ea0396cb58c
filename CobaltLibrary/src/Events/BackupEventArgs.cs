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
}
