using System;
using System.Collections.Generic;
using System.IO;

using TalveRa;
using CobaltLibrary.Types;


namespace CobaltLibrary
{
	public class Backup
	{
		// List containing items (folders and/or files) to backup.
		List<Item> mItems = new List<Item>();

		// Destination of the backup.
		private CobaltLibrary.Types.BackupTarget mBackupTarget = new CobaltLibrary.Types.BackupTarget();

		/// <summary>
		/// Set only by Initialize and copied by Set. Most item and filter methods return empty
		/// results until it is true.
		/// </summary>
		private bool mIsInitialized;

		// Used with Push() and Pop(). Stores a Backup instance before changes take place.
		private Backup mPushBuffer;

		// Used to determine wether the data is editing in the BackupDataControl and BackupManager controls.
		private bool mEditing;


		#region Public Variables

		// Stores name of the backup
		private string mName;

		// Stores short description of backup
		private string mDescription;

		// Determines if backup is disabled
		private bool mDisable;

		// Stores status of the backup (i.e. In Process, Complete, etc)
		private BackupStatus mStatus;

		// Stores days of the week the backup should occur
		private bool mWeekSunday;
		private bool mWeekMonday;
		private bool mWeekTuesday;
		private bool mWeekWednesday;
		private bool mWeekThursday;
		private bool mWeekFriday;
		private bool mWeekSaturday;

		// Determines filter type (i.e. None, Include, Exclude)
		private BackupFilter mFilter;

		// Stores types of file extensions to exclude from backup.
		private string mFilterExclude = "";

		// Stores types of file extensions to include in the backup.
		private string mFilterInclude = "";

		// If true, only items that have been modified will be backed up.
		private bool mIncremental;

		#endregion // Public Variables
		// ------------------------------------------------------------

		// Determines wether the backup has been initialized (loaded and enabled)
		public bool IsInitialized
		{
			get { return mIsInitialized; }
		}


		// Determiens wether the backup is currently being edited
		public bool IsEditing
		{
			get { return mEditing; }
			set { mEditing = value; }
		}


		// Provides read-only access to the mItems list
		public System.Collections.ObjectModel.ReadOnlyCollection<Item> ItemsReadOnly
		{
			get { return mItems.AsReadOnly(); }
		}


		// Provide access to the mItems list
		public List<Item> Items
		{
			get { return mItems; }
		}


		// Provides access to the destination of the backup (where the data will be backed up to)
		public BackupTarget BackupTarget
		{
			get { return mBackupTarget; }
		}

		#region Backup variables

		// Gets or sets the name of the backup.
		public string Name
		{
			get { return mName; }
			set
			{
				mName = value;
				IsModified = true;
			}
		}


		// Gets or sets the description of the backup.
		public string Description
		{
			get { return mDescription; }
			set
			{
				mDescription = value;
				IsModified = true;
			}
		}


		// Determines the type of interval the BackupManager timer should use to determine when to do backup.
		// i.e. EveryDay, EveryHour, Monthly, Weekly
		private CobaltLibrary.Types.BackupInterval mInterval = BackupInterval.Weekly;
		public CobaltLibrary.Types.BackupInterval Interval
		{
			get { return mInterval; }
			set
			{
				mInterval = value;
				IsModified = true;
			}
		}


		// Gets or sets wether the backup should be disabled or not.
		public bool Disable
		{
			get { return mDisable; }
			set
			{
				mDisable = value;
				IsModified = true;
			}
		}


		// Gets the day of the month from the start date.
		public int DayOfMonth { get { return mStartDate.Day; } }

		// Gets the hour of the day from the start date.
		public int Hour { get { return mStartDate.Hour; } }

		// Gets the hour of the day from the start date in 12 hour format.
		public int Hour12HTime { get { return Tools.ConvertTo12HourTime(this.Hour); } }

		// Gets the minutes of an hour from the start date.
		public int Minute { get { return mStartDate.Minute; } }


		// Gets or sets the start date and time
		private DateTime mStartDate = new DateTime();
		public DateTime StartDate
		{
			get { return mStartDate; }
			set
			{
				mStartDate = value;
				IsModified = true;
			}
		}


