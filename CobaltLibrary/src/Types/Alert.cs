/*
 * Holds one alert about a backup: which backup, what kind of alert, when it occurred and, for
 * free-space alerts, the free space needed. Only the four-argument constructor sets these values.
 * The parameterless constructor leaves an Unknown alert with no backup, timed at creation. Title,
 * Description and Fixable turn the alert type and backup into display text and a flag. Each has a
 * fallback for when no backup is attached.
 */
using System;

using TalveRa;

namespace CobaltLibrary.Types
{
    public class Alert
    {
        private Backup mBackup = null;
        private AlertType mType = AlertType.Unknown;
        /// <summary>
        /// Kept as the creation time when the parameterless constructor is used.
        /// </summary>
        private DateTime mTime = DateTime.Now;
        private ulong mNeededFreeSpace = 0;

        public Backup Backup
        {
            get
            {
                return mBackup;
            }
        }

        public AlertType Type
        {
            get
            {
                return mType;
            }
        }

        public DateTime Time
        {
            get
            {
                return mTime;
            }
        }

        /// <summary>
        /// Shown only in the NotEnoughFreeSpace description, and only when a backup is attached.
        /// </summary>
        public ulong NeededFreeSpace
        {
            get
            {
                return mNeededFreeSpace;
            }
        }

        /// <summary>
        /// Only incomplete and missed-schedule alerts are fixable. Every other type, including
        /// unknown values, gives false.
        /// </summary>
        public bool Fixable
        {
            get
            {
                switch (Type)
                {
                    case AlertType.Incomplete:
                        return true;
                    case AlertType.MissedSchedule:
                        return true;
                    case AlertType.MissingTarget:
                        return false;
                    case AlertType.NotEnoughFreeSpace:
                        return false;
                    default:
                        return false;
                }
            }
        }

        public string Title
        {
            get
            {
                // Used when no backup is attached, so a missed-schedule alert without a backup
                // reads "Missed Backup (Unknown Backup)".
                string BackupName = "Unknown Backup";
                string Title = "";

                if (this.Backup != null)
                {
                    BackupName = this.Backup.Name;
                }

                switch (Type)
                {
                    case AlertType.Incomplete:
                        Title = string.Format("Incomplete Backup ({0})", BackupName);
                        break;
                    case AlertType.MissedSchedule:
                        Title = string.Format("Missed Backup ({0})", BackupName);
                        break;
                    case AlertType.MissingTarget:
                        Title = string.Format("Missing Backup Location ({0})", BackupName);
                        break;
                    case AlertType.NotEnoughFreeSpace:
                        Title = string.Format("Not Enough Free Space ({0})", BackupName);
                        break;
                    default:
                        Title = string.Format("Unknown Alert ({0})", BackupName);
                        break;
                }

                return Title;
            }
        }

        public string Description
        {
            get
            {
                string BackupName = "Unknown Backup";
                // Placeholder shown when no backup is attached. It has the same layout as the
                // formatted schedule time below.
                string ScheduleTime = "Sunday, January 01, 0000 00:00:00 AM";
                bool Disabled = false;

                if (this.Backup != null)
                {
                    BackupName = this.Backup.Name;
                    // Full day and month names with a twelve-hour clock and an AM/PM marker.
                    ScheduleTime = this.Backup.ScheduledTime.ToString("dddd, MMMM dd, yyyy hh:mm:ss tt");
                    // A disabled backup gets different missed-schedule text, which says the backup
                    // is disabled rather than missed.
                    Disabled = this.Backup.Disable;
                }

                switch (Type)
                {
                    case AlertType.Incomplete:
                        return
                            "A backup has not completed. Some files may not have copied to your backup location because they were in use or I lack the adequate permissions.";
                    case AlertType.MissedSchedule:
                        if (!Disabled)
                        {
                            return
                                "A backup did not occur at its scheduled time. It was scheduled for " +
                                ScheduleTime + ".";
                        }
                        else
                        {
                            return
                                "A backup is disabled and did not run. It was scheduled for " +
                                ScheduleTime + ".";
                        }
                    case AlertType.MissingTarget:
                        return
                            "The location for this backup to copy to was not available. If you use a flash drive for this backup, plug it in for the next scheduled time.";
                    case AlertType.NotEnoughFreeSpace:

                        // The required size appears only when a backup is attached. Without one,
                        // the generic text is used even if NeededFreeSpace is set.
                        if (this.Backup != null)
                        {
                            return String.Format(
                                "The drive you selected for this backup needs at least {0} of free space. You might need to upgrade your drive or delete unneeded files.",
                                TalveRa.Tools.FormatFileSize((long)NeededFreeSpace));
                        }
                        else
                        {
                            return
                                "The drive you selected for this backup does not have enough free space. You might need to upgrade your drive or delete unneeded files.";
                        }
                    default:
                        return
                            "An unknown alert fot this backup has occurred.";
                }
            }
        }

        public string TimeString
        {
            get
            {
                // Leaves out the year, unlike the schedule time in Description.
                return mTime.ToString("dddd, MMMM dd, hh:mm:ss tt");
            }
        }

        public Alert()
        {
        }

        /// <summary>
        /// Sets every field; the alert's time is the value passed in, not the current time.
        /// </summary>
        public Alert(Backup b, AlertType at, DateTime t, ulong neededfreespace)
        {
            mBackup = b;
            mType = at;
            mTime = t;
            mNeededFreeSpace = neededfreespace;
        }
    }
}
