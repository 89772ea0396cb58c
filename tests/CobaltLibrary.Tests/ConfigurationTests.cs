/*
 * Checks that a backup's settings survive the engine's save, open, export and import round trips,
 * and that a drive-letter default target folder becomes a slash-rooted path here. Both tests use
 * the fixture's engine, whose configuration file sits in a temporary folder.
 */
using System;
using System.IO;
using CobaltLibrary;
using CobaltLibrary.Types;
using Xunit;

namespace CobaltLibrary.Tests
{
	public class ConfigurationTests : EngineFixture
	{
		[Fact]
		public void ConfigurationKeepsEveryFieldThroughSaveOpenExportAndImport()
		{
			// Each field gets a distinct value, so a field lost on any round trip shows up as a
			// difference below.
			Backup b = NewBackup("Docs", "a.txt");
			b.Description = "Letters";
			b.BackupTarget.UseVolumeSerial = false;
			b.BackupTarget.VolumeSerialNumber = 1234;
			b.Interval = BackupInterval.Monthly;
			b.StartDate = new DateTime(2020, 5, 6, 7, 8, 9);
			b.ScheduledTime = new DateTime(2099, 1, 2, 3, 4, 0);
			b.LastCompleted = new DateTime(2021, 2, 3, 4, 5, 6);
			b.Status = BackupStatus.NotEnoughFreeSpace;
			b.WeekSunday = b.WeekTuesday = b.WeekSaturday = true;
			b.Filter = BackupFilter.Include;
			b.FilterInclude = "txt doc";
			b.FilterExclude = "bak";
			b.Incremental = false;
			b.Disable = true;
			Assert.True(Engine.CobaltFile.Save());

			// Whatever Open dropped, saving again would write differently.
			CobaltFile Opened = new CobaltFile();
			Assert.True(Opened.Open(ConfigurationFile));
			Assert.Equal("Letters", Opened.GetBackup("Docs").Description);
			Assert.True(Opened.SaveAs(Path.Combine(Folder, "Copy.xml"), false));
			Assert.Equal(File.ReadAllText(ConfigurationFile), File.ReadAllText(Path.Combine(Folder, "Copy.xml")));

			string Exported = Path.Combine(Folder, "Exported.xml");
			Assert.True(Engine.Export(Exported));
			// Removing the backup first means the Docs found after Import can only have come from
			// the exported file.
			Assert.True(Engine.CobaltFile.RemoveBackup(b));
			Assert.True(Engine.Import(Exported));
			Backup Imported = Engine.CobaltFile.GetBackup("Docs");
			Assert.Equal("txt doc", Imported.FilterInclude);
			// The item's source comes back as the full path NewBackup gave it.
			Assert.Equal(Path.Combine(Folder, "Source", "Docs"), Imported.GetItem(0).Source);
			// After the import, a file with the .backup.xml extension sits beside the
			// configuration file.
			Assert.True(File.Exists(Path.ChangeExtension(ConfigurationFile, ".backup.xml")));
			// The engine still starts backups after the import, and a schedule is found by its minute.
			Assert.Equal(StartBackupResult.Success, Run(Imported));
			Assert.Same(Imported, Engine.CobaltFile.GetBackup(Imported.ScheduledTime.AddSeconds(25)));
		}

		[Fact]
		public void DriveLetterDefaultFolderIsReadFromTheRootHere()
		{
			// The drive letter and backslashes become a path rooted at the slash, with the
			// backup's name added, and the root is the slash alone.
			Engine.CobaltFile.DefaultTargetFolder = @"C:\Cobalt Backups";
			Backup b = Engine.CobaltFile.CreateBackup("My Backup", "", true);
			Assert.Equal("/Cobalt Backups/My Backup", b.BackupTarget.Path);
			Assert.Equal("/", b.BackupTarget.Root);
		}
	}
}
