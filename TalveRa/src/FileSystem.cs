using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TalveRa.Win32;

namespace TalveRa
{
	/// <summary>
	/// Facts about drives and folders.
	/// </summary>
	public class FileSystem
	{
		/// <summary>
		/// The serial number of the volume at Root ("C:\"). Under Mono on Unix, the filesystem id
		/// that statvfs gives for Root stands in for it. 0 when it cannot be read.
		/// </summary>
		public static uint GetVolumeSerialNumber(string Root)
		{
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
				{
					Mono.Unix.Native.Statvfs Stat;
					if (Mono.Unix.Native.Syscall.statvfs(Root, out Stat) != 0)
						return 0;
					return (uint)(Stat.f_fsid ^ (Stat.f_fsid >> 32));
				}
				uint Serial, MaxLength, Flags;
				if (!Native.GetVolumeInformation(Root, null, 0, out Serial, out MaxLength, out Flags, null, 0))
					return 0;
				return Serial;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// The files and folders below Folder that match Pattern.
		/// </summary>
		public static List<string> GetFolderEntries(string Folder, string Pattern, SearchOption Option)
		{
			return new List<string>(Directory.GetFileSystemEntries(Folder, Pattern, Option));
		}
	}
}
