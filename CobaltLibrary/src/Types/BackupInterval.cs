namespace CobaltLibrary.Types
{
    /// <summary>
    /// The time interval a backup should be performed
    /// </summary> 
    public enum BackupInterval
    {
        /// <summary>
        /// The values are ordinal, from 0 for Monthly upward.
        /// </summary>
        Monthly,
        Weekly,
        EveryDay,
        EveryHour
    }
}
