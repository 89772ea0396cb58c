namespace CobaltLibrary.Types
{
    /// <summary>
    /// The reason the last backup set failed.
    /// </summary>
    /// <remarks>Positive values indicate the last backup test ran was successful while negative ones
    /// indicate it was unsuccessful. </remarks>
    public enum BackupStatus
    {
        /// <summary>
        /// Values greater than zero mean the last run succeeded, values below zero mean it failed,
        /// and zero means no backup has completed.
        /// </summary>
        Clear = 1,
        NeverCompleted = 0,
        MissedSchedule = -1,
        Incomplete = -2,
        MissingTarget = -3,
        NotEnoughFreeSpace = -4,
        Error = -5,
        InProgress = 2
    }
}
