/*
 * Runs scheduled file backups one at a time on a worker thread and reports progress and failures
 * through events, a log and alerts. Initialize opens the settings file, loads the alert and log
 * files from the same folder, and arms a timer that calls ScheduleMonitorCallback every interval.
 * That callback starts the first due backup through StartBackup, which moves the schedule forward,
 * saves the settings and starts a thread running BackupThreadCallback. That thread copies each
 * file through BackupCopy, sets the backup's status, saves, raises events and creates alerts.
 * StopBackup sets mShouldStopBackup, which the copy loop polls, optionally waits for the thread,
 * then resets the in-progress fields that the timer, the worker and outside callers all read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using TalveRa;
using CobaltLibrary;
using CobaltLibrary.Types;
using CobaltLibrary.Events;
using TalveRa.X3Zip;

namespace CobaltLibrary
{
    /// <summary>
    /// Holds one settings file and at most one running backup; mIsBackupInProgress is what
    /// StartBackup checks to refuse a second one.
    /// </summary>
    public class Engine
    {
        #region Public Variables
        /// <summary>
        /// Opened in Initialize, reopened in Import, closed in UnInitialize, and saved by
        /// StartBackup and at the end of each run so schedule and status changes persist.
        /// </summary>
        public CobaltFile CobaltFile = new CobaltFile();
        /// <summary>
        /// Every failure and finish message from the timer, the backup thread and StopBackup is
        /// added here; Initialize loads it from Log.bin beside the settings file.
        /// </summary>
        public CobaltLog CobaltLog = new CobaltLog();
        /// <summary>
        /// Stays null until Initialize creates it and loads Alerts.bin; UnInitialize saves it back
        /// to the same path.
        /// </summary>
        public Alerts Alerts;
        #endregion

        #region Private Variables
        /// <summary>
        /// Initialize replaces this with the location it is given; Import and CobaltFileFolder
        /// derive their paths from it.
        /// </summary>
        private string mCobaltFilePath = CobaltLibrary.CobaltFile.DefaultCobaltFile;
        private string mAlertFilePath = "";
        /// <summary>
        /// Milliseconds, used as both the first delay and the repeat period of the schedule timer,
        /// so by default the due list is checked every 5 seconds.
        /// </summary>
        private int mScheduleMonitorInterval = 5000;
        /// <summary>
        /// 16 KiB (16,384 bytes), used as the stream buffer size and as the largest chunk one Read
        /// in BackupCopy asks for.
        /// </summary>
        private int mDefaultBufferSize = 1024 * 16;
        /// <summary>
        /// Applied to each new backup thread in StartBackup, and to a running one through the
        /// BackupThreadPriority setter.
        /// </summary>
        private ThreadPriority mBackupThreadPriority = ThreadPriority.BelowNormal;
        private bool mInitialized = false;
        private System.Threading.Timer mScheduleMonitorTimer = null;
        /// <summary>
        /// Set by StartBackup before the thread starts and cleared only in StopBackup(bool), which
        /// the thread calls when it ends.
        /// </summary>
        private bool mIsBackupInProgress = false;
        private Thread mBackupThread = null;
        /// <summary>
        /// Polled by BackupCopy after every chunk and by BackupThreadCallback between files;
        /// StopBackup sets it and clears it again before returning.
        /// </summary>
        private bool mShouldStopBackup = false;
        private Backup mCurrentBackup = null;
        /// <summary>
        /// While true, ScheduleMonitorCallback returns at once and StartBackup answers
        /// EngineDisabled.
        /// </summary>
        private bool mDisable = false;
        /// <summary>
        /// Minutes until a backup that failed to start is tried again; zero or less means its next
        /// regular schedule is used instead.
        /// </summary>
        private int mRetryMinutes = 5;
        /// <summary>
        /// When set, alert creation is queued onto this form's thread with BeginInvoke instead of
        /// running on the timer or backup thread.
        /// </summary>
        private System.Windows.Forms.Form mParentForm = null;
        #endregion

        #region Events
        #region EventBackupStarted
        /// <summary>
        /// Each event keeps its handlers in a private delegate field behind explicit add/remove,
        /// which lets UnInitialize drop subscribers by nulling the field.
        /// </summary>
        private EventBackupStartedDelegate EventBackupStartedCallback;

        public event EventBackupStartedDelegate EventBackupStarted
        {
            add { EventBackupStartedCallback += value; }
            remove { EventBackupStartedCallback -= value; }
        }

        /// <summary>
        /// Called from the backup thread, so handlers run on that thread and a handler touching a
        /// form must marshal the call itself.
        /// </summary>
        private void RunEventBackupStarted(Backup CurrentBackup)
        {
            EventBackupStartedArgs Args = new EventBackupStartedArgs(CurrentBackup);
            if (EventBackupStartedCallback != null)
            {
                EventBackupStartedCallback(Args);
            }
        }
        #endregion

        #region EventBackupEnded
        private EventBackupEndedDelegate EventBackupEndedCallback;

        public event EventBackupEndedDelegate EventBackupEnded
        {
            add { EventBackupEndedCallback += value; }
            remove { EventBackupEndedCallback -= value; }
        }

        /// <summary>
        /// Raised by the backup thread after the settings are saved at the end of a run, and also
        /// on the early exit when the target folder cannot be created.
        /// </summary>
        private void RunEventBackupEnded(Backup CurrentBackup)
        {
            EventBackupEndedArgs Args = new EventBackupEndedArgs(CurrentBackup);
            if (EventBackupEndedCallback != null)
            {
                EventBackupEndedCallback(Args);
            }
        }
        #endregion

        #region EventBackupFileCopyStart
        private EventBackupFileCopyStartDelegate EventBackupFileCopyStartCallback;

        public event EventBackupFileCopyStartDelegate EventBackupFileCopyStart
        {
            add { EventBackupFileCopyStartCallback += value; }
            remove { EventBackupFileCopyStartCallback -= value; }
        }

        /// <summary>
        /// Raised once per item before it is handled, for folders as well as files, with both the
        /// source and the computed target path.
        /// </summary>
        private void RunEventBackupFileCopyStart(Backup CurrentBackup, string File, string FileTarget)
        {
            EventBackupFileCopyStartArgs Args = new EventBackupFileCopyStartArgs(CurrentBackup, File, FileTarget);
            if (EventBackupFileCopyStartCallback != null)
            {
                EventBackupFileCopyStartCallback(Args);
            }
        }
        #endregion

        #region EventBackupFileCopyProgress
        private EventBackupFileCopyProgressDelegate EventBackupFileCopyProgressCallback;

        public event EventBackupFileCopyProgressDelegate EventBackupFileCopyProgress
        {
            add { EventBackupFileCopyProgressCallback += value; }
            remove { EventBackupFileCopyProgressCallback -= value; }
        }

        /// <summary>
        /// FilePos and FileTotal describe the current file, BackupPos and BackupTotal the whole
        /// run; BytesCopiedSinceLastEvent is the growth of BackupPos since the previous event.
        /// </summary>
        private void RunEventBackupFileCopyProgress(Backup CurrentBackup, string File, long FilePos, long FileTotal, long BackupPos, long BackupTotal, long BytesCopiedSinceLastEvent)
        {
            EventBackupFileCopyProgressArgs Args = new EventBackupFileCopyProgressArgs(CurrentBackup, File, FilePos, FileTotal, BackupPos, BackupTotal, BytesCopiedSinceLastEvent);
            if (EventBackupFileCopyProgressCallback != null)
            {
                EventBackupFileCopyProgressCallback(Args);
            }
        }
        #endregion

        #region EventBackupFailed
        private EventBackupFailedDelegate EventBackupFailedCallback;

        public event EventBackupFailedDelegate EventBackupFailed
        {
            add { EventBackupFailedCallback += value; }
            remove { EventBackupFailedCallback -= value; }
        }

        /// <summary>
        /// Raised from the timer thread when a due backup fails to start, and from the backup
        /// thread when a run ends as MissingTarget, Incomplete or NotEnoughFreeSpace.
        /// </summary>
        private void RunEventBackupFailed(Backup CurrentBackup)
        {
            EventBackupFailedArgs Args = new EventBackupFailedArgs(CurrentBackup);
            if (EventBackupFailedCallback != null)
            {
                EventBackupFailedCallback(Args);
            }
        }
        #endregion
        #endregion

        #region Public Properties
        /// <summary>
        /// GetExecutingAssembly here is the assembly holding Engine, so this is that library's
        /// folder, which can differ from the host program's folder.
        /// </summary>
        public string ApplicationFolder
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        public System.Windows.Forms.Form ParentForm
        {
            get { return mParentForm; }
            set { mParentForm = value; }
        }

        public bool IsInitialized
        {
            get
            {
                return mInitialized;
            }
        }

        /// <summary>
        /// No copy is kept in the engine; reads and writes go straight to the open settings file.
        /// </summary>
        public string DefaultBackupFolder
        {
            get
            {
                return CobaltFile.DefaultTargetFolder;
            }
            set
            {
                CobaltFile.DefaultTargetFolder = value;
            }
        }

        /// <summary>
        /// Setting true while a backup runs stops it and waits up to 10 seconds; setting false
        /// starts nothing by itself, the next timer tick does.
        /// </summary>
        public bool Disable
        {
            get { return mDisable; }
            set
            {
                mDisable = value;
                if (mDisable)
                {
                    if (IsBackupInProgress)
                    {
                        StopBackup();
                    }
                }
            }
        }

        public string CobaltFilePath
        {
            get { return mCobaltFilePath; }
            set { mCobaltFilePath = value; }
        }

        /// <summary>
        /// For example a settings path of D:\cfg\settings.xml gives D:\cfg.
        /// </summary>
        public string CobaltFileFolder
        {
            get
            {
                return Path.GetDirectoryName(mCobaltFilePath);
            }
        }

        public int ScheduleMonitorInterval
        {
            get { return mScheduleMonitorInterval; }
            set
            {
                mScheduleMonitorInterval = value;
                // Without a timer (before Initialize or after UnInitialize) the value is kept for
                // the timer Initialize creates.
                if (mScheduleMonitorTimer != null)
                    mScheduleMonitorTimer.Change(mScheduleMonitorInterval, mScheduleMonitorInterval);
            }
        }

        public bool IsBackupInProgress
        {
            get
            {
                return mIsBackupInProgress;
            }
        }

        public Backup CurrentBackup
        {
            get
            {
                return mCurrentBackup;
            }
        }

        /// <summary>
        /// Once a run ends mBackupThread is null again, so a new value is only stored and used for
        /// the next thread.
        /// </summary>
        public ThreadPriority BackupThreadPriority
        {
            get { return mBackupThreadPriority; }
            set
            {
                mBackupThreadPriority = value;
                if (mBackupThread != null)
                {
                    mBackupThread.Priority = mBackupThreadPriority;
                }
            }
        }

        /// <summary>
        /// Reads the version of the assembly that defines Engine, so it needs no instance.
        /// </summary>
        public static string Version
        {
            get
            {
                return Assembly.GetAssembly(typeof(Engine)).GetName().Version.ToString();
            }
        }

        #region RetryMinutes
        public int RetryMinutes
        {
            get { return mRetryMinutes; }
            set { mRetryMinutes = value; }
        }
        #endregion
        #endregion

        #region Initialization/UnInitialization
        /// <summary>
        /// Returns false if the settings folder cannot be created or the settings file will not
        /// open; in both cases no timer is armed and IsInitialized stays false, though ParentForm
        /// is already set. Alert and log files sit beside the settings file: D:\cfg\settings.xml
        /// gives D:\cfg\Alerts.bin and D:\cfg\Log.bin.
        /// </summary>
        public bool Initialize(
            System.Windows.Forms.Form Parent,
            string CobaltFileLocation,
            string DefaultBackupFolder,
            int MinutesUntilBackupRetries,
            bool Enabled)
        {
            ParentForm = Parent;

            if (!Directory.Exists(Path.GetDirectoryName(CobaltFileLocation)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(CobaltFileLocation));
                }
                catch
                {
                    return false;
                }
            }

            if (!CobaltFile.Open(CobaltFileLocation))
            {
                return false;
            }

            Alerts = new Alerts(this);
            mAlertFilePath = Path.Combine(Path.GetDirectoryName(CobaltFileLocation), "Alerts.bin");
            Alerts.Load(mAlertFilePath);
            CobaltLog.Load(Path.Combine(Path.GetDirectoryName(CobaltFileLocation), "Log.bin"), false);

            // The parameter hides the property of the same name, so this. is needed to reach the
            // property.
            this.DefaultBackupFolder = DefaultBackupFolder;
            CobaltFilePath = CobaltFileLocation;
            mCurrentBackup = null;
            mIsBackupInProgress = false;
            // Written to the field rather than through Disable, so no StopBackup call is made
            // while initializing.
            mDisable = !Enabled;
            mRetryMinutes = MinutesUntilBackupRetries;

            // This constructor leaves the timer idle until Change arms it; the first tick then
            // comes after one interval and repeats at that interval, each on a thread-pool thread.
            mScheduleMonitorTimer = new System.Threading.Timer(ScheduleMonitorCallback);
            mScheduleMonitorTimer.Change(mScheduleMonitorInterval, mScheduleMonitorInterval);
            // Set only after every step above succeeded.
            mInitialized = true;

            return true;
        }

        /// <summary>
        /// Order matters: alerts are saved, the timer is stopped so no new backup can start, four
        /// event subscriber lists are cleared, a running backup is stopped and waited for, and only
        /// then is the settings file closed.
        /// </summary>
        public void UnInitialize()
        {
            Alerts.Save(mAlertFilePath);

            if (mScheduleMonitorTimer != null)
            {
                // Disarming before Dispose stops further ticks; a callback that is already running
                // is not interrupted by this.
                mScheduleMonitorTimer.Change(Timeout.Infinite, Timeout.Infinite);
                mScheduleMonitorTimer.Dispose();
                mScheduleMonitorTimer = null;
            }

            // These are cleared before the running backup is stopped, so its closing Started,
            // Ended and progress notifications reach nobody; EventBackupFailedCallback is not
            // cleared here.
            EventBackupStartedCallback = null;
            EventBackupEndedCallback = null;
            EventBackupFileCopyStartCallback = null;
            EventBackupFileCopyProgressCallback = null;

            if (IsBackupInProgress)
            {
                // Waits up to 10 seconds for the thread, then tries to abort it.
                StopBackup(true);
            }

            mCurrentBackup = null;

            CobaltFile.Close();

            mInitialized = false;
            mDisable = false;
        }
        #endregion

        #region Import/Export
        public bool Import(string ImportFile)
        {
            // Path.ChangeExtension swaps the last extension, so D:\cfg\settings.xml is copied
            // aside as D:\cfg\settings.backup.xml.
            return Import(ImportFile, Path.ChangeExtension(CobaltFilePath, ".backup.xml"));
        }

        /// <summary>
        /// Returns false if the engine is not initialized, the import file will not open, or the
        /// replacement fails; the warning box is shown on the calling thread.
        /// </summary>
        public bool Import(string ImportFile, string BackupToFile)
        {
            if (!IsInitialized)
            {
                return false;
            }

            // A separate instance test-opens the file so the engine's open settings are untouched
            // if it is invalid.
            CobaltFile TempCobaltFile = new CobaltFile();
            if (!TempCobaltFile.Open(ImportFile))
            {
                MessageBox.Show("Selected file to import is either corrupted or invalid.\nFile will not be imported.", "Cobalt Engine",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            TempCobaltFile.Close();

            // The backup thread saves the settings file, so it is stopped before that file is
            // closed and replaced.
            if (IsBackupInProgress)
            {
                StopBackup(true);
            }

            // The engine is disabled while the file is replaced, then set back as it was.
            bool WasDisabled = Disable;
            Disable = true;

            CobaltFile.Close();
            // The current file is copied aside before being replaced. If a copy fails or opening
            // the new file fails, that copy, when made, is restored below.
            bool CopiedAside = false;
            bool Copied = false;
            try
            {
                // If the delete or second copy throws, CopiedAside is true and Copied false, which
                // sends control into the restore branch below.
                File.Copy(CobaltFilePath, BackupToFile, true);
                CopiedAside = true;
                File.Delete(CobaltFilePath);
                File.Copy(ImportFile, CobaltFilePath, true);
                Copied = true;
            }
            catch
            {
            }

            // With Copied false the short-circuit skips the Open, so an incomplete copy is never
            // opened.
            if (!Copied || !CobaltFile.Open(CobaltFilePath))
            {
                try
                {
                    // After restoring, the current settings are opened again and the method
                    // returns false.
                    if (CopiedAside)
                        File.Copy(BackupToFile, CobaltFilePath, true);
                }
                catch
                {
                }
                // The result of this reopen is not checked; the method returns false either way.
                CobaltFile.Open(CobaltFilePath);

                Disable = WasDisabled;
                return false;
            }

            Disable = WasDisabled;
            return true;
        }

        /// <summary>
        /// Passes on SaveAs's result; the engine's own settings path does not change.
        /// </summary>
        public bool Export(string ExportFile)
        {
            if (!CobaltFile.SaveAs(ExportFile, false))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Backup Thread Management
        /// <summary>
        /// Runs on each timer tick; Info is the timer object and is not read. The first loop starts
        /// the first due, enabled, not-being-edited backup and stops at the first success; each
        /// failed start is logged, rescheduled, alerted and reported through EventBackupFailed. The
        /// second loop then flags one overdue backup as MissedSchedule per tick.
        /// </summary>
        public void ScheduleMonitorCallback(object Info)
        {
            if (IsBackupInProgress)
            {
                return;
            }

            if (mDisable)
            {
                return;
            }

            // Determine if we need to start a backup
            DateTime Now = DateTime.Now;
            foreach (Backup TB in CobaltFile.Backups)
            {
                // Checked inside the loop as well, since Disable can be set from another thread
                // while the list is walked.
                if (mDisable)
                {
                    break;
                }

                // A time equal to Now counts as due here; the missed-schedule loop below needs it
                // strictly earlier.
                if ((TB.ScheduledTime <= Now) && (!TB.IsEditing) && (!TB.Disable))
                {
                    StartBackupResult Result = StartBackup(TB);
                    switch (Result)
                    {
                        case StartBackupResult.Success:
                            {
                                TB.Status = BackupStatus.Clear;
                                break;
                            }
                        case StartBackupResult.BackupAlreadyInProgress:
                            {
                                TB.Status = BackupStatus.MissedSchedule;
                                // Reads the name of the run that holds the engine, as recorded in
                                // mCurrentBackup.
                                CobaltLog.Add(new CobaltLogItem(TB.Name, CobaltLogCode.AnotherBackupInProgress, string.Empty, string.Format("Another backup ({0}) is already in progress.", CurrentBackup.Name)));
                                break;
                            }
                        case StartBackupResult.MissingTarget:
                            {
                                TB.Status = BackupStatus.MissingTarget;
                                // An optical drive as target gets its own message and logs the
                                // drive root.
                                if (TB.BackupTarget.IsOpticalDrive)
                                {
                                    CobaltLog.Add(new CobaltLogItem(TB.Name, CobaltLogCode.MissingBackupTarget, TB.BackupTarget.Root, string.Format("The destination ({0}) for this backup cannot be an Optical Drive (DVD/CD). Cobalt does not support burning.", TB.BackupTarget.Path)));
                                }
                                else
                                {
                                    CobaltLog.Add(new CobaltLogItem(TB.Name, CobaltLogCode.MissingBackupTarget, string.Empty, string.Format("The destination ({0}) for this backup is missing. Purhaps you have removed or formatted your flashdrive.", TB.BackupTarget.Path)));
                                }
                                break;
                            }
                        case StartBackupResult.FailedToStartBackupThread:
                            {
                                TB.Status = BackupStatus.Error;
                                CobaltLog.Add(new CobaltLogItem(TB.Name, CobaltLogCode.InternalEngineFailure, string.Empty, "The Engine failed to create/start a thread to start this backup. Could be lack of free memory."));

                                break;
                            }
                        case StartBackupResult.EngineDisabled:
                            {
                                // The status is left as it was, but the rescheduling, alerts and
                                // failed event below still run.
                                break;
                            }
                        default:
                            {
                                CobaltLog.Add(new CobaltLogItem(TB.Name, CobaltLogCode.InternalEngineFailure, string.Empty, "There was an unknown error trying to start the backup."));

                                TB.Status = BackupStatus.Error;
                                break;
                            }
                    }

                    // We only attempt to start one backup at a time
                    if (Result == StartBackupResult.Success)
                    {
                        break;
                    }

                    // Just failed starting a backup, lets make sure we select a new schedule time
                    if (RetryMinutes > 0)
                    {
                        // For example RetryMinutes 5 and a failed start at 10:00 sets the next
                        // attempt to 10:05.
                        TB.ScheduledTime = DateTime.Now + TimeSpan.FromMinutes(RetryMinutes);
                    }
                    else
                    {
                        TB.ScheduledTime = TB.DetermineNextSchedule(DateTime.Now);
                    }

                    // Make sure we calculate and set alerts
                    CreateAlertsForBackup(TB, null);
                    RunEventBackupFailed(TB);
                }
            }

            // Skipped whenever a backup was just started or was already running. Unlike the first
            // loop, TB.Disable is not tested here, and backups already in one of the four listed
            // failure states are left alone.
            if (!IsBackupInProgress)
            {
                foreach (Backup TB in CobaltFile.Backups)
                {
                    if ((TB.ScheduledTime < Now) && (!TB.IsEditing) &&
                        (TB.Status != BackupStatus.MissingTarget) &&
                        (TB.Status != BackupStatus.Incomplete) &&
                        (TB.Status != BackupStatus.MissedSchedule) &&
                        (TB.Status != BackupStatus.NotEnoughFreeSpace))
                    {
                        // This backup missed it's schedule, alert the user
                        TB.Status = BackupStatus.MissedSchedule;
                        CreateAlertsForBackup(TB, null);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Copies one file in chunks and returns a BackupCopyError instead of throwing for info,
        /// open, read and write failures, logging each one. BackupBytesCopied and
        /// LastTotalBytesCopied are ref so the caller's run totals carry over from file to file.
        /// </summary>
        private BackupCopyError BackupCopy(
            Backup b,
            string Source,
            string Destination,
            ref long BackupBytesCopied,
            long BackupTotalBytes,
            ref long LastTotalBytesCopied,
            BackupStatistics Statistics)
        {
            FileInfo fi = null;
            try
            {
                fi = new FileInfo(Source);
            }
            catch
            {
                CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.InfoFail, Source, "Failed to get file information / specifications for source file. This file could be in use (locked) by another application."));
                return BackupCopyError.UnableToGetSourceInfo;
            }

            // Determine if we are incremental and overwriting
            if (b.Incremental)
            {
                if (File.Exists(Destination))
                {
                    // Compare checksums
                    byte[] Checksum1 = TalveRa.X3Zip.Tools.Checksum(Source);
                    byte[] Checksum2 = TalveRa.X3Zip.Tools.Checksum(Destination);

                    if (TalveRa.X3Zip.Tools.ChecksumCompare(Checksum1, Checksum2))
                    {
                        BackupBytesCopied += fi.Length;
                        RunEventBackupFileCopyProgress(b, Source, fi.Length, fi.Length, BackupBytesCopied, BackupTotalBytes, BackupBytesCopied - LastTotalBytesCopied);
                        // The event gets the bytes since the one before, then the total is kept for
                        // the next. For example, with a total of 100 and a previous total of 40, the
                        // event gets 60.
                        LastTotalBytesCopied = BackupBytesCopied;

                        return BackupCopyError.Success;
                    }
                    else
                    {
                        try
                        {
                            File.Delete(Destination);
                        }
                        catch
                        {
                            // The copy still goes ahead because the destination is opened with
                            // FileMode.Create, which truncates an existing file.
                            CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.Delete, Destination, "Failed to overwrite (delete) destination file for backup. The file may still successfully copy, but could be in use (locked) by another application."));
                        }
                    }
                }
            }

            // See if we have enough space on our backup target
            if (fi.Length >= b.BackupTarget.FreeSpace)
            {
                CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.NoFreeSpace, Destination, string.Format("There is no free space to copy this file to the destination. You have {0} available out of {1} on \"{2}\".",
                    TalveRa.Tools.FormatFileSize(b.BackupTarget.FreeSpace),
                    TalveRa.Tools.FormatFileSize(b.BackupTarget.TotalSpace),
                    b.BackupTarget.Root)));

                return BackupCopyError.NoFreeSpace;
            }

            FileStream fsSource = null;

            try
            {
                // FileShare.ReadWrite lets the file be read while another program holds it open
                // for writing.
                fsSource = new FileStream(Source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, mDefaultBufferSize, FileOptions.SequentialScan);
            }
            catch
            {
                fsSource = null;
                CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.Open, Source, "Failed to open source file for reading. The file could be in use (locked) by another application."));
                return BackupCopyError.UnableToOpenSourceFile;
            }

            FileStream fsTarget = null;

            try
            {
                // FileMode.Create makes or truncates the file, and FileShare.None keeps other
                // processes out of it while it is written.
                fsTarget = new FileStream(Destination, FileMode.Create, FileAccess.Write, FileShare.None, mDefaultBufferSize, FileOptions.SequentialScan);
            }
            catch
            {
                // The already opened source is closed before returning so it is not left open.
                fsSource.Close();
                fsSource = null;
                fsTarget = null;
                CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.Open, Destination, "Failed to open destination file for writing. The file could be in use (locked) by another application."));
                return BackupCopyError.UnableToOpenDestinationFile;
            }

            byte[] Buffer = new byte[mDefaultBufferSize];
            int BytesRead = 0;
            int BytesToRead = 0;
            long FileBytesWritten = 0;
            // The loop ends when BytesLeft reaches zero, or when Read returns 0 because the file
            // shrank while being read. A zero-length file still makes one pass with a read of 0
            // bytes.
            long BytesLeft = fi.Length;

            do
            {
                // Each read asks for the smaller of what is left and the buffer: a 40,000-byte
                // file reads 16,384, 16,384, then 7,232 bytes.
                if (BytesLeft <= mDefaultBufferSize)
                {
                    BytesToRead = (int)BytesLeft;
                }
                else
                {
                    BytesToRead = mDefaultBufferSize;
                }

                try
                {
                    // Read may return fewer bytes than asked; everything after uses BytesRead, so
                    // a short read just takes another pass.
                    BytesRead = fsSource.Read(Buffer, 0, BytesToRead);
                }
                catch
                {
                    // Both streams are closed; the partly written destination stays on disk.
                    fsTarget.Close();
                    fsSource.Close();
                    fsSource = null;
                    fsTarget = null;
                    CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.Read, Source, "Failed to read data from source file. The file could be in use (locked) by another application."));
                    return BackupCopyError.UnableToReadSourceFile;
                }

                try
                {
                    fsTarget.Write(Buffer, 0, BytesRead);
                }
                catch
                {
                    fsTarget.Close();
                    fsSource.Close();
                    fsSource = null;
                    fsTarget = null;
                    CobaltLog.Add(new CobaltLogItem(b.Name, CobaltLibrary.Types.CobaltLogCode.Write, Source, "Failed to write data to destination file. The file could be in use (locked) by another application."));
                    return BackupCopyError.UnableToWriteDestinationFile;
                }

                // For example, in the 40,000-byte file above, after the second chunk
                // FileBytesWritten is 32,768 and BytesLeft is 7,232.
                FileBytesWritten += BytesRead;
                BytesLeft -= BytesRead;
                BackupBytesCopied += BytesRead;

                RunEventBackupFileCopyProgress(b, Source, FileBytesWritten, fi.Length, BackupBytesCopied, BackupTotalBytes, BackupBytesCopied - LastTotalBytesCopied);
                // The same update is repeated after every buffer.
                LastTotalBytesCopied = BackupBytesCopied;

                // Checked after every chunk, so a stop request takes effect within one buffer's
                // worth of copying, and the partial destination is deleted with any error ignored.
                if (mShouldStopBackup)
                {
                    fsTarget.Close();
                    fsSource.Close();

                    try
                    {
                        File.Delete(Destination);
                    }
                    catch
                    {
                    }

                    // Breaking out falls through to the Close calls below on streams already
                    // closed, and the method still returns Success. The caller then sees
                    // mShouldStopBackup, marks the run Incomplete and ends the loop.
                    break;
                }

            } while (BytesLeft > 0 && BytesRead > 0);

            // Normal end: both streams are closed before Success is returned.
            fi = null;
            fsSource.Close();
            fsSource = null;
            fsTarget.Close();
            fsTarget = null;

            return BackupCopyError.Success;
        }

        /// <summary>
        /// With a parent form the work is queued to the form's thread and this returns at once, so
        /// b.Status is read when the queued call runs, not when this is called.
        /// </summary>
        public void CreateAlertsForBackup(Backup b, BackupStatistics bs)
        {
            if (mParentForm != null)
            {
                mParentForm.BeginInvoke(new MethodInvoker(
                    delegate ()
                    {
                        CreateAlertsForBackupInternal(b, bs);
                    }
                ));
            }
            else
            {
                CreateAlertsForBackupInternal(b, bs);
            }
        }

        /// <summary>
        /// All of b's alerts are removed first and at most one is added for its status; statuses
        /// not listed, such as Clear or Error, leave it with none.
        /// </summary>
        private void CreateAlertsForBackupInternal(Backup b, BackupStatistics bs)
        {
            Alerts.RemoveAllAlerts(b);
            switch (b.Status)
            {
                case BackupStatus.MissingTarget:
                    {
                        Alerts.NewAlert(b, AlertType.MissingTarget);
                        break;
                    }
                case BackupStatus.MissedSchedule:
                    {
                        Alerts.NewAlert(b, AlertType.MissedSchedule);
                        break;
                    }
                case BackupStatus.Incomplete:
                    {
                        Alerts.NewAlert(b, AlertType.Incomplete);
                        break;
                    }
                case BackupStatus.NotEnoughFreeSpace:
                    {
                        // Only the end-of-run call passes statistics; the timer path passes null
                        // and gets the alert without a size.
                        if (bs != null)
                        {
                            Alerts.NewAlert(b, AlertType.NotEnoughFreeSpace, (ulong)bs.Size);
                        }
                        else
                        {
                            Alerts.NewAlert(b, AlertType.NotEnoughFreeSpace);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Runs on the dedicated backup thread. The whole run holds a lock on the Backup object,
        /// and every exit path, early or normal, ends in StopBackup(false) to free the engine for
        /// the next run.
        /// </summary>
        private void BackupThreadCallback(object ThreadParameter)
        {
            bool ExitLoop = false;
            Backup CurrentBackup = (Backup)ThreadParameter;

            // With no usable backup object there is no name to log, so the entry is added without
            // one.
            if ((CurrentBackup == null) ||
                (!CurrentBackup.IsInitialized))
            {
                // This runs on the backup thread itself, so it must not wait for that thread.
                StopBackup(false);
                CobaltLog.Add(new CobaltLogItem(CobaltLibrary.Types.CobaltLogCode.BackupStartFailed, string.Empty, "Backup thread tried to start, but the object to backup did not exist."));
                return;
            }

            // Other code that locks the same Backup object waits until this run finishes.
            lock (CurrentBackup)
            {
                // The run begins as Clear; later steps only overwrite the status when something
                // goes wrong.
                CurrentBackup.Status = BackupStatus.Clear;
                RunEventBackupStarted(CurrentBackup);
                CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.BackupStartSuccess, string.Empty, "Backup started successfully."));

                // If the target folder cannot be created, the run ends here as MissingTarget.
                if (!Directory.Exists(CurrentBackup.BackupTarget.Path))
                {
                    try
                    {
                        Directory.CreateDirectory(CurrentBackup.BackupTarget.Path);
                    }
                    catch
                    {
                        // On this early exit the run gets alerts, the ended and failed events, and
                        // is released without saving the settings.
                        CurrentBackup.Status = BackupStatus.MissingTarget;

                        CreateAlertsForBackup(CurrentBackup, null);
                        RunEventBackupEnded(CurrentBackup);
                        RunEventBackupFailed(CurrentBackup);
                        StopBackup(false);
                        return;
                    }
                }

                // Build list of source files to back up
                List<BackupFile> BackupFiles = new List<BackupFile>();
                // If a stop is already requested, the empty list and statistics stay in place, so
                // the copy loop runs no items.
                BackupStatistics Statistics = new BackupStatistics();
                if (!mShouldStopBackup)
                {
                    // The file list is built and then the statistics are read, each only if no
                    // stop has been requested by then.
                    BackupFiles = CurrentBackup.GetBackupFiles(true);
                }
                else
                {
                    ExitLoop = true;
                }
                if (!mShouldStopBackup)
                {
                    Statistics = CurrentBackup.GetBackupStatistics();
                }
                else
                {
                    ExitLoop = true;
                }
                if (mShouldStopBackup)
                {
                    ExitLoop = true;
                }

                long BackupBytesCopied = 0;
                long LastTotalBytesCopied = 0;
                // Start our backup, boolean handles breaking out of loop if backup should stop
                foreach (BackupFile Item in BackupFiles)
                {
                    if (ExitLoop)
                    {
                        // A failure status already set, such as NotEnoughFreeSpace, is kept.
                        if (CurrentBackup.Status >= BackupStatus.NeverCompleted)
                        {
                            CurrentBackup.Status = BackupStatus.Incomplete;
                        }
                        break;
                    }

                    // The target path is worked out before the start event so handlers see both
                    // paths.
                    string TargetFile = CurrentBackup.DetermineBackupFileTarget(Item.Item, Item.File);
                    RunEventBackupFileCopyStart(CurrentBackup, Item.File, TargetFile);

                    // A folder that cannot be created is only logged; the status stays unchanged,
                    // and each file inside it tries to create its own directory again below.
                    if (Item.IsFolder)
                    {
                        if (!Directory.Exists(TargetFile))
                        {
                            try
                            {
                                Directory.CreateDirectory(TargetFile);
                            }
                            catch
                            {
                                CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.CreateDirectory, TargetFile, "Failed to create directory at target location. Any files to be copied in this folder will cause this to retry."));
                            }
                        }
                    }
                    else
                    {
                        FileInfo fi = Item.GetFileInfo();

                        // Determine if target directory is created
                        string TargetDirectoryPath = Path.GetDirectoryName(TargetFile);
                        if (!Directory.Exists(TargetDirectoryPath))
                        {
                            try
                            {
                                Directory.CreateDirectory(TargetDirectoryPath);
                            }
                            catch
                            {
                                CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.CreateDirectory, TargetFile, "Failed to create folder for destination file."));
                                CurrentBackup.Status = BackupStatus.Incomplete;

                                // Ignore this file, there is no place to create it
                                continue;
                            }
                        }

                        // Statistics.Size is the run total used for progress. NoFreeSpace ends the
                        // run at the next item through ExitLoop; any other error marks the run
                        // Incomplete and moves on to the next item.
                        switch (BackupCopy(CurrentBackup, Item.File, TargetFile, ref BackupBytesCopied, Statistics.Size, ref LastTotalBytesCopied, Statistics))
                        {
                            case BackupCopyError.NoFreeSpace:
                                {
                                    CurrentBackup.Status = BackupStatus.NotEnoughFreeSpace;
                                    ExitLoop = true;
                                    break;
                                }
                            case BackupCopyError.Success:
                                {
                                    break;
                                }
                            default:
                                {
                                    CurrentBackup.Status = BackupStatus.Incomplete;
                                    break;
                                }
                        }
                    }

                    // Also catches a stop that made BackupCopy return early, so the aborted run is
                    // logged once here.
                    if (mShouldStopBackup)
                    {
                        CurrentBackup.Status = BackupStatus.Incomplete;
                        CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.UserAction, string.Empty, "Backup was aborted, cancelled, or you exited Cobalt while a backup was in progress. You may just have selected cancel."));
                        break;
                    }
                }

                // Update properties of the backup so GUI can see what is going on
                CurrentBackup.LastCompleted = DateTime.Now;
                // A status still NeverCompleted after the loop means nothing set an error, so it is
                // treated as a clean run.
                if (CurrentBackup.Status == BackupStatus.NeverCompleted)
                {
                    CurrentBackup.Status = BackupStatus.Clear;
                }

                // Post-Event for editing GUI
                CreateAlertsForBackup(CurrentBackup, Statistics);
                // Saved before EventBackupEnded, so handlers see the final status and times
                // already written.
                CobaltFile.Save();
                RunEventBackupEnded(CurrentBackup);

                // A MissingTarget status adds no finish entry to the log here.
                if ((CurrentBackup.Status == BackupStatus.MissingTarget) ||
                    (CurrentBackup.Status == BackupStatus.Incomplete) ||
                    (CurrentBackup.Status == BackupStatus.NotEnoughFreeSpace))
                {
                    RunEventBackupFailed(CurrentBackup);

                    switch (CurrentBackup.Status)
                    {
                        case BackupStatus.MissingTarget:
                            {
                                break;
                            }
                        case BackupStatus.Incomplete:
                            {
                                CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.BackupFinishFailed, string.Empty, "This backup finished successfully, but some files or folders may not have copied."));
                                break;
                            }
                        default:
                            {
                                CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.BackupFinishFailed, string.Empty, "This backup failed. Either there isn't enough free space or the destination is missing."));
                                break;
                            }
                    }
                }
                else
                {
                    // A stop that came before any file was handled leaves the status Clear, and
                    // this check keeps such a run from being logged as finished.
                    if (!mShouldStopBackup)
                    {
                        CobaltLog.Add(new CobaltLogItem(CurrentBackup.Name, CobaltLibrary.Types.CobaltLogCode.BackupFinishSuccess, string.Empty, "This backup finished successfully."));
                    }
                }

                // The list is emptied inside the lock, before the engine is released.
                BackupFiles.Clear();
                BackupFiles = null;
            }

            // Resets the in-progress fields so the timer and callers can start another backup.
            StopBackup(false);
        }

        /// <summary>
        /// Checks, in order, the disabled flag, a run already in progress and the target path, and
        /// returns the first that fails. Then it claims the engine, advances the schedule, saves
        /// and starts the thread.
        /// </summary>
        public StartBackupResult StartBackup(Backup b)
        {
            if (mDisable)
            {
                return StartBackupResult.EngineDisabled;
            }

            if (mIsBackupInProgress)
            {
                return StartBackupResult.BackupAlreadyInProgress;
            }

            if (!b.BackupTarget.DoesPathExist)
            {
                return StartBackupResult.MissingTarget;
            }

            mIsBackupInProgress = true;
            mCurrentBackup = b;

            // For example a due time of 02:00 becomes LastScheduledTime, and the next time is
            // computed from now.
            mCurrentBackup.LastScheduledTime = mCurrentBackup.ScheduledTime;
            mCurrentBackup.ScheduledTime = mCurrentBackup.DetermineNextSchedule(System.DateTime.Now);

            // The new schedule is saved before the thread starts, so it is kept even if the start
            // then fails.
            CobaltFile.Save();

            mBackupThread = new Thread(BackupThreadCallback);
            // Cleared just before the thread starts so the new run begins with no pending stop
            // request.
            mShouldStopBackup = false;
            mBackupThread.Name = "Cobalt Backup Thread";
            // A foreground thread keeps the process alive until the run ends or is stopped.
            mBackupThread.IsBackground = false;
            mBackupThread.Priority = BackupThreadPriority;
            try
            {
                mBackupThread.Start(mCurrentBackup);
            }
            catch
            {
                // The in-progress flag and mCurrentBackup are reset so later backups can start.
                StopBackup(false);
                return StartBackupResult.FailedToStartBackupThread;
            }

            // Runs on the calling thread once the backup thread is started, not through the parent
            // form.
            Alerts.RemoveAllAlerts(mCurrentBackup);
            return StartBackupResult.Success;
        }

        /// <summary>
        /// Waits up to 10 seconds for the backup thread before forcing it to end.
        /// </summary>
        public void StopBackup()
        {
            StopBackup(true);
        }

        /// <summary>
        /// With WaitForBackupThread false it only raises the stop flag and resets the fields; the
        /// backup thread uses that form to release itself, as does StartBackup when the thread
        /// fails to start.
        /// </summary>
        private void StopBackup(bool WaitForBackupThread)
        {
            mShouldStopBackup = true;
            if (WaitForBackupThread)
            {
                // The backup thread nulls mBackupThread when it ends, so it is read once.
                Thread BackupThread = mBackupThread;
                if (BackupThread != null)
                {
                    // 10,000 ms is the longest wait; a thread that finishes in time is never
                    // aborted.
                    if (!BackupThread.Join(10000))
                    {
                        try
                        {
                            // Any exception from Abort is ignored and the timeout is logged
                            // regardless.
                            BackupThread.Abort();
                        }
                        catch
                        {

                        }
                        string Name = string.Empty;
                        if (mCurrentBackup != null)
                        {
                            Name = mCurrentBackup.Name;
                        }
                        CobaltLog.Add(new CobaltLogItem(Name, CobaltLibrary.Types.CobaltLogCode.InternalEngineFailure, string.Empty, "Attempted to stop a backup in progress and it did not abort (timed out). I had to manually abort that thread."));
                    }
                }
            }

            // All four fields go back to idle even if the thread was not joined, which is what
            // lets StartBackup and the timer begin another backup.
            mShouldStopBackup = false;
            mBackupThread = null;
            mIsBackupInProgress = false;
            mCurrentBackup = null;
        }
        #endregion
    }
}
