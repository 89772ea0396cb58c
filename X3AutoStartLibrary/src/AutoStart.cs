using System;
using Microsoft.Win32;

namespace X3AutoStartLibrary
{
	/// <summary>
	/// Starts a program at logon through a value named Name under the current user's Run key,
	/// holding the quoted Target followed by Arguments. Author and Description are only kept.
	/// </summary>
	public class AutoStart
	{
		private const string RunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

		public string Name = "";
		public string Author = "";
		public string Description = "";
		public string Target = "";
		public string Arguments = "";

		/// <summary>
		/// True when the Run key holds a value named Name; false when it does not or the registry
		/// refuses.
		/// </summary>
		public bool Exists()
		{
			try
			{
				using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(RunKeyPath, false))
				{
					return Key != null && Key.GetValue(Name) != null;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the entry, replacing one of the same Name.
		/// </summary>
		public bool Create()
		{
			try
			{
				using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(RunKeyPath))
				{
					Key.SetValue(Name, ("\"" + Target + "\" " + Arguments).TrimEnd(), RegistryValueKind.String);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes the entry; a missing entry is not an error.
		/// </summary>
		public bool Remove()
		{
			try
			{
				using (RegistryKey Key = Registry.CurrentUser.CreateSubKey(RunKeyPath))
				{
					Key.DeleteValue(Name, false);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
