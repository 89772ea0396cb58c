namespace CobaltLibrary.Types
{
    /// <summary>The type of backup filter. This field defines whether the backup should include or exclude files.</summary>
    public enum BackupFilter
    {
        /// <summary>
        /// None applies no filtering. Exclude and Include decide which files are kept.
        /// </summary>
        None = 0,
        Exclude = 1,
        Include = 2
    }
}
