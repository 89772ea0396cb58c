/*
 * Kinds of change CobaltLog reports through EventLogChange; CobaltLog itself never raises None.
 */
namespace CobaltLibrary.Types
{
    public enum CobaltLogChangeType
    {
        None = 0x0,
        ItemAdded = 0x1,
        Cleared = 0x2,
        LoadFinished = 0x3,
        CloseFinished = 0x4,
        Refreshed = 0x5,
        TruncatedToMax = 0x6,
    }
}
