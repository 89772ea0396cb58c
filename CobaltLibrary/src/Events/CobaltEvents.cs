/*
 * Declares the callback signatures for backup, log and alert events; each callback takes a single
 * argument object describing its event.
 */
namespace CobaltLibrary.Events
{
    public delegate void EventBackupEndedDelegate(Events.EventBackupEndedArgs Args);
    public delegate void EventBackupFailedDelegate(Events.EventBackupFailedArgs Args);
    public delegate void EventBackupFileCopyProgressDelegate(Events.EventBackupFileCopyProgressArgs Args);
    public delegate void EventBackupFileCopyStartDelegate(Events.EventBackupFileCopyStartArgs Args);
    public delegate void EventBackupStartedDelegate(Events.EventBackupStartedArgs Args);
    /// <summary>
    /// CobaltLog invokes this with the change kind; the associated item is set only for ItemAdded
    /// and is null otherwise.
    /// </summary>
    public delegate void EventLogChangeDelegate(Events.EventLogChangeArgs Args);
    public delegate void EventNewAlertDelegate(Events.EventNewAlertArgs Args);
    public delegate void EventRemoveAlertDelegate(Events.EventRemoveAlertArgs Args);

}
