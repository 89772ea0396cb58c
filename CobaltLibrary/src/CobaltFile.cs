using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace CobaltLibrary
{
	/// <summary>
	/// Container of Batch Commands and information.
	/// </summary>
	public class CobaltFile
	{
		#region CONSTANTS
			/// <summary>
			/// Version of the program that this library was made for.
			/// </summary>
			private const int mVersion = 1;
		#endregion

		#region PRIVATE
			private string mFile;
			private bool mIsOpen;
			private int mFileVersion;
			private string mDefaultTargetFolder;
			private bool mAddBackupNameToTarget = true;
			private List<Backup> mBackups = new List<Backup>();
		#endregion

		#region PUBLIC
			/// <summary>
			/// File to which batch commands should be written to.
			/// </summary>
			public string File { get { return mFile; } }

			/// <summary>
			/// Presents just the file name, omiting the path.
			/// </summary>
			public string FileName { get { return System.IO.Path.GetFileName(mFile); } }

			/// <summary>
			/// Presents just the file name, omiting the path and the extension.
			/// </summary>
			public string FileNameWithoutExt { get { return System.IO.Path.GetFileNameWithoutExtension(mFile); } }

			/// <summary>
			/// Version of the model that the open file is using. This doesn't necessarily
			/// match the version of this model if the program was updated to a newer version.
			/// </summary>
			public int FileVersion { get { return mFileVersion; } }

			/// <summary>
			/// Version number of this library and grammar.
			/// </summary>
			public static int Version { get { return mVersion; } }

			/// <summary>
			/// True if a file has been opened, otherwise false.
			/// </summary>
			public bool IsOpen { get { return mIsOpen; } }

			/// <summary>
			/// Add the backup name to the default save path to create individual folders for each backup.
			/// </summary>
			public bool AddBackupNameToTarget { get { return mAddBackupNameToTarget; } set { mAddBackupNameToTarget = value; this.IsModified = true; } }

			/// <summary>
			/// List of current backup models
			/// </summary>
			public ReadOnlyCollection<Backup> Backups { get { return mBackups.AsReadOnly(); } }

			/// <summary>
			/// Default backup target folder path for the file if unspecified by the individual backup.
			/// </summary>
			public string DefaultTargetFolder { get { return mDefaultTargetFolder; } set { mDefaultTargetFolder = value; IsModified = true; } }

			/// <summary>
			/// Path to the default cobalt file.
			/// </summary>
			public static string DefaultCobaltFile
			{
				get
				{
					string localappdata = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					string sp = Path.Combine(localappdata, "Cobalt Backup");
					return Path.Combine(sp, "Configuration.XML");
				}
			}

			/// <summary>
			/// Path to the folder that contains the default cobalt file.
			/// </summary>
			public static string DefaultCobaltFileFolder
			{
				get
				{
					return Path.GetDirectoryName(DefaultCobaltFile);
				}
			}

			/// <summary>
			/// Lists the dates + times for each backup in this model.
			/// </summary>
			public DateTime [] ScheduledDates
			{
				get
				{
					DateTime [] dr = new DateTime[mBackups.Count];
					for(int i = 0; i < mBackups.Count; i++)
					{
						dr[i] = mBackups[i].ScheduledTime;
					}
					return dr;
				}
			}

			/// <summary>
			/// Something has been modified. The event is raised with empty event args.
			/// </summary>
			public event System.EventHandler Modified;
			/// <summary>
			/// Backing field for IsModified; Reset and RemoveBackup write it directly so no
			/// Modified event fires before they save.
			/// </summary>
			private bool mIsModified;
			/// <summary>
			/// File has been modified when this flag is set. This flag is set if any
			/// of the modified calls are called in the library.
			/// </summary>
			public bool IsModified
			{
				get { return mIsModified; }
				// The event fires only while a file is open and events are not disabled, so Open
				// and Close can change the flag quietly.
				set { mIsModified = value; if(IsOpen) if(ModifyEventDisable == false) if(Modified != null) Modified(this,EventArgs.Empty); }
			}
			private bool mModifyEventDisable;
			/// <summary>
			/// Disables the modify event when loading the file and setting the IsModified flag.
			/// </summary>
			public bool ModifyEventDisable { get { return mModifyEventDisable; } set { mModifyEventDisable = value; } }
		#endregion

		#region PRIVATE METHODS
			/// <summary>
			/// Handler attached to every Backup; Item changes reach it through the Backup's own
			/// OnModify, and it is ignored while loading.
			/// </summary>
			private void OnModify(object sender, EventArgs e) { if(mIsOpen)if(ModifyEventDisable == false) this.IsModified = true; }

			/// <summary>
			/// Reads a date saved in the sortable form, or in the current culture's form that older
			/// files hold.
			/// </summary>
			private static DateTime ParseDate(string Text)
			{
				DateTime Date;
				if(DateTime.TryParseExact(Text, "s", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out Date))
					return Date;
				return DateTime.Parse(Text);
			}
		#endregion

		#region PUBLIC METHODS
			/// <summary>
			/// Creates new backup profile and saves the file.
			/// </summary>
			/// <param name="Name"></param>
			/// <param name="Description"></param>
			/// <returns></returns>
			public Backup CreateBackup(string Name, string Description, bool IsEditMode)
			{
				return CreateBackup(Name, Description, IsEditMode, true);
			}

			/// <summary>
			/// Creates a new backup profile.
			/// </summary>
			/// <param name="Name"></param>
			/// <param name="Description"></param>
			/// <param name="IsEditMode"></param>
			/// <param name="AutoSave"></param>
			/// <returns></returns>
			public Backup CreateBackup(string Name, string Description, bool IsEditMode, bool AutoSave)
			{
				if(IsOpen == false)
					return null;
				// Names compare case-insensitively through GetBackup, so "Docs" and "docs" count
				// as duplicates and the create returns null.
				if(GetBackup(Name) != null)
					return null;
				Backup b = new Backup();
				// Initialize runs before the handler is attached, so changes it makes do not mark
				// the file modified.
				b.Initialize();

				b.IsEditing = IsEditMode;

				b.Modified += new EventHandler(this.OnModify);
				b.Name = Name;
				b.Description = Description;
				b.Incremental = true;
				// DefaultTargetFolder is empty after Close and may be null if never set.
				// Path.Combine throws on null, and with an empty folder the target becomes just
				// the name.
				if(AddBackupNameToTarget)
					b.BackupTarget.Path = System.IO.Path.Combine(DefaultTargetFolder, Name);
				else
					b.BackupTarget.Path = DefaultTargetFolder;
				// With this set, the target path can be updated from the volume serial number, as
				// the saved attribute name says.
				b.BackupTarget.UseVolumeSerial = true;
				// With AutoSave false the caller must save, but IsModified is set only when the
				// Modified handler fires during setup.
				mBackups.Add(b);
				if(AutoSave)
					this.Save();
				return b;
			}
			
			/// <summary>
			/// True if the backup is in the list.
			/// </summary>
			/// <returns></returns>
			public bool ContainsBackup(Backup b)
			{
				return mBackups.Contains(b); 
			}
			
			/// <summary>
			/// Retrieves a backup profile by name.
			/// </summary>
			/// <param name="Name"></param>
			/// <returns></returns>
			public Backup GetBackup(string Name)
			{
				if(IsOpen == false)
					return null;
				foreach(Backup backup in mBackups)
					if(String.Compare(Name, backup.Name, true) == 0)
						return backup;
				//not found
				return null;
			}

			/// <summary>
			/// Retrieves a backp profile by index in the list. Returns null if out of range.
			/// </summary>
			/// <param name="Index"></param>
			/// <returns></returns>
			public Backup GetBackup(int Index)
			{
				if(IsOpen == false)
					return null;
				// Both bounds are checked, so negative or too-large indexes return null instead of
				// throwing.
				if(Index < mBackups.Count)
					if(Index >= 0)
						return mBackups[Index];
				//not found
				return null;
			}

			/// <summary>
			/// Retrieves a backup profile by date. The date must match to the nearest minute.
			/// Seconds are ignored, so it is safe to use DateTime.Now.
			/// </summary>
			/// <param name="dt"></param>
			/// <returns></returns>
			public Backup GetBackup(DateTime dt)
			{
				return GetBackup(dt, false);
			}

			/// <summary>
			/// Retrieves a backup profile by date. Set ignoretime to true if you 
			/// only want to match by day. Seconds are ignored, so it is safe to use DateTime.Now.
			/// </summary>
			/// <param name="dt"></param>
			/// <returns></returns>
			public Backup GetBackup(DateTime dt, bool IgnoreTime)
			{
				if(IsOpen == false)
					return null;
				foreach(Backup backup in mBackups)
				{
					// Only the date parts are compared, so the first backup scheduled on that day
					// is returned whatever its time.
					if(IgnoreTime)
					{
						if(DateTime.Compare(dt.Date, backup.ScheduledTime.Date) != 0)
							continue;
						else
							return backup;
					}
					// Compared to the minute, so seconds and ticks are ignored.
					if(dt.Ticks / TimeSpan.TicksPerMinute == backup.ScheduledTime.Ticks / TimeSpan.TicksPerMinute)
						return backup;
				}
				//not found
				return null;
			}

			/// <summary>
			/// Retrieves the next available scheduled backup from the current date time.
			/// </summary>
			/// <returns></returns>
			public Backup GetNextScheduledBackup(DateTime FromDate)
			{
				if(IsOpen == false)
					return null;
				if(mBackups.Count <= 0)
					return null;
				Backup LowestSchedule = null;
				foreach(Backup b in mBackups)
				{
					DateTime Schedule = b.ScheduledTime;
					// Placeholder until a first candidate exists; it is read only after
					// LowestSchedule has been set.
					DateTime LowSchedule = new DateTime();
					if(LowestSchedule != null)
						LowSchedule = LowestSchedule.ScheduledTime;

					// Only backups that are both overdue and InProgress are skipped. Other overdue
					// backups stay candidates and, being earliest, are usually chosen first.
					if(Schedule < FromDate)
						if(b.Status == CobaltLibrary.Types.BackupStatus.InProgress)
							continue;
					if(LowestSchedule == null)
					{
						LowestSchedule = b;
						continue;
					}
					// A strict comparison, so on equal times the backup earlier in the list wins.
					if(Schedule < LowSchedule)
						LowestSchedule = b;
				}
				return LowestSchedule;
			}

			/// <summary>
			/// Resets the model and saves it.
			/// </summary>
			/// <returns></returns>
			public bool Reset()
			{
				if(IsOpen == false)
					return false;
				foreach(Backup b in mBackups)
				{
					// Each profile is cleared before the list is emptied so its own data is
					// released too.
					b.Clear();
				}
				mBackups.Clear();
				this.mIsModified = true;
				// The save runs even when the list is empty, leaving a file with only the header
				// attributes.
				this.Save();
				return true;
			}

			/// <summary>
			/// Removes a backup. The backup must be in the list; an external backup will not work.
			/// Returns false if the name was invalid or the file is not open.
			/// </summary>
			/// <param name="Name"></param>
			/// <returns></returns>
			public bool RemoveBackup(string Name)
			{
				if(IsOpen == false) return false;
				Backup b = GetBackup(Name);
				if(b == null)
					return false;//not found
				return this.RemoveBackup(b);
			}

			/// <summary>
			/// Removes a backup. The backup must be in the list; an external backup will not work.
			/// Returns false if the name was invalid or the file is not open.
			/// </summary>
			/// <returns></returns>
			public bool RemoveBackup(Backup b)
			{
				if(IsOpen == false) return false;
				// Membership is checked by reference, so a different Backup with the same name is
				// not removed.
				if(mBackups.Contains(b) == false) return false;
				mBackups.Remove(b);
				b.Clear();
				b = null;
				this.mIsModified = true;
				this.Save();
				return true;
			}

			/// <summary>
			/// Produces a name with incrementing numbers that are not used by the current model. Assumes "My Backup"
			/// is the default name.
			/// </summary>
			/// <returns>The name to be used by a new backup profile.</returns>
			public string GenerateBackupName()
			{
				return GenerateBackupName("My Backup");
			}

			/// <summary>
			/// Produces a name with incrementing numbers that are not used by the current model, using a template.
			/// </summary>
			/// <param name="Template">The first string to attempt, which may add more numbers if neccissary.</param>
			/// <returns>The name to be used by a new backup profile.</returns>
			public string GenerateBackupName(string Template)
			{
				if(IsOpen == false) return "";
				// A null template throws here; an empty one returns an empty string.
				if(Template.Length <= 0) return "";
				string Candidate = Template;
				int c = 1;
				// Tries the plain template first, then appends numbers: with "My Backup" and "My
				// Backup 1" taken, the result is "My Backup 2".
				while(GetBackup(Candidate) != null)
				{
					Candidate = Template + " " + c.ToString();
					c++;
				}
				return Candidate;
			}

			/*
			 * private
			 */
		
			private bool New(string FilePath)
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				
				System.Xml.XmlDeclaration XMLdec;
				//Line that specifies the type of XML encoding used in the
				//file and the version of XML
				XMLdec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
				// Inserting after null puts the declaration first in the document.
				doc.InsertAfter(XMLdec, null);

				//add the root node
				System.Xml.XmlNode root = doc.CreateElement("COBALT");
				doc.InsertAfter(root, XMLdec);

				//Batch section
				//version & program version
				System.Xml.XmlAttribute batchattrib = doc.CreateAttribute("Version");
				batchattrib.Value = CobaltFile.Version.ToString();
				root.Attributes.InsertBefore(batchattrib, null);
				batchattrib = null;

				//Backup Information
				//Backup Type
				batchattrib = doc.CreateAttribute("DefaultTargetFolder");
				// DefaultTargetFolder may be null here if it was never set.
				batchattrib.Value = this.DefaultTargetFolder;
				root.Attributes.InsertBefore(batchattrib, null);
				batchattrib = null;

				try
				{
					doc.Save(FilePath);
				}
				catch
				{
					return false;
				}
				doc = null;
				root = null;
				return true;
				
			}

			/// <summary>
			/// Opens a CobaltProfile File and loads the content of it.
			/// Backups replace the current backup list.
			/// </summary>
			/// <param name="FilePath"></param>
			/// <returns>Returns false if FilePath doesnt exist or is already open.</returns>
			public bool Open(string FilePath)
			{
				if(IsOpen == true) return false;
				// A missing file is created as an empty model first, so Open on a new path
				// succeeds with no backups.
				if(System.IO.File.Exists(FilePath) == false)
					if(this.New(FilePath) == false)
						return false;
				// Stops Modified events while properties are set during loading. The early returns
				// below leave it set to true.
				this.ModifyEventDisable = true;

				//Create the xml document to be used
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// With no resolver, external DTDs and entities are not fetched while loading.
				doc.XmlResolver = null;

				//Load the file and ignore all white space.
				try
				{
					doc.Load(FilePath);
				}
				catch
				{
					return false;
				}

				//Get COBALT node
				System.Xml.XmlNode COBALT = doc.SelectSingleNode("COBALT");
				if(COBALT == null)
					return false;

				// BATCH HEADER -----------
				if(COBALT.Attributes.GetNamedItem("Version") == null) 
					return false;
				// NumberStyles.Any lets whitespace, signs and separators through; text that is not
				// a number throws, and this line is not inside a try.
				mFileVersion = int.Parse(COBALT.Attributes.GetNamedItem("Version").Value, System.Globalization.NumberStyles.Any);
				if(COBALT.Attributes.GetNamedItem("DefaultTargetFolder") != null)
					mDefaultTargetFolder = COBALT.Attributes.GetNamedItem("DefaultTargetFolder").Value;
				// Only an exact version match loads; older or newer files are rejected and nothing
				// is read into the model.
				if(this.FileVersion != CobaltFile.Version)
					return false;

				// Load batch data -------
				mBackups.Clear();
				System.Xml.XmlNodeList BackupNodes = doc.SelectNodes("COBALT/BACKUP");
				for(int i = 0; i < BackupNodes.Count; i++)
				{
					System.Xml.XmlNode BACKUP = BackupNodes.Item(i);

					Backup b = new Backup();
					// The handler is attached before Initialize, unlike CreateBackup, but events
					// are disabled at this point anyway.
					b.Modified += new System.EventHandler(this.OnModify);
					b.Initialize();
					try
					{
						// Any missing attribute gives a null node and throws, and that is caught
						// below. Every attribute is required.
						b.Name = BACKUP.Attributes.GetNamedItem("Name").Value;
						b.Description = BACKUP.Attributes.GetNamedItem("Description").Value;
						b.BackupTarget.Path = BACKUP.Attributes.GetNamedItem("TargetPath").Value;
						b.BackupTarget.VolumeSerialNumber = uint.Parse(BACKUP.Attributes.GetNamedItem("TargetVolumeSerial").Value);
						b.BackupTarget.UseVolumeSerial = (BACKUP.Attributes.GetNamedItem("AutoUpdatePathUsingVolumeSerial").Value.ToLower().Equals("true"));
						b.Interval = (CobaltLibrary.Types.BackupInterval)Enum.Parse(b.Interval.GetType(), BACKUP.Attributes.GetNamedItem("Interval").Value);
						// Dates are saved in the sortable form, which reads the same in every culture.
						b.StartDate = ParseDate(BACKUP.Attributes.GetNamedItem("StartDate").Value);
						b.ScheduledTime = ParseDate(BACKUP.Attributes.GetNamedItem("ScheduledTime").Value);
						b.LastCompleted = ParseDate(BACKUP.Attributes.GetNamedItem("LastCompleted").Value);
						b.Status = (CobaltLibrary.Types.BackupStatus) Enum.Parse(b.Status.GetType(), BACKUP.Attributes.GetNamedItem("Status").Value);
						b.WeekSunday = BACKUP.Attributes.GetNamedItem("Sunday").Value.ToLower().Equals("true");
						b.WeekMonday = BACKUP.Attributes.GetNamedItem("Monday").Value.ToLower().Equals("true");
						b.WeekTuesday = BACKUP.Attributes.GetNamedItem("Tuesday").Value.ToLower().Equals("true");
						b.WeekWednesday = BACKUP.Attributes.GetNamedItem("Wednesday").Value.ToLower().Equals("true");
						b.WeekThursday = BACKUP.Attributes.GetNamedItem("Thursday").Value.ToLower().Equals("true");
						b.WeekFriday = BACKUP.Attributes.GetNamedItem("Friday").Value.ToLower().Equals("true");
						b.WeekSaturday = BACKUP.Attributes.GetNamedItem("Saturday").Value.ToLower().Equals("true");
						b.Filter = (CobaltLibrary.Types.BackupFilter) Enum.Parse(b.Filter.GetType(), BACKUP.Attributes.GetNamedItem("Filter").Value);
						b.FilterExclude = BACKUP.Attributes.GetNamedItem("FilterExclude").Value;
						b.FilterInclude = BACKUP.Attributes.GetNamedItem("FilterInclude").Value;
						b.Incremental = (BACKUP.Attributes.GetNamedItem("Incremental").Value.ToLower().Equals("true"));
						b.Disable = (BACKUP.Attributes.GetNamedItem("Disable").Value.ToLower().Equals("true"));
						// The backup is added before its items load. A failure in an item still
						// aborts the whole open through the catch below.
						mBackups.Add(b);

						//load items
						b.Items.Clear();
						System.Xml.XmlNodeList ItemNodes = BACKUP.SelectNodes("ITEM");
						for(int j = 0; j < ItemNodes.Count; j++)
						{
							System.Xml.XmlNode ITEM = ItemNodes.Item(j);
							Item i1 = new Item();
							// Item changes go to the owning Backup, which then passes them on to
							// this file.
							i1.Modified += new System.EventHandler(b.OnModify);
							i1.Name = ITEM.Attributes.GetNamedItem("Name").Value;
							i1.Source = ITEM.Attributes.GetNamedItem("Source").Value;
							i1.IsFolder = ITEM.Attributes.GetNamedItem("IsFolder").Value.ToLower().Equals("true");
							b.Items.Add(i1);
						}
					}
					catch
					{
						// IsOpen is still false here, so Close does not save; it only clears the
						// partly loaded backups and resets the fields.
						this.Close();
						return false;
					}
				}

				this.ModifyEventDisable = false;

				//success
				mFile = FilePath;
				mIsOpen = true;
				// Events are enabled again and the file is open at this point, so this raises
				// Modified once with the flag cleared.
				this.IsModified = false;
				return true;
			}

			/// <summary>
			/// Saves the current model to the file that is open.
			/// </summary>
			/// <returns></returns>
			public bool Save()
			{
				// While open, File is the path passed to Open, so this writes back to the same
				// file.
				return this.Save(this.File);
			}
			
			/// <summary>
			/// Saves the model into XML format.
			/// </summary>
			/// <param name="SaveAsFile"></param>
			/// <returns></returns>
			protected bool Save(string SaveAsFile)
			{
				if(this.IsOpen == false)
					return false;
				
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

				System.Xml.XmlDeclaration XMLdec;
				//Line that specifies the type of XML encoding used in the
				//file and the version of XML
				XMLdec = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
				doc.InsertAfter(XMLdec, null);

				//add the root node
				System.Xml.XmlNode root = doc.CreateElement("COBALT");
				doc.InsertAfter(root, XMLdec);
				XMLdec = null;

				//Batch section
				//version & program version
				System.Xml.XmlAttribute batchattrib = doc.CreateAttribute("Version");
				// The library version is always written, whatever FileVersion the file was opened
				// with.
				batchattrib.Value = Version.ToString();
				root.Attributes.InsertBefore(batchattrib, null);
				batchattrib = null;

				//Backup Information
				//Backup Type
				batchattrib = doc.CreateAttribute("DefaultTargetFolder");
				batchattrib.Value = this.mDefaultTargetFolder;
				root.Attributes.InsertBefore(batchattrib, null);
				batchattrib = null;

				// Attribute names here must match the ones Open reads. Open requires every one, so
				// removing an attribute breaks loading.
				foreach(Backup b in this.mBackups)
				{
					System.Xml.XmlNode backup = doc.CreateElement("BACKUP");
					root.InsertBefore(backup, null);
					System.Xml.XmlAttribute attrib;

					attrib = doc.CreateAttribute("Name");
					attrib.Value = b.Name;
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Description");
					attrib.Value = b.Description;
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("TargetPath");
					attrib.Value = b.BackupTarget.Path;
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("TargetVolumeSerial");
					attrib.Value = b.BackupTarget.VolumeSerialNumber.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("AutoUpdatePathUsingVolumeSerial");
					attrib.Value = b.BackupTarget.UseVolumeSerial.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Interval");
					attrib.Value = b.Interval.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("StartDate");
					// The sortable form drops fractions of a second, so times reload rounded to
					// whole seconds.
					attrib.Value = b.StartDate.ToString("s");
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("ScheduledTime");
					attrib.Value = b.ScheduledTime.ToString("s");
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("LastCompleted");
					attrib.Value = b.LastCompleted.ToString("s");
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Status");
					attrib.Value = b.Status.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Sunday");
					attrib.Value = b.WeekSunday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Monday");
					attrib.Value = b.WeekMonday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Tuesday");
					attrib.Value = b.WeekTuesday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Wednesday");
					attrib.Value = b.WeekWednesday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Thursday");
					attrib.Value = b.WeekThursday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Friday");
					attrib.Value = b.WeekFriday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;
					
					attrib = doc.CreateAttribute("Saturday");
					attrib.Value = b.WeekSaturday.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Filter");
					attrib.Value = b.Filter.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("FilterExclude");
					attrib.Value = b.FilterExclude;
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("FilterInclude");
					attrib.Value = b.FilterInclude;
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Incremental");
					attrib.Value = b.Incremental.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					attrib = doc.CreateAttribute("Disable");
					attrib.Value = b.Disable.ToString();
					backup.Attributes.InsertBefore(attrib, null);
					attrib = null;

					foreach(Item item in b.Items)
					{
						System.Xml.XmlNode i = doc.CreateElement("ITEM");
						backup.InsertBefore(i, null);
						attrib = null;

						attrib = doc.CreateAttribute("Name");
						attrib.Value = item.Name;
						i.Attributes.InsertBefore(attrib, null);
						attrib = null;

						attrib = doc.CreateAttribute("Source");
						attrib.Value = item.Source;
						i.Attributes.InsertBefore(attrib, null);
						attrib = null;

						attrib = doc.CreateAttribute("IsFolder");
						attrib.Value = item.IsFolder.ToString();
						i.Attributes.InsertBefore(attrib, null);
						attrib = null;
					}
					backup = null;
				}

				//save file
				try
				{
					// The whole document is built in memory before one write; on a failure
					// IsModified stays as it was and false is returned.
					doc.Save(SaveAsFile);
				}
				catch
				{
					return false;
				}
				doc = null;
				this.IsModified = false;
				return true;
			}

			/// <summary>
			/// Saves the current model, to the given file.
			/// </summary>
			/// <param name="FilePath"></param>
			/// <param name="OpenSavedFile"></param>
			/// <returns></returns>
			public bool SaveAs(string FilePath, bool OpenSavedFile)
			{
				// When writing to a new path, the open file stays the old one unless OpenSavedFile
				// reopens from the new path.
				if(Save(FilePath) == false)
					return false;
				if(OpenSavedFile)
				{
					// Already saved above, so closing without saving avoids writing the old file a
					// second time.
					this.Close(false);
					// If reopening fails, the model stays closed and empty.
					if(this.Open(FilePath) == false)
						return false;
				}
				return true;
			}

			/// <summary>
			/// Closes the current file, saving it.
			/// </summary>
			public void Close()
			{
				Close(true);
			}

			/// <summary>
			/// Closes the file, saving it optionally.
			/// </summary>
			/// <param name="bSave"></param>
			public void Close(bool bSave)
			{
				if(IsOpen)
				{
					if(bSave)
					{
						this.Save();
					}
				}
				// The reset runs even if the file was not open, so Close is harmless to call
				// twice.
				this.mIsOpen = false;
				this.mFile = null;
				foreach(Backup b in mBackups)
					b.Clear();
				this.mBackups.Clear();
				this.mDefaultTargetFolder = "";
				// The file is now closed, so this does not raise Modified.
				this.IsModified = false;
			}
		#endregion
	}
}