		// Gets or sets the scheduled time
		private DateTime mScheduledTime = new DateTime();
		public DateTime ScheduledTime
		{
			get { return mScheduledTime; }
			set
			{
				mScheduledTime = value;
				IsModified = true;
			}
		}


		// Gets or sets the last navigated scheduled time
		private DateTime mLastScheduledTime = new DateTime();
		public DateTime LastScheduledTime
		{
			get { return mLastScheduledTime; }
			set { mLastScheduledTime = value; }
		}


		// Gets or sets the last completion time
		private DateTime mLastCompleted = new DateTime();
		public DateTime LastCompleted
		{
			get { return mLastCompleted; }
			set
			{
				mLastCompleted = value;
				IsModified = true;
			}
		}


		// Gets or sets the status of the backup
		public BackupStatus Status
		{
			get { return mStatus; }
			set
			{
				mStatus = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does take place on a sunday
		public bool WeekSunday
		{
			get { return mWeekSunday; }
			set
			{
				mWeekSunday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a monday
		public bool WeekMonday
		{
			get { return mWeekMonday; }
			set
			{
				mWeekMonday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a tuesday
		public bool WeekTuesday
		{
			get { return mWeekTuesday; }
			set
			{
				mWeekTuesday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a wednesday
		public bool WeekWednesday
		{
			get { return mWeekWednesday; }
			set
			{
				mWeekWednesday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a thursday
		public bool WeekThursday
		{
			get { return mWeekThursday; }
			set
			{
				mWeekThursday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a friday
		public bool WeekFriday
		{
			get { return mWeekFriday; }
			set
			{
				mWeekFriday = value;
				IsModified = true;
			}
		}


		// Gets or sets if the backup does or does not take place on a saturday
		public bool WeekSaturday
		{
			get { return mWeekSaturday; }
			set
			{
				mWeekSaturday = value;
				IsModified = true;
			}
		}


		// Gets or sets the type of filterung to use in the backup
		public BackupFilter Filter
		{
			get { return mFilter; }
			set
			{
				mFilter = value;
				IsModified = true;
			}
		}


		// Gets or sets filenames to exclude (based on extension) in the backup
		public string FilterExclude
		{
			get { return mFilterExclude; }
			set
			{
				mFilterExclude = value;
				IsModified = true;
			}
		}


		// Gets or sets the filename to include (based on extension) in the backup
		public string FilterInclude
		{
			get { return mFilterInclude; }
			set
			{
				mFilterInclude = value;
				IsModified = true;
			}
		}


		// Gets the time suffix (i.e. AM or PM) of the backup
		public string TimeSuffix { get { return Tools.DetermineTimeSuffix(this.StartDate.Hour); } }


		// Gets or sets wether to backup incrementally or not.
		public bool Incremental
		{
			get { return mIncremental; }
			set
			{
				mIncremental = value;
				IsModified = true;
			}
		}

		#endregion // Backup variables
		// ------------------------------------------------------------


		// Determine if the Items list contains a folder that links to My Documents
		public bool IsMyDocumentsListed
		{
			get
			{
				foreach (Item i in mItems)
				{
					if (i.IsFolder)
					{
						if (Backup.ComparePaths(i.Source, Environment.GetFolderPath(Environment.SpecialFolder.Personal)) == true)
						{
							return true;
						}
					}
				}

				return false;
			}
		}


		public event EventHandler Modified;

		private bool mIsModified;
		/// <summary>
		/// Every setter raises Modified unless ModifyEventDisable is true. Setting it to false
		/// raises the event too.
		/// </summary>
		public bool IsModified
		{
			get { return mIsModified; }
			set
			{
				mIsModified = value;
				if (mModifyEventDisable == false)
					if (Modified != null) Modified(this, System.EventArgs.Empty);
			}
		}


		private bool mModifyEventDisable;
		public bool ModifyEventDisable
		{
			get { return mModifyEventDisable; }
			set { mModifyEventDisable = value; }
		}


		/// <summary>
		/// Handler attached to each Item's Modified event by CreateItem, so item edits mark the
		/// whole backup as modified.
		/// </summary>
		public void OnModify(Object sender, EventArgs e)
		{
			if (mModifyEventDisable == true) return;
			IsModified = true;
		}


		/// <summary>
		/// Lower-cases both paths before GetFullPath, so case and relative forms such as "a\..\b"
		/// compare equal. Relative paths resolve against the current directory. A trailing
		/// backslash still makes two paths differ.
		/// </summary>
		public static bool ComparePaths(string Path1, string Path2)
		{
			string sP1 = Path.GetFullPath(Path1.ToLower());
			string sP2 = Path.GetFullPath(Path2.ToLower());
			if (sP1 == sP2) return true;
			return false;
		}


		// Pushes the current state of the Backup instance into a temporary buffer. This may be used if
		// the user would like to cancel any changes made to their backup settings.
		public bool Push()
		{
			// Pushing an uninitialized backup does nothing. Pop then returns false unless an
			// earlier push still holds a buffer.
			if (this.IsInitialized == false) return false;

			mPushBuffer = null;
			mPushBuffer = Backup.Clone(this);
			return true;
		}


		// Restores the buffered settings to the source object.
		public bool Pop()
		{
			if (mPushBuffer == null) return false;

			// Set keeps the Modified subscribers, so they stay attached after a Pop.
			this.Set(mPushBuffer);
			mPushBuffer = null;
			return true;
		}


		// Sets information from a source backup to its own variables
		public void Set(Backup Source)
		{
			// Clear also drops every Modified subscriber and the push buffer, so the subscribers
			// are put back: Set on a live instance keeps its listeners.
			EventHandler KeptModified = Modified;
			this.Clear();
			Modified = KeptModified;

			this.mIsInitialized = Source.mIsInitialized;
			this.mEditing = Source.mEditing;
			this.mIsModified = Source.mIsModified;
			this.mModifyEventDisable = Source.mModifyEventDisable;

			this.mName = Source.mName;
			this.mInterval = Source.mInterval;

			this.mBackupTarget.UseVolumeSerial = Source.mBackupTarget.UseVolumeSerial;
			this.mBackupTarget.Path = Source.mBackupTarget.Path;
			this.mBackupTarget.VolumeSerialNumber = Source.mBackupTarget.VolumeSerialNumber;

			this.mDisable = Source.mDisable;
			this.mDescription = Source.mDescription;
			this.mStartDate = Source.mStartDate;
			this.mScheduledTime = Source.ScheduledTime;
			this.mLastScheduledTime = Source.mLastScheduledTime;
			this.mLastCompleted = Source.LastCompleted;
			this.mStatus = Source.Status;
			this.mWeekSunday = Source.WeekSunday;
			this.mWeekMonday = Source.WeekMonday;
			this.mWeekTuesday = Source.WeekTuesday;
			this.mWeekWednesday = Source.WeekWednesday;
			this.mWeekThursday = Source.WeekThursday;
			this.mWeekFriday = Source.WeekFriday;
			this.mWeekSaturday = Source.WeekSaturday;
			this.mFilter = Source.Filter;
			this.mFilterExclude = Source.mFilterExclude;
			this.mFilterInclude = Source.mFilterInclude;
			this.mIncremental = Source.mIncremental;

			// Copies only Name, Source and IsFolder into new Item objects. The handler is attached
			// after the copy, so later item edits mark this backup as modified.
			Item i;
			foreach (Item o in Source.mItems)
			{
				i = new Item();
				i.Name = o.Name;
				i.Source = o.Source;
				i.IsFolder = o.IsFolder;
				i.Modified += new EventHandler(this.OnModify);
				this.mItems.Add(i);
			}
		}


		// Creates a clone of a Backup object.
		static public Backup Clone(Backup Source)
		{
			Backup b = new Backup();
			b.Set(Source);
			return b;
		}


		// Clears any created data for the backup.
		public void Clear()
		{
			mIsInitialized = false;
			mEditing = false;
			mName = "";
			mDescription = "";
			mBackupTarget.Clear();
			mInterval = BackupInterval.Weekly;
			mDisable = false;
			mPushBuffer = null;
			mStartDate = DateTime.Now;
			mScheduledTime = new DateTime();
			mLastScheduledTime = new DateTime();
			mLastCompleted = new DateTime();
			mStatus = BackupStatus.Clear;
			mWeekSunday = false;
			mWeekMonday = false;
			mWeekTuesday = false;
			mWeekWednesday = false;
			mWeekThursday = false;
			mWeekFriday = false;
			mWeekSaturday = false;
			mFilter = BackupFilter.None;
			mFilterInclude = "";
			mFilterExclude = "";
			mIncremental = false;
			// Runs while Modified still holds its handlers, so they get one last event before the
			// line below detaches them.
			IsModified = false;

			Modified = null;

			for (int i = 0; i < mItems.Count; i++)
			{
				mItems[i] = null;
			}

			mItems.Clear();
		}


		/// <summary>
		/// Returns an empty array when not initialized or when the chosen filter string is empty.
		/// Empty entries are dropped, so "doc  txt " gives "doc", "txt".
		/// </summary>
		public string[] GetFilteredTypes(BackupFilter FilterType)
		{
			if (this.IsInitialized == false) return new string[] { };
			// Any FilterType other than Include checks FilterExclude here. For None the switch
			// then leaves the result empty.
			if ((FilterType == BackupFilter.Include ? FilterInclude : FilterExclude).Length <= 0) return new string[] { };

			string[] items = new string[] { };
			string separator = " ";

			switch (FilterType)
			{
				case BackupFilter.Exclude:
					items = FilterExclude.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					break;
				case BackupFilter.Include:
					items = FilterInclude.Split(separator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					break;
			}

			return items;
		}


		/// <summary>
		/// Leading dots are stripped and the match ignores case, so ".TXT" matches a "txt" entry.
		/// An empty extension matches no entry.
		/// </summary>
		public bool IsFilteredType(string FileExtension, BackupFilter FilterType)
		{
			FileExtension = FileExtension.TrimStart(new char[] { '.' });

			string[] items = GetFilteredTypes(FilterType);
			foreach (string s in items)
			{
				if (String.Compare(s, FileExtension, true) == 0) return true;
			}

			return false;
		}


		public bool IsDayOfWeekSelected(DayOfWeek dow)
		{

			if (this.WeekSunday == true && dow == DayOfWeek.Sunday) return true;
			if (this.WeekMonday == true && dow == DayOfWeek.Monday) return true;
			if (this.WeekTuesday == true && dow == DayOfWeek.Tuesday) return true;
			if (this.WeekWednesday == true && dow == DayOfWeek.Wednesday) return true;
			if (this.WeekThursday == true && dow == DayOfWeek.Thursday) return true;
			if (this.WeekFriday == true && dow == DayOfWeek.Friday) return true;
			if (this.WeekSaturday == true && dow == DayOfWeek.Saturday) return true;

			return false;
		}


		/// <summary>
		/// If today is selected and its scheduled minute is still ahead, today is returned.
		/// Otherwise the selected days are scanned in order starting tomorrow and wrapping, so
		/// today comes last. With no days selected the result is today.
		/// </summary>
		public DayOfWeek DetermineNextDayOfWeek(DateTime FromDate)
		{
			DayOfWeek dowToday = FromDate.DayOfWeek;
			DayOfWeek dowResult = DayOfWeek.Sunday;

			if (this.IsDayOfWeekSelected(dowToday))
			{
				// Compares FromDate against the start time's hour and minute. An exact match on
				// the minute counts as passed.
				if (FromDate.Hour < this.Hour ||
					(FromDate.Hour == this.Hour && FromDate.Minute < this.Minute))
				{
					dowResult = dowToday;
					return dowResult;
				}
			}

			switch (dowToday)
			{
				case DayOfWeek.Sunday:
					if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else dowResult = DayOfWeek.Sunday; // no proper selection present.
					break;

				case DayOfWeek.Monday:
					if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else dowResult = DayOfWeek.Monday; // no proper selection present.
					break;

				case DayOfWeek.Tuesday:
					if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else dowResult = DayOfWeek.Tuesday; // no proper selection present.
					break;

				case DayOfWeek.Wednesday:
					if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else dowResult = DayOfWeek.Wednesday; // no proper selection present.
					break;

				case DayOfWeek.Thursday:
					if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else dowResult = DayOfWeek.Thursday; // no proper selection present.
					break;

				case DayOfWeek.Friday:
					if (this.WeekSaturday == true) dowResult = DayOfWeek.Saturday;
					else if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else dowResult = DayOfWeek.Friday; // no proper selection present.
					break;

				case DayOfWeek.Saturday:
					if (this.WeekSunday == true) dowResult = DayOfWeek.Sunday;
					else if (this.WeekMonday == true) dowResult = DayOfWeek.Monday;
					else if (this.WeekTuesday == true) dowResult = DayOfWeek.Tuesday;
					else if (this.WeekWednesday == true) dowResult = DayOfWeek.Wednesday;
					else if (this.WeekThursday == true) dowResult = DayOfWeek.Thursday;
					else if (this.WeekFriday == true) dowResult = DayOfWeek.Friday;
					else dowResult = DayOfWeek.Saturday; // no proper selection present.
					break;
			}

			return dowResult;
		}


		/// <summary>
		/// A start date today or earlier schedules from now. A later start date schedules from a
		/// minute before that date and time, so the start itself is the first run.
		/// </summary>
		public DateTime DetermineNextSchedule()
		{
			if (this.StartDate.Date <= DateTime.Now.Date ) return this.DetermineNextSchedule(DateTime.Now);
			else return this.DetermineNextSchedule(this.StartDate.AddMinutes(-1));
		}


		// Determines when the next time the backup will take place.
		public DateTime DetermineNextSchedule(DateTime FromDate)
		{
			// Uses FromDate's date with the start time's hour and minute, and zero seconds.
			DateTime dtResult = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, this.Hour, this.Minute, 0);
			DayOfWeek dowNow = FromDate.DayOfWeek;

			switch (this.Interval)
			{
				case BackupInterval.Monthly:
					// Begins at day 1 so that adding months cannot overflow a short month. The day
					// is applied afterwards, clamped to the month length. For example, a day 31
					// job in February 2001 lands on the 28th.
					dtResult = new DateTime(dtResult.Year, dtResult.Month, 1, dtResult.Hour, dtResult.Minute, 0);

					// Moves to next month when this month's slot, its day clamped, is not after FromDate.
					if (dtResult.AddDays(Math.Min(this.DayOfMonth, DateTime.DaysInMonth(dtResult.Year, dtResult.Month)) - 1) <= FromDate) dtResult = dtResult.AddMonths(1);

					int iMaxDays = DateTime.DaysInMonth(dtResult.Year, dtResult.Month);
					if (this.DayOfMonth > iMaxDays) dtResult = dtResult.AddDays(iMaxDays - 1);
					else dtResult = dtResult.AddDays(this.DayOfMonth - 1);

					break;

				case BackupInterval.Weekly:
					DayOfWeek dayNext = this.DetermineNextDayOfWeek(FromDate);

					// Reached only when today's time has passed or today is the only selected day,
					// because otherwise DetermineNextDayOfWeek would have chosen today.
					if (dayNext == FromDate.DayOfWeek)
					{
						if (this.Hour > FromDate.Hour ||
							(this.Hour == FromDate.Hour && this.Minute > FromDate.Minute))
						{
							// If the hour and minute haven't yet been exceeded, use FromDate's date and the
							// start time as the next scheduled backup.
							dtResult = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, this.Hour, this.Minute, 0);
						}
						else
						{
							// If the time of day has passed, use the next day of week.
							if (dayNext > FromDate.DayOfWeek)
								dtResult = dtResult.AddDays(dayNext - dowNow);
							else
								dtResult = dtResult.AddDays(7 - (dowNow - dayNext));
						}
					}
					else
					{
						// If the day of week is different than today, see if its later in the week or if
						// it is coming up on the next week.
						if (dayNext > FromDate.DayOfWeek)
							dtResult = dtResult.AddDays(dayNext - dowNow);
						else
							dtResult = dtResult.AddDays(7 - (dowNow - dayNext));
					}

					break;

				case BackupInterval.EveryDay:
					// Equal counts as passed, so a FromDate exactly at the scheduled minute moves
					// to the next day.
					if (dtResult <= FromDate) dtResult = dtResult.AddDays(1);
					break;

				case BackupInterval.EveryHour:
					// Otherwise use the time of day specified in the Backup.
					dtResult = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, FromDate.Hour, this.Minute, 0);

					// If the minutes have been exceeded, then pick next hour.
					if (FromDate.Minute >= this.Minute)
						dtResult = dtResult.AddHours(1);
					break;
			}

			return dtResult;
		}


		/// <summary>
		/// Returns "" when SourceFile is not under Item.Source by case-insensitive prefix. For a
		/// folder item the target keeps the folder's own name. For example, C:\a\docs\x.txt under
		/// item C:\a\docs with target T gives T\docs\x.txt.
		/// </summary>
		internal string DetermineBackupFileTarget(Item Item, string SourceFile)
		{
			if (String.Compare(Item.Source, 0, SourceFile, 0, Item.Source.Length, true) != 0) return "";

			string result = "";

			if (String.Compare(Item.Source, SourceFile, true) == 0)
			{
				result = Path.Combine(BackupTarget.Path, Path.GetFileName(SourceFile));
			}
			else
			{
				// Removes the parent part of Item.Source, which keeps its last segment. This
				// assumes SourceFile starts with Item.Source, as checked above.
				string p = SourceFile.Remove(0, Item.Source.Length - Path.GetFileName(Item.Source).Length);
				p = p.TrimStart(new char[] { '\\' });
				result = Path.Combine(this.BackupTarget.Path, p);
			}

			return result;
		}


		/// <summary>
		/// Each folder item is listed first as a folder entry, then every file below it. Folder
		/// entries skip the extension filter, but the files inside do not.
		/// </summary>
		public List<BackupFile> GetBackupFiles()
		{
			return GetBackupFiles(false);
		}


		public List<BackupFile> GetBackupFiles(bool IgnoreBackupTargetItem)
		{
			List<BackupFile> items = new List<BackupFile>();
			bool filtered;

			foreach (Item item in mItems)
			{
				// Items whose source no longer exists are skipped without any notice.
				if (item.Exists == false) continue;

				if (item.IsFolder == false)
				{
					filtered = false;

					switch (this.Filter)
					{
						case BackupFilter.Include:
							if (IsFilteredType(item.Ext, this.Filter) == false) filtered = true;
							break;

						case BackupFilter.Exclude:
							if (IsFilteredType(item.Ext, this.Filter) == true) filtered = true;
							break;

						default:
							filtered = false;
							break;
					}

					if (filtered == false)
					{
						if (IgnoreBackupTargetItem == false)
						{
							items.Add(new BackupFile(item.Source,
								item, DetermineBackupFileTarget(item, item.Source), item.IsFolder));
						}
						else
						{
							items.Add(new BackupFile(item.Source,
								item, String.Empty, item.IsFolder));
						}
					}
				}
				else
				{
					if (IgnoreBackupTargetItem == false)
					{
						items.Add(new BackupFile(item.Source,
							item, DetermineBackupFileTarget(item, item.Source), item.IsFolder));
					}
					else
					{
						items.Add(new BackupFile(item.Source,
							item, String.Empty, item.IsFolder));
					}

					// Recursive search. File.Exists below keeps files only, and that is what
					// leaves subfolders out.
					List<string> entries = FileSystem.GetFolderEntries(item.Source, "*", SearchOption.AllDirectories);

					foreach (string s in entries)
					{
						if (File.Exists(s))
						{
							filtered = false;

							switch (this.Filter)
							{
								case BackupFilter.Include:
									if (IsFilteredType(Path.GetExtension(s), this.Filter) == false) filtered = true;
									break;

								case BackupFilter.Exclude:
									if (IsFilteredType(Path.GetExtension(s), this.Filter) == true) filtered = true;
									break;

								default:
									filtered = false;
									break;
							}

							if (filtered == false)
							{
								if (IgnoreBackupTargetItem == false)
								{
									items.Add(new BackupFile(s, item, DetermineBackupFileTarget(item, s), false));
								}
								else
								{
									items.Add(new BackupFile(s, item, String.Empty, false));
								}
							}
						}
					}
				}
			}

			return items;
		}


		/// <summary>
		/// Counts the files in the result and adds up their Size; folder entries are skipped.
		/// </summary>
		public BackupStatistics GetBackupStatistics()
		{
			BackupStatistics sdResult = new BackupStatistics();

			// Passes true so that target paths are not computed, since only counts and sizes are
			// needed.
			List<BackupFile> SourceFiles = this.GetBackupFiles(true);

			for (int i = 0; i < SourceFiles.Count; i++)
			{
				BackupFile f = SourceFiles[i];
				if (f.IsFolder) continue;

				sdResult.FileCount++;
				sdResult.Size += (long)f.Size;
			}

			return sdResult;
		}


		// Creates a new item to backup
		public Item CreateItem(String Source)
		{
			if (this.IsInitialized == false) return null;
			// Matching is case-insensitive and exact, so a duplicate source returns null. A file
			// inside an already listed folder is still accepted.
			if (this.GetItem(Source) != null) return null;

			Item i = new Item();
			// The handler is attached before Setup, so any change Setup raises already marks the
			// backup as modified.
			i.Modified += new EventHandler(this.OnModify);
			i.Setup(Source);
			mItems.Add(i);
			return i;
		}


		public bool ContainsItem(Item i)
		{
			return mItems.Contains(i);
		}


		// Returns an item in the Items list collection, that is specified in the Source
		// argument. Returns null if item is not found.
		public Item GetItem(string Source)
		{
			return GetItem(Source, false);
		}


		// Returns an item in the Items list collection, that is specified in the Source
		// argument. Returns null if item is not found.
		//
		// If PartialComparison is true, items will be searched by checking each item's
		// Source variable for a match of the Source starting at the leftmost location
		// in the string and ending at the end of the item's Source variable.
		//
		// Example: Source = "c:\shared\documents\letters\noneofyourbusiness.txt"
		// and Item.Source is equal to "c:\shared", the partial comparison would return a match
		// because the comparison is done over the length of the Item.Source so the comparison
		// would then become: "c:\shared" == "c:\shared"
		//
		// Note: Typically, when using a partial comparison, one should only do this when they
		// know that the item they are looking for is a folder (IsFolder == true).
		public Item GetItem(string Source, bool PartialComparison)
		{
			if (this.IsInitialized == false) return null;

			foreach (Item i in mItems)
			{
				if (PartialComparison == true)
				{
					// Returns the first item whose Source is a case-insensitive prefix of Source.
					// "C:\sh" therefore also matches "C:\shared\x".
					if (String.Compare(i.Source, 0, Source, 0, i.Source.Length, true) != 0) continue;
					else return i;
				}
				else
				{
					if (String.Compare(i.Source, Source, true) == 0) return i;
				}
			}

			return null;
		}


		// Returns an item in the Items list collection, that is at the value specified in the
		// Index argument. Returns null if index is not found.
		public Item GetItem(int Index)
		{
			if (this.IsInitialized == false) return null;
			if (Index < mItems.Count && Index >= 0) return mItems[Index];

			return null;
		}


		// Removes an Item instance to the Items list collection.
		public bool Remove(Item i)
		{
			if (this.IsInitialized == false) return false;
			if (mItems.Contains(i) == false) return false;

			mItems.Remove(i);
			i = null;

			// Sets the field directly and raises Modified even when ModifyEventDisable is true,
			// unlike the IsModified setter.
			this.mIsModified = true;
			if (Modified != null) Modified(this, new EventArgs());
			return true;
		}


		// Initializes internal variables.
		public bool Initialize()
		{
			return this.Initialize("New Backup");
		}


		public bool Initialize(string DefaultName)
		{
			if (this.IsInitialized == true) return false;

			// Suppresses events while defaults are set. The defaults replace only these fields,
			// and filters, days and items are kept.
			mModifyEventDisable = true;

			// Initialize any defaults here.
			mInterval = BackupInterval.Weekly;
			mDisable = false;
			mDescription = "No Description";
			mName = DefaultName;
			mStartDate = DateTime.Now;			
			mStatus = BackupStatus.NeverCompleted;
			

			mModifyEventDisable = false;
			mIsInitialized = true;

			// Runs after events are enabled again, so subscribers get one Modified event while
			// IsModified reads false.
			this.IsModified = false;

			return true;
		}
	}
}
