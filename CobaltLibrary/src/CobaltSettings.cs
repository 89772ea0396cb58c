/*
 * Loads and stores the program's user settings in the registry and keeps a start-at-logon entry in
 * line with them. The constructor runs Initialize. Initialize reads each value from a per-user key
 * and uses a default when a value is missing. It takes the application folder from a machine-wide
 * key and the start-at-logon state from the logon entry itself, then calls Save. Each setter
 * stores its field and calls Save, which rewrites all values at once and then creates or removes
 * the logon entry. DisableSaveSettings makes Save return without writing, and UseTestSettings
 * points later key opens at a separate test path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using X3AutoStartLibrary;
using Microsoft.Win32;

namespace CobaltLibrary
{
    public class CobaltSettings
    {
        // private global variables
        private string mCobaltKeyPath = @"Software\ZaldaNix & Development\Cobalt";
        /// <summary>
        /// Used instead of mCobaltKeyPath for the per-user key while UseTestSettings is true. The
        /// machine-wide key always uses mCobaltKeyPath.
        /// </summary>
        private string mCobaltTestKeyPath = @"Software\ZaldaNix & Development\Cobalt Test";
        /// <summary>
        /// Set only at the end of a completed Initialize, so an exception while loading leaves it
        /// false.
        /// </summary>
        private bool mInitialized = false;
        /// <summary>
        /// While true, Save returns at once and setters change memory only. It starts false, so the
        /// Save inside the constructor's Initialize always writes.
        /// </summary>
        private bool mDisableSaveSettings = false;
        private bool mUseTestSettings = false;
        /// <summary>
        /// Wraps the start-at-logon entry. Initialize fills in its description fields, and Save
        /// creates or removes the entry on every call.
        /// </summary>
        private AutoStart AutoStart = new AutoStart();
        private bool mMinimizeToTray = true;
        private bool mDisableRemoveBackupMessage = false;
        /// <summary>
        /// The wanted state that Save acts on. The StartWithWindows getter asks the entry itself
        /// instead.
        /// </summary>
        private bool mStartWithWindows = false;
        private bool mStartMinimized = false;
        private bool mShowSplash = true;
        private bool mAskToExit = true;
        private string mDefaultBackupLocation = string.Empty;
        private bool mAddBackupNameToTarget = true;
        private ThreadPriority mBackupThreadPriority = ThreadPriority.BelowNormal;
        private int mMinutesUntilRetryBackup = 5;
        private string mConfigurationFile = CobaltFile.DefaultCobaltFile;
        /// <summary>
        /// Initialize reads this with a fallback of 1, so a user with no stored value loads as a
        /// first start. Nothing in this class sets it back to false.
        /// </summary>
        private bool mFirstStart = true;
        /// <summary>
        /// Read from and written to the machine-wide key, not the per-user key. It stays empty when
        /// that key does not exist.
        /// </summary>
        private string mApplicationFolder = string.Empty;

        // constructor
        public CobaltSettings()
        {
            // Runs before a caller can set UseTestSettings, CobaltKeyPath or DisableSaveSettings.
            // Construction therefore always reads the default per-user key and writes back through
            // Save.
            Initialize();
        }

        // private methods
        private RegistryKey OpenCobaltKey()
        {
            return OpenCobaltKey(true);
        }

        /// <summary>
        /// CreateSubKey opens the key, or creates it when absent, so the per-user branch returns a
        /// writable key even on a first run. The test path applies only to the per-user hive; the
        /// machine branch ignores UseTestSettings.
        /// </summary>
        private RegistryKey OpenCobaltKey(bool CurrentUserOnly)
        {
            if (CurrentUserOnly)
            {
                if (UseTestSettings)
                {
                    return Registry.CurrentUser.CreateSubKey(mCobaltTestKeyPath);
                }
                else
                {
                    return Registry.CurrentUser.CreateSubKey(mCobaltKeyPath);
                }
            }
            else
            {
                // CreateSubKey on LocalMachine can need administrator rights, so Initialize only
                // reads the machine key and Save goes on without it.
                return Registry.LocalMachine.CreateSubKey(mCobaltKeyPath);
            }
        }

        // properties

        public bool DisableSaveSettings
        {
            get
            {
                return mDisableSaveSettings;
            }
            set
            {
                mDisableSaveSettings = value;
            }
        }

        public string CobaltKeyPath
        {
            get
            {
                return mCobaltKeyPath;
            }
            set
            {
                mCobaltKeyPath = value;
            }
        }

        public string CobaltTestKeyPath
        {
            get
            {
                return mCobaltTestKeyPath;
            }
            set
            {
                mCobaltTestKeyPath = value;
            }
        }

        /// <summary>
        /// Affects only keys opened after it changes. Values already loaded stay in memory, and the
        /// next Save writes them to the newly selected key unless Initialize runs again first.
        /// </summary>
        public bool UseTestSettings
        {
            get
            {
                return mUseTestSettings;
            }
            set
            {
                mUseTestSettings = value;
            }
        }

        /// <summary>
        /// Opens the selected per-user key, creating it if needed, and returns its full name as
        /// RegistryKey.ToString gives it. The name starts with HKEY_CURRENT_USER.
        /// </summary>
        public string RegistryKeyLocation
        {
            get
            {
                RegistryKey Key = OpenCobaltKey();

                // A null key gives placeholder text rather than an exception.
                if (Key == null)
                {
                    return "<INVALID LOCATION>";
                }
                else
                {
                    string Location = Key.ToString();
                    Key.Close();
                    return Location;
                }
            }
        }

        public bool DisableRemoveBackupMessage
        {
            get
            {
                return mDisableRemoveBackupMessage;
            }
            set
            {
                mDisableRemoveBackupMessage = value;
                // This setter and every one below call Save right away, so each change rewrites
                // all settings, not just the one changed.
                Save();
            }
        }

        public bool MinimizeToTray
        {
            get
            {
                return mMinimizeToTray;
            }
            set
            {
                mMinimizeToTray = value;
                Save();
            }
        }

        public bool StartWithWindows
        {
            get
            {
                // Reports the actual logon entry rather than mStartWithWindows. The setter's value
                // reaches the entry only through Save.
                return AutoStart.Exists();
            }
            set
            {
                mStartWithWindows = value;
                Save();
            }
        }

        public bool StartMinimized
        {
            get
            {
                return mStartMinimized;
            }
            set
            {
                mStartMinimized = value;
                Save();
            }
        }

        public bool ShowSplash
        {
            get
            {
                return mShowSplash;
            }
            set
            {
                mShowSplash = value;
                Save();
            }
        }

        public bool AskToExit
        {
            get
            {
                return mAskToExit;
            }
            set
            {
                mAskToExit = value;
                Save();
            }
        }

        public string DefaultBackupLocation
        {
            get
            {
                return mDefaultBackupLocation;
            }
            set
            {
                mDefaultBackupLocation = value;
                Save();
            }
        }

        public bool AddBackupNameToTarget
        {
            get
            {
                return mAddBackupNameToTarget;
            }
            set
            {
                mAddBackupNameToTarget = value;
                Save();
            }
        }

        public bool IsInitialized
        {
            get
            {
                return mInitialized;
            }
        }

        /// <summary>
        /// Stored in the registry as the enum member's name, for example BelowNormal, and parsed
        /// back by name in Initialize.
        /// </summary>
        public ThreadPriority BackupThreadPriority
        {
            get
            {
                return mBackupThreadPriority;
            }
            set
            {
                mBackupThreadPriority = value;
                Save();
            }
        }

        public int MinutesUntilRetryBackup
        {
            get
            {
                return mMinutesUntilRetryBackup;
            }
            set
            {
                mMinutesUntilRetryBackup = value;
                Save();
            }
        }

        public string ConfigurationFile
        {
            get
            {
                return mConfigurationFile;
            }
            set
            {
                mConfigurationFile = value;
                Save();
            }
        }

        public bool FirstStart
        {
            get
            {
                return mFirstStart;
            }
            set
            {
                mFirstStart = value;
                Save();
            }
        }

        public string ApplicationFolder
        {
            get
            {
                return mApplicationFolder;
            }
            set
            {
                mApplicationFolder = value;
                Save();
            }
        }

        // public methods

        public bool Initialize()
        {
            // set up AutoStart data
            AutoStart.Name = "Cobalt Backup";
            // All AutoStart fields are filled before the first Exists, Create or Remove call on
            // that object, which comes at mStartWithWindows below.
            AutoStart.Author = "Northwind Labs";
            AutoStart.Description = "Used for Cobalt to start at Windows logon in Windows Vista and Windows 7 based operating systems.";
            // Points the logon entry at the executable that started the running process.
            AutoStart.Target = Application.ExecutablePath;
            AutoStart.Arguments = "";

            // open the key
            RegistryKey Key = OpenCobaltKey(true);
            // OpenSubKey opens read-only and returns null when the machine key is absent, so
            // loading never has to create it. The null case is handled where Application Folder is
            // read.
            RegistryKey LocalMachineKey = Registry.LocalMachine.OpenSubKey(mCobaltKeyPath);

            // load settings from registry
            mDisableRemoveBackupMessage = ((int)Key.GetValue("Disable Remove Backup Message", 0) > 0 ? true : false);
            // Bool settings are DWord values read back as int, and any value above zero counts as
            // true. The second argument is used only when the value is missing. Each cast expects
            // the value kind Save writes, and a value of another kind makes the cast throw.
            mMinimizeToTray = ((int)Key.GetValue("Minimize To Tray", 1) > 0 ? true : false);
            // Comes from the logon entry, not from the Start With Windows value that Save writes.
            mStartWithWindows = RunWithWindowsExists();
            mStartMinimized = ((int)Key.GetValue("Start Minimized", 1) > 0 ? true : false);
            mShowSplash = ((int)Key.GetValue("Show Splash", 1) > 0 ? true : false);
            mAskToExit = ((int)Key.GetValue("Ask To Exit", 1) > 0 ? true : false);
            // The fallback applies only to a missing value; an empty stored string stays empty.
            mDefaultBackupLocation = (string)Key.GetValue("Default Backup Location", "C:\\Cobalt Backups");
            mAddBackupNameToTarget = ((int)Key.GetValue("Add Backup Name To Target", 1) > 0 ? true : false);
            // The stored name is parsed back into the enum, so "BelowNormal" gives
            // ThreadPriority.BelowNormal. A name that is not a member makes Enum.Parse throw, and
            // Initialize stops before mInitialized is set.
            mBackupThreadPriority = (ThreadPriority)Enum.Parse(typeof(ThreadPriority), (string)Key.GetValue("Backup Thread Priority", ThreadPriority.BelowNormal.ToString()));
            mMinutesUntilRetryBackup = (int)Key.GetValue("Minutes Until Failed Backup Retry", 5);
            mConfigurationFile = (string)Key.GetValue("Configuration File", CobaltFile.DefaultCobaltFile);
            mFirstStart = ((int)Key.GetValue("First Start", 1) > 0 ? true : false);
            mApplicationFolder = LocalMachineKey == null ? string.Empty : (string)LocalMachineKey.GetValue("Application Folder", string.Empty);

            if (LocalMachineKey != null)
            {
                LocalMachineKey.Close();
            }
            LocalMachineKey = null;
            Key.Close();
            Key = null;

            // On a first start the setter turns the logon entry on: it sets mStartWithWindows and
            // calls Save, which creates the entry. mFirstStart keeps its loaded value.
            if (mFirstStart)
            {
                StartWithWindows = true;
            }

            // Writes every loaded value back, so defaults used for missing values become stored
            // values.
            Save();

            mInitialized = true;

            // Reached only after loading and saving finish; errors surface as exceptions, not as
            // false.
            return true;
        }

        /// <summary>
        /// Writes all settings in one pass, then brings the logon entry in line with
        /// mStartWithWindows. It returns true both when it writes and when saving is disabled.
        /// </summary>
        public bool Save()
        {
            if (DisableSaveSettings)
            {
                return true;
            }

            // open the key
            RegistryKey Key = OpenCobaltKey(true);
            RegistryKey LocalMachineKey = null;
            // Any exception here leaves LocalMachineKey null, which skips only the Application
            // Folder write below.
            try
            {
                LocalMachineKey = OpenCobaltKey(false);
            }
            catch
            {
            }

            // save values to registry
            Key.SetValue("Disable Remove Backup Message", mDisableRemoveBackupMessage, RegistryValueKind.DWord);
            // Value names must match the ones Initialize reads. Start With Windows is written too,
            // but Initialize takes that setting from the logon entry instead.
            Key.SetValue("Minimize To Tray", mMinimizeToTray, RegistryValueKind.DWord);
            Key.SetValue("Start With Windows", mStartWithWindows, RegistryValueKind.DWord);
            Key.SetValue("Start Minimized", mStartMinimized, RegistryValueKind.DWord);
            Key.SetValue("Show Splash", mShowSplash, RegistryValueKind.DWord);
            Key.SetValue("Ask To Exit", mAskToExit, RegistryValueKind.DWord);
            Key.SetValue("Default Backup Location", mDefaultBackupLocation, RegistryValueKind.String);
            Key.SetValue("Add Backup Name To Target", mAddBackupNameToTarget, RegistryValueKind.DWord);
            Key.SetValue("Backup Thread Priority", mBackupThreadPriority.ToString(), RegistryValueKind.String);
            Key.SetValue("Minutes Until Failed Backup Retry", mMinutesUntilRetryBackup, RegistryValueKind.DWord);
            Key.SetValue("Configuration File", mConfigurationFile, RegistryValueKind.String);
            Key.SetValue("First Start", mFirstStart, RegistryValueKind.DWord);
            if (LocalMachineKey != null)
            {
                LocalMachineKey.SetValue("Application Folder", mApplicationFolder, RegistryValueKind.String);
            }

            // Runs on every save, so any setter call creates or removes the logon entry according
            // to the stored flag.
            if (mStartWithWindows)
            {
                RunWithWindows();
            }
            else
            {
                RunWithWindowsDelete();
            }

            if (LocalMachineKey != null)
            {
                LocalMachineKey.Close();
            }
            LocalMachineKey = null;
            Key.Close();
            Key = null;

            return true;
        }

        private bool RunWithWindowsExists()
        {
            return AutoStart.Exists();
        }

        private bool RunWithWindowsDelete()
        {
            return AutoStart.Remove();
        }

        private bool RunWithWindows()
        {
            return AutoStart.Create();
        }
    }
}
