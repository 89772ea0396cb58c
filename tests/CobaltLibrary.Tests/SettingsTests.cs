/*
 * Checks that test-mode settings keep a changed value under a per-run registry key, and that an
 * AutoStart entry can be created, found and removed under the current user's Run key. Each test
 * names its key or entry with a fresh GUID and deletes it at the end.
 */
using System;
using CobaltLibrary;
using Microsoft.Win32;
using X3AutoStartLibrary;
using Xunit;

namespace CobaltLibrary.Tests
{
	public class SettingsTests
	{
		private static CobaltSettings TestSettings(string KeyPath)
		{
			CobaltSettings Settings = new CobaltSettings();
			// Both are set before Initialize, so the settings are read from the test key.
			Settings.UseTestSettings = true;
			Settings.CobaltTestKeyPath = KeyPath;
			Settings.Initialize();
			return Settings;
		}

		[Fact]
		public void TestSettingsKeepAChangedValue()
		{
			string KeyPath = @"Software\CobaltLibraryTests\" + Guid.NewGuid().ToString("N");
			CobaltSettings Settings = TestSettings(KeyPath);
			// A fresh key yields 5.
			Assert.Equal(5, Settings.MinutesUntilRetryBackup);
			Settings.MinutesUntilRetryBackup = 17;
			// A second instance on the same key sees 17, so the setter stored the value.
			CobaltSettings Again = TestSettings(KeyPath);
			Assert.Equal(17, Again.MinutesUntilRetryBackup);
			// A first start turned start-at-logon on; this takes the entry away again.
			Again.StartWithWindows = false;
			Registry.CurrentUser.DeleteSubKeyTree(KeyPath);
		}

		[Fact]
		public void AutoStartCreatesFindsAndRemovesItsEntry()
		{
			AutoStart Entry = new AutoStart();
			Entry.Name = "CobaltLibraryTests " + Guid.NewGuid().ToString("N");
			Entry.Target = "/opt/cobalt/Cobalt.exe";
			Entry.Arguments = "/TM";
			Assert.False(Entry.Exists());
			Assert.True(Entry.Create());
			Assert.True(Entry.Exists());
			// The Run value quotes the target and adds the arguments after a space.
			Assert.Equal("\"/opt/cobalt/Cobalt.exe\" /TM", Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue(Entry.Name));
			Assert.True(Entry.Remove());
			Assert.False(Entry.Exists());
		}
	}
}
