using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;

namespace CobaltLibrary
{
    /// <summary>
    /// Keeps an in-memory list of log items mirrored in a binary file: a leading Int32 item count
    /// followed by each item's serialized bytes.
    /// </summary>
    public class CobaltLog
    {
        private List<Types.CobaltLogItem> mItems = new List<Types.CobaltLogItem>();
        private string mFile = string.Empty;
        private FileStream mFileStream;
        private bool mReadOnly = false;
        /// <summary>
        /// 131072 bytes is 128 KB; trimming removes the oldest items once the newest items sum to
        /// this many bytes or more.
        /// </summary>
        private int mMaxLogByteSize = 131072;
        private bool mDisableEvents;

        #region Constructors
        public CobaltLog()
        {
            mFile = string.Empty;
            mReadOnly = false;
        }

        /// <summary>
        /// pLoadNow is ignored, so the file is always loaded here.
        /// </summary>
        public CobaltLog(string pLogFilePath, bool pReadOnly, bool pLoadNow)
        {
            mFile = pLogFilePath;
            mReadOnly = pReadOnly;
            this.Load();
        }

        #endregion

        #region Logic

        /// <summary>
        /// Returns the size in bytes of all of the log items in memory it.
        /// </summary>
        public int LogSize()
        {

            // A closed log reports 0 rather than the size of any items left in memory.
            if (!this.IsOpen) { return 0; }

            int iRtn = 0;
            foreach (CobaltLibrary.Types.CobaltLogItem oEntry in this.Items)
            {
                if (oEntry != null)
                {
                    iRtn += oEntry.Size();
                }

            }

            return iRtn;
        }

        /// <summary>
        /// Removes the oldest log items so that the remaining items stay below mMaxLogByteSize,
        /// then rewrites the log file with the remaining items.
        /// </summary>
        /// <returns>Returns false if there were any errors or true if it successfully truncated the log.</returns>
        public bool TruncateToMaxSize()
        {
            // This uses non-short-circuit |, so both IsOpen and ReadOnly are always evaluated.
            if (!this.IsOpen | this.ReadOnly) { return false; }

            int iCurrentByteSum = 0;
            int iLogItemIndex = -1;
            lock (mItems)
            {
                // This walks from newest to oldest, summing sizes until the limit is reached. For
                // example, with a 100-byte limit and items of 40, 50, 30 bytes (oldest first), the
                // sum reaches 110 at index 0, so only index 0 is removed.
                for (int i = this.Items.Count - 1; i >= 0; i--)
                {
                    Types.CobaltLogItem oLogItem = this.Items[i];
                    if (oLogItem == null)
                    {
                        // A null item stops the trim and leaves both the list and the file
                        // untouched.
                        return false;
                    }

                    iCurrentByteSum += oLogItem.Size();
                    if (iCurrentByteSum >= this.mMaxLogByteSize)
                    {
                        iLogItemIndex = i;
                        break;
                    }
                }

                // The total is under the limit, so nothing is trimmed, and the method reports
                // false even though there was no error.
                if (iLogItemIndex < 0)
                {
                    return false;
                }

                // The item that crossed the limit is removed too, so what remains stays below
                // mMaxLogByteSize.
                this.mItems.RemoveRange(0, iLogItemIndex + 1);

            }

            System.IO.BinaryWriter oWriter = null;
            try
            {
                oWriter = new BinaryWriter(this.mFileStream);
            }
            catch
            {
                return false;
            }

            try
            {
                mFileStream.Seek(0, System.IO.SeekOrigin.Begin);
                oWriter.Write(mItems.Count);
                for (int i = 0; i < this.Items.Count; i++)
                {
                    this.Items[i].Write(oWriter);
                }
                // Cutting the stream at the current position drops the leftover bytes of the
                // removed items from the end of the old file.
                this.mFileStream.SetLength(this.mFileStream.Position);
                this.mFileStream.Flush();
            }
            catch
            {
                oWriter = null;
                return false;
            }

            oWriter = null;
            this.RunEventLogChange(CobaltLibrary.Types.CobaltLogChangeType.TruncatedToMax);
            return true;

        }

