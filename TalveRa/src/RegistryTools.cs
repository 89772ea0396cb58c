using System;
using Microsoft.Win32;

namespace TalveRa
{
	/// <summary>
	/// Opens registry keys from a path that names its hive, such as "HKCU\Software\Maker".
	/// </summary>
	public class RegistryTools
	{
		/// <summary>
		/// Opens the key at Path. Read-only gives null when the key is missing; otherwise the
		/// key is opened, or created, writable. Null also for a path with no known hive.
		/// </summary>
		public static RegistryKey OpenRegistryKey(string Path, bool ReadOnly)
		{
			int Split = Path.IndexOf('\\');
			string Hive = (Split < 0 ? Path : Path.Substring(0, Split)).ToUpperInvariant();
			string SubKey = Split < 0 ? "" : Path.Substring(Split + 1).Trim('\\');
			RegistryKey Root;
			switch (Hive)
			{
				case "HKLM": case "HKEY_LOCAL_MACHINE": Root = Registry.LocalMachine; break;
				case "HKCU": case "HKEY_CURRENT_USER": Root = Registry.CurrentUser; break;
				case "HKCR": case "HKEY_CLASSES_ROOT": Root = Registry.ClassesRoot; break;
				case "HKU": case "HKEY_USERS": Root = Registry.Users; break;
				case "HKCC": case "HKEY_CURRENT_CONFIG": Root = Registry.CurrentConfig; break;
				default: return null;
			}
			if (SubKey.Length == 0)
				return Root;
			if (ReadOnly)
				return Root.OpenSubKey(SubKey, false);
			return Root.CreateSubKey(SubKey);
		}

		public static bool IsRegistryValue(RegistryKey Key, string ValueName)
		{
			return Key.GetValue(ValueName) != null;
		}
	}
}
