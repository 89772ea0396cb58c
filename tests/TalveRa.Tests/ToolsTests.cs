/*
 * Checks the TalveRa helpers. These are volume serial lookup, recursive folder listing, opening a
 * registry key by short or long hive name, and the signature, file-size and enum-name formatters.
 * The folder and registry tests work under a GUID-named temporary folder or key and delete it
 * afterwards.
 */
using System;
using System.IO;
using Microsoft.Win32;
using TalveRa;
using Xunit;

namespace TalveRa.Tests
{
	public class ToolsTests
	{
		[Fact]
		public void VolumeSerialNumberIsTheSameAcrossOneFilesystem()
		{
			uint Root = FileSystem.GetVolumeSerialNumber("/");
			Assert.NotEqual(0u, Root);
			// The test expects /usr on the same filesystem as /, so the two serials match.
			Assert.Equal(Root, FileSystem.GetVolumeSerialNumber("/usr"));
		}

		[Fact]
		public void FolderEntriesListFilesAndFoldersBelow()
		{
			string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Path.Combine(Folder, "Sub"));
			File.WriteAllText(Path.Combine(Folder, "a.txt"), "a");
			File.WriteAllText(Path.Combine(Folder, "Sub", "b.txt"), "b");
			try
			{
				var Entries = FileSystem.GetFolderEntries(Folder, "*", SearchOption.AllDirectories);
				Entries.Sort(StringComparer.Ordinal);
				// Entries hold full paths of both folders and files. In ordinal order, Sub sorts
				// before a.txt because uppercase letters come first.
				Assert.Equal(new[] { Path.Combine(Folder, "Sub"), Path.Combine(Folder, "Sub", "b.txt"), Path.Combine(Folder, "a.txt") }, Entries);
			}
			finally
			{
				Directory.Delete(Folder, true);
			}
		}

		[Fact]
		public void RegistryKeyIsCreatedReadBackAndMissingWhenReadOnly()
		{
			string Path = @"HKCU\Software\TalveRaTests\" + Guid.NewGuid().ToString("N");
			// With true, a missing key is not created and null comes back. With false, as on the
			// next line, it is created.
			Assert.Null(RegistryTools.OpenRegistryKey(Path, true));
			RegistryKey Key = RegistryTools.OpenRegistryKey(Path, false);
			Key.SetValue("Value", "Text");
			Key.Close();
			// HKEY_CURRENT_USER and HKCU open the same hive.
			RegistryKey Again = RegistryTools.OpenRegistryKey(Path.Replace("HKCU", "HKEY_CURRENT_USER"), true);
			Assert.True(RegistryTools.IsRegistryValue(Again, "Value"));
			Assert.Equal("Text", Again.GetValue("Value"));
			Assert.False(RegistryTools.IsRegistryValue(Again, "Other"));
			// Substring(5) drops the five-character HKCU\ prefix for DeleteSubKeyTree.
			Registry.CurrentUser.DeleteSubKeyTree(Path.Substring(5));
		}

		[Fact]
		public void SignatureSizesAndEnumNamesFollowTheirComments()
		{
			Assert.Equal(0x4847464544434241UL, Tools.MakeSignature("ABCDEFGH"));
			// Shorter text is padded with spaces, and longer text is cut to eight characters.
			Assert.Equal(Tools.MakeSignature("ABC     "), Tools.MakeSignature("ABC"));
			Assert.Equal(Tools.MakeSignature("ABCDEFGH"), Tools.MakeSignature("ABCDEFGHIJ"));
			// 1024 stays in bytes. 1536 is shown as 1.50 KB, and 1048576 is 1024.00 KB rather than
			// a larger unit, with decimals in the current culture's format.
			Assert.Equal("1024 Bytes", Tools.FormatFileSize(1024));
			Assert.Equal(1.5.ToString("F2") + " KB", Tools.FormatFileSize(1536));
			Assert.Equal(1024.0.ToString("F2") + " KB", Tools.FormatFileSize(1048576));
			Assert.Equal("Windows ME", Tools.AddSpacesToEnum(TalveRa.Types.OS.WindowsME));
			// ME stays joined, while N and T are split and 351 stays one word.
			Assert.Equal("Windows N T 351", Tools.AddSpacesToEnum(TalveRa.Types.OS.WindowsNT351));
		}
	}
}