        /// <summary>
        /// Clears the log file but does not delete the log file.
        /// </summary>
        public bool Clear()
        {

            if (!this.IsOpen || this.ReadOnly) { return false; }

            mItems.Clear();

            // Listeners hear Cleared before the file is rewritten, so they are notified even if
            // the write below fails.
            if (!this.DisableEvents) { this.RunEventLogChange(CobaltLibrary.Types.CobaltLogChangeType.Cleared); }

            System.IO.BinaryWriter oWriter = null;
            try
            {
                oWriter = new BinaryWriter(this.mFileStream);
            }
            catch
            {
                return false;
            }

            try
            {
                mFileStream.Seek(0, System.IO.SeekOrigin.Begin);
                // A lone zero count is a valid empty log.
                oWriter.Write(0);
                this.mFileStream.SetLength(this.mFileStream.Position);
                this.mFileStream.Flush();
            }
            catch
            {
                return false;
            }

            oWriter = null;
            return true;

        }

        public bool Load(string pLogFilePath, bool pReadOnly)
        {
            this.mFile = pLogFilePath;
            this.mReadOnly = pReadOnly;
            return Load();
        }

        public bool Load()
        {
            return Load(false);
        }

        public bool Load(bool IgnoreCorruption)
        {

            // No path has been set, so there is nothing to load.
            if (this.mFile.Length <= 0) { return false; }

            mItems.Clear();

            System.IO.BinaryReader oReader = null;
            System.IO.BinaryWriter oWriter = null;
            bool bIsNewfile = false;

            try
            {
                // An already-open stream is reused, so reloading does not reopen the file or
                // change its access mode.
                if (!this.IsOpen)
                {
                    if (!System.IO.File.Exists(this.File)) { bIsNewfile = true; };

                    if (this.ReadOnly)
                    {
                        // In read-only mode other writers are allowed, but the file is still
                        // created if it is missing.
                        mFileStream = new System.IO.FileStream(this.File, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
                    }
                    else
                    {
                        mFileStream = new System.IO.FileStream(this.File, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                    }
                }

                oReader = new BinaryReader(this.mFileStream);
                // A read-only stream takes no writer, so its file must already hold the count.
                if (this.mFileStream.CanWrite) { oWriter = new BinaryWriter(this.mFileStream); }

                // A new or empty file opened for writing gets a zero count so the ReadInt32 below
                // succeeds.
                if (oWriter != null && (bIsNewfile || this.mFileStream.Length <= 0))
                {
                    oWriter.Write(0);
                }

                this.mFileStream.Seek(0, System.IO.SeekOrigin.Begin);

            }
            catch
            {
                return false;
            }

            int iLogItemCount = 0;
            try
            {
                iLogItemCount = oReader.ReadInt32();
            }
            catch
            {
                // Closing the reader also closes the shared stream, which leaves the log not open.
                oReader.Close();
                this.mFileStream = null;
                oReader = null;
                return false;
            }

            bool bIsCorrupt = false;
            for (int i = 0; i < iLogItemCount; i++)
            {
                CobaltLibrary.Types.CobaltLogItem oLogItem = CobaltLibrary.Types.CobaltLogItem.FromCobaltLogFile(oReader);
                if (oLogItem == null)
                {
                    bIsCorrupt = true;
                    break;
                }

                mItems.Add(oLogItem);
            }

            // On corruption Clear empties both the list and the file, then the corruption notice is
            // written to the new log.
            if (bIsCorrupt && !IgnoreCorruption)
            {
                if (!this.Clear())
                {
                    this.Add(new CobaltLibrary.Types.CobaltLogItem(Types.CobaltLogCode.LogResetFailed, this.File, string.Format("A new log file could not be created! You may get this log code every time you restart the program. You can try deleting \"{0}\" on your own to solve this problem.", this.File)));
                }
                this.Add(new CobaltLibrary.Types.CobaltLogItem(Types.CobaltLogCode.LogCorruption, this.File, "Your log file was corrupted so any previous log information had to be cleared. A new log file will be created"));
            }

            oReader = null;
            oWriter = null;

            if (!DisableEvents) { this.RunEventLogChange(CobaltLibrary.Types.CobaltLogChangeType.LoadFinished); }
            return true;
        }

        public bool Refresh()
        {
            // Events are muted so Load's LoadFinished is suppressed and listeners see a single
            // Refreshed. The previous state is restored on every exit.
            bool bPrevState = DisableEvents;
            this.DisableEvents = true;

            if (!this.IsOpen)
            {
                this.DisableEvents = bPrevState;
                return false;
            }

            if (!Load())
            {
                this.DisableEvents = bPrevState;
                return false;
            }

            this.DisableEvents = bPrevState;
            RunEventLogChange(CobaltLibrary.Types.CobaltLogChangeType.Refreshed);

            return true;

        }

        /// <summary>
        /// Closes any file stream references that are associated with the log. It also
        /// clears the in memory log items.
        /// </summary>
        public void Close()
        {
            // Close trims before releasing the stream; a log that was never opened has no stream.
            this.TruncateToMaxSize();
            mItems.Clear();
            if (this.mFileStream != null) { this.mFileStream.Close(); }
            this.mFileStream = null;
            this.mFile = string.Empty;
            this.RunEventLogChange(CobaltLibrary.Types.CobaltLogChangeType.CloseFinished);
        }

        /// <summary>
        /// Adds a new log item to the log.
        /// </summary>
        /// <param name="pItem">The log item to add.</param>
        public bool Add(Types.CobaltLogItem pItem)
        {

            if (!this.IsOpen || this.ReadOnly || pItem == null) { return false; }

            System.IO.BinaryWriter oWriter = null;
            System.IO.BinaryReader oReader = null;

            try
            {
                oWriter = new BinaryWriter(this.mFileStream);
                oReader = new BinaryReader(this.mFileStream);
            }
            catch
            {
                oWriter = null;
                oReader = null;
                return false;
            }

            try
            {
                // The item is appended first and the header count is bumped afterwards, so a
                // failure between the two leaves bytes the count does not cover.
                mFileStream.Seek(0, System.IO.SeekOrigin.End);
                if (!pItem.Write(oWriter))
                {
                    oWriter = null;
                    oReader = null;
                    return false;
                }
            }
            catch
            {
                oWriter = null;
                oReader = null;
                return false;
            }

            int iItemCount;
            try
            {
                mFileStream.Seek(0, System.IO.SeekOrigin.Begin);
                iItemCount = oReader.ReadInt32();
                this.mFileStream.Seek(0, System.IO.SeekOrigin.Begin);
                oWriter.Write(iItemCount + 1);
            }
            catch
            {
                oWriter = null;
                oReader = null;
                return false;
            }

            this.mFileStream.Flush();
            this.mItems.Add(pItem);
            
            oWriter = null;
            oReader = null;

            // A trim raises TruncatedToMax, whose listeners rebuild from Items with the new item,
            // so ItemAdded is raised only when nothing was trimmed.
            if (!this.TruncateToMaxSize())
            {
                RunEventLogChange(Types.CobaltLogChangeType.ItemAdded, pItem);
            }

            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the byte limit of the log.
        /// </summary>
        public int MaxLogByteSize
        {
            // Changing the limit does not trim by itself; it takes effect on the next Add or
            // Close.
            set { this.mMaxLogByteSize = value; }
            get { return this.mMaxLogByteSize; }
        }

        /// <summary>
        /// A list of the log items currently in memory.
        /// </summary>
        public ReadOnlyCollection<Types.CobaltLogItem> Items
        {
            // This wraps the live list, so callers see later changes but cannot modify it.
            get { return mItems.AsReadOnly(); }
        }

        /// <summary>
        /// True if a log file is loaded.
        /// </summary>
        public bool IsOpen
        {
            get { return (this.mFileStream != null) && mFile.Length > 0; }
        }

        /// <summary>
        /// Returns the currently loaded log file path. The file path is automatically
        /// set when you call the Load method.
        /// </summary>
        public string File
        {
            get { return this.mFile; }
        }

        public bool ReadOnly
        {
            set
            {
                if (value != this.mReadOnly)
                {
                    this.mReadOnly = value;
                    // Refresh reuses the already-open stream, so the file's access mode stays as
                    // it was when first opened.
                    this.Refresh();
                }
            }
            get { return this.mReadOnly; }
        }

        protected bool DisableEvents
        {
            get { return this.mDisableEvents; }
            set { this.mDisableEvents = value; }
        }

        #endregion

        #region Events

        public event Events.EventLogChangeDelegate EventLogChange;

        private void RunEventLogChange(Types.CobaltLogChangeType ChangeType)
        {
            RunEventLogChange(ChangeType, null);
        }

        private void RunEventLogChange(Types.CobaltLogChangeType ChangeType, Types.CobaltLogItem AssociatedLogItem)
        {
            Events.EventLogChangeArgs oEventArgs = new Events.EventLogChangeArgs(this, ChangeType, AssociatedLogItem);
            // Handlers run synchronously on the caller's thread, including while Load or Add is
            // still in progress.
            if (this.EventLogChange != null) { this.EventLogChange(oEventArgs); }
        }

        #endregion

    }
}
