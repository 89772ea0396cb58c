namespace CobaltLibrary.Types
{

    /// <summary>
    /// The code value associated for a log item.
    /// </summary>
    /// <remarks>
    /// The code values are grouped in associated fields. Use the CobaltLogCodeType enumeration to easily identify what type of code is given.
    /// </remarks>
    public enum CobaltLogCode
    {
        /// <summary>No Code is assigned to this log item.This value should not be stored in the log.</summary>
        None = -1,
        /// <summary>There were no known problems found in the log.</summary>
        Success = 0,
        /// <summary>The log file has been corrupted and needs to be cleared.</summary>
        LogCorruption = 100,
        /// <summary>An attempt to clear and recreate a new log file was unsuccessful</summary>
        LogResetFailed = 101,
        /// <summary>There is no backup target associated with a profile.</summary>
        MissingBackupTarget = 200,
        /// <summary>A backup operation was already in progress and needs to finish first.</summary>
        AnotherBackupInProgress = 201,
        /// <summary><u>Never</u> use! A fatal error in a Cobalt engine.</summary>
        InternalEngineFailure = 300,
        /// <summary>A cobalt engine was reset by the user.</summary>
        UserAction = 301,
        /// <summary>The request to create a new backup directory could not be completed.</summary>
        CreateDirectory = 400,
        /// <summary>Attempted to open a source or destination file but got this error.</summary>
        Open = 500,
        /// <summary>Attempted to read a source or destination file but got this error.</summary>
        Read = 501,
        /// <summary>Attempted to write to a source or destination file but got this error.</summary>
        Write = 502,
        /// <summary>Attempt to delete a file failed.</summary>
        Delete = 503,
        /// <summary>There is not enough free space to perform a read or write operation using a source or destination file.</summary>
        NoFreeSpace = 504,
        /// <summary>Source or destination file is locked which means it is being used by another program at that time.</summary>
        LockedFile = 505,
        /// <summary>There was an error fetching information about a source or destination file.</summary>
        InfoFail = 506,
        /// <summary>A code which indicates that a backup was successfully started</summary>
        BackupStartSuccess = 600,
        /// <summary>A code which indicates that a backup did not start.</summary>
        BackupStartFailed = 601,
        /// <summary>A code which indicates that a backup was successfully finished.</summary>
        BackupFinishSuccess = 700,
        /// <summary>A code which indicates that a backup was not successfully finished.</summary>
        BackupFinishFailed = 701
    }
}
