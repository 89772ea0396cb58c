/*
 * Keeps a per-machine trial period in two stores, a registry value used as a flag and a binary
 * information file holding the start date, the last check date and the trial length, and compares
 * them to detect tampering. Load must run first: it records the key path, value name and file path
 * that Activate, Check, Save, Refresh and ResetTrial all reuse, reads both stores, starts the
 * monitor timer and runs an initial Check. Check stamps the last check date and rewrites both
 * stores through Save. The timer repeats Check on a timer thread and reports each result through
 * EventTrialMonitor. Dates are held as DateTime.ToBinary values, where 0 means no trial file was
 * loaded.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using TalveRa;

using X3ActivationLibrary.Activation.Events;

namespace X3ActivationLibrary.Activation
{
    /// <summary>
    /// Inmplements trial activation.
    /// </summary>
    public class TrialActivation
    {
        #region Variables

        /// <summary>
        /// Set by Load and emptied by Clear. Activate and Save check that these are non-empty
        /// before writing anything.
        /// </summary>
        private string mRegistryKey = string.Empty;
        private string mRegistryValueName = string.Empty;
        private string mTrialInformationFile = string.Empty;

        /// <summary>
        /// Mirrors the registry flag: true when the value read by Load is greater than 0.
        /// </summary>
        private bool mIsTrial = false;
        /// <summary>
        /// Trial length in days, compared against whole elapsed days in TrialRemaining.
        /// </summary>
        private uint mTrialLength = 0;

        /// <summary>
        /// DateTime.ToBinary encodings. A value of 0 means no file was loaded, and a 0 start date
        /// makes TrialRemaining return 0.
        /// </summary>
        private long mStartTrialDate = 0;
        private long mLastCheckDate = 0;

        /// <summary>
        /// Period in milliseconds. The timer is created lazily by Load or by the
        /// MonitorTimerInterval setter, whichever runs first.
        /// </summary>
        private int mMonitorTimerInterval = 60000;
        private Timer mMonitorTimer = null;
        /// <summary>
        /// Only gates the callback body; the timer keeps firing while this is false.
        /// </summary>
        private bool mEnableMonitoring = true;

        #endregion // Variables

        #region Event Properties

        /// <summary>
        /// Timer interval, in milliseconds, used for monitoring
        /// the trial activation check. The default value is
        /// 60,000 milliseconds (1 minute).
        /// </summary>
        /// <remarks>Minimum value is 1</remarks>
        public int MonitorTimerInterval
        {
            get {return mMonitorTimerInterval;}
            set
            {
                // Values of 0 or below are ignored and the old interval is kept. A valid value
                // creates the timer if it does not exist yet, and moves the next tick to one full
                // interval from now.
                if(value > 0)
                {

                    mMonitorTimerInterval = value;
                    if (mMonitorTimer == null)
                        mMonitorTimer = new Timer(new TimerCallback(TimerCallback));
                    mMonitorTimer.Change(mMonitorTimerInterval, mMonitorTimerInterval);
                }
            }
        }

        /// <summary>
        /// Enable or disable trial activation monitoring.
        /// </summary>
        public bool EnableMonitoring
        {
            get {return mEnableMonitoring;}
            set {mEnableMonitoring = value;}
        }

        #endregion // Event Properties

        /// <summary>
        /// Returns the trial length.
        /// </summary>
        public uint TrialLength
        {
            get{return mTrialLength;}
        }

        /// <summary>
        /// Returns the trial start date.
        /// </summary>
        public DateTime StartTrialDate
        {
            get{return DateTime.FromBinary(mStartTrialDate);}
        }

        /// <summary>
        /// Returns the last check date.
        /// </summary>
        public DateTime LastCheckDate
        {
            get{return DateTime.FromBinary(mLastCheckDate);}
        }

        /// <summary>
        /// Returns <b>true</b> if a trial is activated on this machine.
        /// </summary>
        public bool IsTrialActivated
        {
            // Either store alone counts, so a trial is still detected when only the file or only
            // the registry flag remains.
            get{return File.Exists(mTrialInformationFile) || mIsTrial;}
        }

        /// <summary>
        /// Returns <b>true</b> if we find out the trial activation has been evaded
        /// through registry and/or system date manipulations.
        /// </summary>
        public bool IsTrialEvaded
        {
            get
            {
                if(!IsTrialActivated)
                    return false;

                #region Check if trial information file is missing

                // Once IsTrialActivated holds, having exactly one of the two stores means the
                // other was removed. Any mismatch between the flag and the file's presence is
                // therefore reported as evasion.
                if(mIsTrial == true)
                {
                    // This is a trial kept in registry, but the trial information is not avaible
                    if(!File.Exists(mTrialInformationFile))
                        return true;
                }
                else
                {
                    // We have a trial information file avaible but there is no trial activated in
                    // this machine. This means the registry key was deleted.
                    if(File.Exists(mTrialInformationFile))
                        return true;
                }

                #endregion

                #region Check time and date modifications

                // When no file was loaded, both values are 0 and decode to DateTime.MinValue,
                // which passes all three date checks below.
                DateTime start = DateTime.FromBinary(mStartTrialDate);
                DateTime last  = DateTime.FromBinary(mLastCheckDate);

                // Check if the last check date is not before the trial start date!
                if(last < start)
                    return true;

                // Check if the last check date is after the present moment
                DateTime now = DateTime.Now;
                // Allows 1 hour 30 minutes of slack. For example, a last check stamped at 14:00 is
                // accepted until the clock reads 12:30, and fails if the clock is set back any
                // further.
                if(last > now + new TimeSpan(1,30,0))
                    return true;

                // Check if the trial information was changed after the date checks
                if(start > now)
                    return true;

                #endregion

                return false;
            }
        }

        /// <summary>
        /// Gets the number of trial days left.
        /// <para>Return 0 or negative means the trial is expired.
        /// <see cref="TrialActivation.IsExpired"/>.</para>
        /// </summary>
        public int TrialRemaining
        {
            get
            {
                // Returns 0, which IsExpired treats as expired, when no start date was loaded, no
                // trial is detected, or the length is 0.
                if(mStartTrialDate == 0 || !IsTrialActivated || mTrialLength <= 0)
                    return 0;

                // Subtracts the whole elapsed days, truncated, from the length. A 30-day trial
                // started 10 days and 20 hours ago gives 30 - 10 = 20. The result goes negative
                // after the trial ends.
                return (((int)this.mTrialLength) - DateTime.Now.Subtract(this.StartTrialDate).Days);
            }
        }

        /// <summary>
        /// Returns <b>true</b> if the trial period for this machine is expired.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // Evasion counts as expiry even when days remain.
                if(this.TrialRemaining <= 0 || this.IsTrialEvaded)
                    return true;

                return false;
            }
        }
	
        /// <summary>
        /// Delegate for the activation monitoring event.
        /// </summary>
        public event EventTrialMonitorDelegate EventTrialMonitor;

        /// <summary>
        /// Runs the <see cref="TrialActivation.EventTrialMonitor">event</see>
        /// for this instance.
        /// </summary>
        /// <param name="pFailedCheck"><b>true</b> if the activation check has failed.</param>
        private void RunTrialMonitorEvent(bool pFailedCheck)
        {
            // The arguments are built even when there are no subscribers. When called from
            // TimerCallback, the handler runs on the timer's thread.
            EventTrialMonitorArgs e = new EventTrialMonitorArgs(this, pFailedCheck);
            if(EventTrialMonitor != null)
                EventTrialMonitor(e);
        }

        /// <summary>
        /// Auxiliary constructor.
        /// </summary>
        /// <remarks>You must execute <see cref="TrialActivation.Load">Load</see>
        /// after constructing this instance</remarks>
        public TrialActivation()
        {
        }

        /// <summary>
        /// Activates the trial period on this machine.
        /// </summary>
        /// <returns></returns>
        public bool Activate()
        {
            // Uses the length from the last Load: either the default passed to it or the length
            // read from the file.
            return Activate(mTrialLength);
        }

        /// <summary>
        /// Activates the trial period with on this machine.
        /// </summary>
        /// <param name="pTrialLength">The trial period length.</param>
        /// <returns><b>true</b> if the trial activation was sucessfull.</returns>
        public bool Activate(uint pTrialLength)
        {
            // Load must have set the key, value name and file path first. After Clear these are
            // empty, so activation fails.
            if(mRegistryKey == null || mRegistryKey.Length <= 0 ||
               mRegistryValueName == null || mRegistryValueName.Length <= 0)
                return false;

            if(mTrialInformationFile == null || mTrialInformationFile.Length <= 0)
                return false;

            // The trial information file must not be already present in this machine.
            if(File.Exists(mTrialInformationFile))
                return false;

            // The trial information for this machine must be previously unkown.
            if(mIsTrial == true)
                return false;

            // Both dates come from the current clock, so a new trial starts with its last check
            // equal to its start.
            mTrialLength     = pTrialLength;
            mIsTrial            = true;
            mStartTrialDate     = DateTime.Now.ToBinary();
            mLastCheckDate      = DateTime.Now.ToBinary();

            if(!this.Save())
            {
                // Only the flag is restored. The length and dates set above stay in memory.
                mIsTrial = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the trial period for this machine is still valid.
        /// </summary>
        /// <returns><b>true</b> if the trial is still valid.</returns>
        public bool Check()
        {
            // Evasion is tested first, so a tampered trial never has its last check date refreshed
            // or saved.
            if(IsTrialEvaded)
                return false;

            // Stamping the time before IsExpired means its second evasion check compares a current
            // last check date.
            mLastCheckDate = DateTime.Now.ToBinary();
            // Saves only when the registry flag is set. A trial known only through its file is not
            // rewritten here.
            if(mIsTrial && !Save())
                return false;

            if(!IsExpired)
                return true;

            return false;
        }
        
        /// <summary>
        /// Resets the trial activation for this machine.
        /// </summary>
        /// <returns></returns>
        public bool ResetTrial()
        {
            // Set to true when any deletion throws; the method's result is the opposite of this
            // flag.
            bool lretval = false;

            RegistryKey lKey = RegistryTools.OpenRegistryKey(mRegistryKey, false);
            // Only a value that is present gets deleted, so a missing key or value does not count
            // as a failure.
            if(lKey != null && RegistryTools.IsRegistryValue(lKey, mRegistryValueName))
            {
                try
                {
                    lKey.DeleteValue(mRegistryValueName);
                }
                catch
                {
                    lretval = true;
                }
            }

            // The file is deleted even if the registry delete failed, so both stores are always
            // attempted.
            try
            {
                if(File.Exists(mTrialInformationFile))
                    File.Delete(mTrialInformationFile);
            }
            catch
            {
                lretval = true;
            }

            // Reloads the in-memory state from whatever remains. With both stores gone, the flag
            // becomes false and the dates return to 0. The Refresh result does not affect the
            // return value.
            this.Refresh();

            if(lretval == true)
                return false;

            return true;
        }

        /// <summary>
        /// Reloads the trial activation (if activated) for this machine.
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // Passes the current length as the default, so a length read from the file survives
            // when the file is later missing.
            return Load(mRegistryKey, mRegistryValueName, mTrialInformationFile, mTrialLength);
        }

        /// <summary>
        /// Loads/Initialized the trial activation for this machine.
        /// </summary>
        /// <param name="pRegistryKeyPath">Path to the registry key that controls the trial for this
        /// machine.</param>
        /// <param name="pRegistryValueName">Registry value name that stores the trial
        /// activation for this machine.</param>
        /// <param name="pTrialInformationFile">File that stores binary information about the
        /// trial activation for this machine.</param>
        /// <param name="pDefaultTrialLength">If <b>pTrialLength</b> = 0 and no trial file
        /// exists, used as the default trial in registry.</param>
        /// <returns><b>true</b> if the trial activation has been succesfully loaded.</returns>
        public bool Load(string pRegistryKeyPath, string pRegistryValueName, string pTrialInformationFile,
            uint pDefaultTrialLength)
        {
            // The paths are stored before any failure check, so even a failed Load leaves them in
            // place for Activate, Save and Refresh.
            mRegistryKey = pRegistryKeyPath;
            mRegistryValueName = pRegistryValueName;
            mTrialInformationFile = pTrialInformationFile;
            mTrialLength = pDefaultTrialLength;

            // Opens the key one way and falls back to the other. Load fails only when both
            // attempts return null.
            RegistryKey lKey = RegistryTools.OpenRegistryKey(mRegistryKey, true);
            if (lKey == null)
            {
                RegistryKey anotherkey = RegistryTools.OpenRegistryKey(mRegistryKey, false);

                if (anotherkey == null)
                    return false;
                else
                    lKey = anotherkey;
            }

            try
            {
                // A missing value defaults to 0, which means no trial. A value of another type
                // makes the cast throw, and Load then returns false before the timer is started.
                mIsTrial = ((int)lKey.GetValue(mRegistryValueName, 0)) > 0;
            }
            catch { return false; }

            // The file is optional. When it cannot be read, the dates go back to 0 and the length
            // to the default, replacing any fields the reader set before it failed.
            if(!LoadTrialInformationFile(mTrialInformationFile))
            {
                mTrialLength = pDefaultTrialLength;
                mStartTrialDate = 0;
                mLastCheckDate = 0;
            }

            // The timer is created once per instance; later Load or Refresh calls keep the
            // existing schedule.
            if(mMonitorTimer == null)
            {
                mMonitorTimer = new Timer(new TimerCallback(TimerCallback));
                mMonitorTimer.Change(mMonitorTimerInterval, mMonitorTimerInterval);
            }

            // The result is discarded, but the call still stamps the last check date and saves
            // when the flag is set. Load returns true even for an expired or evaded trial.
            Check();

            return true;
        }
        
        /// <summary>
        /// Saves the trial information on this machine.
        /// </summary>
        /// <returns><b>true</b> if the trial was succesfully saved.</returns>
        private bool Save()
        {
            if(mRegistryKey == null || mRegistryKey.Length <= 0 ||
               mRegistryValueName == null || mRegistryValueName.Length <= 0)
                return false;

            if(mTrialInformationFile == null || mTrialInformationFile.Length <= 0)
                return false;

            // After the key opens, every return path closes it.
            RegistryKey lKey = RegistryTools.OpenRegistryKey(mRegistryKey, false);
            if(lKey == null)
                return false;

            // The flag is written as 1 or 0 before the file. If the file write then fails, the
            // registry change stays.
            try{lKey.SetValue(mRegistryValueName, Convert.ToInt32(mIsTrial));}
            catch{lKey.Close(); return false;}

            if(!this.SaveTrialInformationFile(mTrialInformationFile))
            {
                lKey.Close();
                return false;
            }

            lKey.Close();
            return true;
        }

        /// <summary>
        /// Runs every clock tick for this instance.
        /// </summary>
        /// <param name="Info"></param>
        private void TimerCallback(object Info)
        {
            // Expiry and evasion both reach subscribers as a failed check. Nothing is raised while
            // no trial is detected.
            if(!this.EnableMonitoring)
                return;

            if(this.IsTrialActivated)
                this.RunTrialMonitorEvent(!this.Check());
        }

        /// <summary>
        /// Clears the trial activation for this instance.
        /// </summary>
        public void Clear()
        {
            // Does not stop the timer or touch the registry or the file. Load is needed again
            // before Activate or Check can save.
            mIsTrial = false;
            mTrialLength = 0;

            mStartTrialDate = 0;
            mLastCheckDate = 0;

            mRegistryKey = string.Empty;
            mRegistryValueName = string.Empty;
            mTrialInformationFile = string.Empty;
        }

        /// <summary>
        /// Generates random bytes that will be puted into the trial information file.
        /// </summary>
        /// <param name="pTotal">Number of random bytes to generate.</param>
        /// <returns></returns>
        private byte[] RandomBytes(int pTotal)
        {
            // Creates a new clock-seeded Random on every call. The bytes are filler that the
            // loader skips.
            System.Random rnd = new Random();
            byte[] lbytes = new byte[pTotal];
            rnd.NextBytes(lbytes);
            return lbytes;
        }

        /// <summary>
        /// Tries to load a previously created trial information file for this machine.
        /// </summary>
        /// <param name="pFile">File that stores the trial information for this machine.</param>
        /// <returns><b>true</b> if the trial information was succesfully loaded.</returns>
        private bool LoadTrialInformationFile(string pFile)
        {
            // Creates the folder when it is absent, so that a later save can create the file
            // there. Returns false if the folder cannot be created.
            if(!Directory.Exists(Path.GetDirectoryName(pFile)))
            {
                try{Directory.CreateDirectory(Path.GetDirectoryName(pFile));}
                catch{return false;}
            }

            FileStream     fstream = null;
            BinaryReader reader    = null;

            try
            {
                // Opens mTrialInformationFile rather than pFile; Load passes the same path, so the
                // two match.
                fstream = new FileStream(mTrialInformationFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                reader = new BinaryReader(fstream);
            }
            catch
            {
                if(fstream != null)
                    fstream.Close();
                return false;
            }

            try
            {
                // The layout matches SaveTrialInformationFile: 32 filler bytes, the 8-byte start
                // date, 64 filler bytes, the 8-byte last check date, 7 filler bytes, then the
                // 4-byte length, for 123 bytes in total.
                reader.ReadBytes(32);
                mStartTrialDate = reader.ReadInt64();

                reader.ReadBytes(64);
                mLastCheckDate = reader.ReadInt64();

                reader.ReadBytes(7);
                // Removes the 24 that the save step adds: a stored 54 loads as a 30-day trial.
                mTrialLength = reader.ReadUInt32() - (uint)24;
            }
            catch
            {
                // A short or truncated file ends up here, and any fields already read stay set
                // until Load resets them.
                if(reader != null)
                    reader.Close();
                return false;
            }

            if(reader != null)
                reader.Close();

            return true;
        }
        
        /// <summary>
        /// Saves the trial information file for this machine.
        /// </summary>
        /// <param name="pFile">File to create/save with trial information for this machine.</param>
        /// <returns><b>true</b> if saving succeeds.</returns>
        private bool SaveTrialInformationFile(string pFile)
        {
            FileStream     fstream = null;
            BinaryWriter writer    = null;

            try
            {
                // FileMode.Create truncates an existing file, so each save rewrites all 123 bytes
                // with new filler.
                fstream = new FileStream(mTrialInformationFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                writer = new BinaryWriter(fstream);
            }
            catch
            {
                if(fstream != null)
                    fstream.Close();
                return false;
            }

            try
            {
                writer.Write(RandomBytes(32));
                writer.Write(mStartTrialDate);
                writer.Write(RandomBytes(64));
                writer.Write(mLastCheckDate);
                writer.Write(RandomBytes(7));
                // Writes a 4-byte uint holding the length plus 24, which LoadTrialInformationFile
                // subtracts again.
                writer.Write(mTrialLength + (uint)24);
            }
            catch
            {
                if(writer != null)
                    writer.Close();
                return false;
            }

            if(writer != null)
                writer.Close();

            return true;
        }
    }
}
