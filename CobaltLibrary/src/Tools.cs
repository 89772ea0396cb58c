/*
 * Static helpers that convert hours between 12- and 24-hour form by formatting or parsing a
 * DateTime, and that list the machine's drives or read a drive's volume label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using TalveRa;

namespace CobaltLibrary
{
	public class Tools
	{
		public static int ConvertTo24HourTime(int Hour, bool isAM)
		{
			DateTime d;
			if (isAM)
			{
				d = DateTime.Parse(string.Format("{0:D2}:00 AM", Hour));
			}
			else
			{
				d = DateTime.Parse(string.Format("{0:D2}:00 PM", Hour));
			}

			return d.Hour;
		}


		public static int ConvertTo12HourTime(int Hour)
		{
			// The fixed date only carries the hour, and "%h" formats that hour alone in the range
			// 1 to 12, so 0 becomes 12 and 13 becomes 1.
			DateTime d = new DateTime(2000, 1, 1, Hour, 0, 0);
			return int.Parse(d.ToString("%h"));
		}


		public static string DetermineTimeSuffix(int MilitaryHour)
		{
			DateTime d = new DateTime(2000, 1, 1, MilitaryHour, 0, 0);
			return d.ToString("tt");
		}


		public static List<DriveInfo> GetDriveList(bool OnlyRemovable, bool IgnoreOpticalDrives,
			bool IgnoreNoRootFolders)
		{
			List<DriveInfo> items = new List<DriveInfo>();
			DriveInfo[] drives = DriveInfo.GetDrives();

			foreach (DriveInfo info in drives)
			{
				if (OnlyRemovable && info.DriveType != DriveType.Removable) continue;
				if (IgnoreOpticalDrives && info.DriveType == DriveType.CDRom) continue;
				if (IgnoreNoRootFolders && info.DriveType == DriveType.NoRootDirectory) continue;

				items.Add(info);
			}

			return items;
		}


		public static string GetDriveLabel(string DriveFolder)
		{
			DriveInfo info = new DriveInfo(DriveFolder);
			string label = "";

			try
			{
				// Reading the label can throw, for example when the drive is not ready, and the
				// empty label is returned then.
				label = info.VolumeLabel;
			}
			catch { }

			return label;
		}
	}
}
