namespace CobaltLibrary.Types
{
    /// <summary>
    /// A list of log code types. These values are used by log items to categorize some backup data.
    /// </summary>
    public enum CobaltLogCodeType
    {
        /// <summary>No Code is assigned to this log item.This value should not be stored in the log.</summary>
        None = -1,
        /// <summary>It's a random value. No specific engine process is associated with this code</summary>
        Miscellaneous = 0,
        /// <summary>Logging</summary>
        Log = 100,
        /// <summary>The backup processes.</summary>
        Backup = 200,
        /// <summary>Engine initialization</summary>
        Engine = 300,
        /// <summary>Attempts at creating directories</summary>
        Directory = 400,
        /// <summary>Operations on source or destination files.</summary>
        File = 500,
        /// <summary>Codes about starting a backup.</summary>
        BackupStarted = 600,
        /// <summary>Codes about finishing a backup.</summary>
        BackupFinished = 700
    }

}
