namespace CobaltLibrary.Types
{
    /// <summary>
    /// The result of a call to RequestBackupAllStart from the engine.
    /// </summary>
    public enum StartBackupResult
    {
        /// <summary>
        /// Only Success is positive. Zero means the engine was off, and negative values are
        /// failures.
        /// </summary>
        Success = 1,
        EngineDisabled = 0,
        FailedToStartBackupThread = -1,
        BackupAlreadyInProgress = -2,
        MissingTarget = -3
    }

}
