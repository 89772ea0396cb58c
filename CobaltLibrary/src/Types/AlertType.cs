/*
 * Alert kinds; all but Unknown and TestAlert share names with failing BackupStatus values.
 */
namespace CobaltLibrary.Types
{
    public enum AlertType
    {
        Unknown,
        MissedSchedule,
        Incomplete,
        MissingTarget,
        NotEnoughFreeSpace,
        Error,
        TestAlert
    }
}
