/*
 * Drives the engine through whole backup runs with the fixture's helpers, then checks the copied
 * files, the backup's status, the alerts and the log. Most runs go through Run, which waits for
 * the end event and for the engine to be free. A test calls StartBackup directly when it must act
 * before the run begins or while it is still copying. The cases are incremental copies, a missing
 * or unusable target, extension filters, a full target, progress with a shrinking source, and a
 * stopped run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CobaltLibrary;
using CobaltLibrary.Types;
using Xunit;

namespace CobaltLibrary.Tests
{
	public class EngineTests : EngineFixture
	{
		[Fact]
		public void BackupCopiesAFolderThenOnlyWhatChanged()
		{
			Backup b = NewBackup("Docs", "a.txt", Path.Combine("Sub", "b.txt"));
			// A new backup starts with UseVolumeSerial on, and the second run below turns it off.
			Assert.True(b.BackupTarget.UseVolumeSerial);
			Assert.Equal(StartBackupResult.Success, Run(b));
			Assert.Equal("a.txt", File.ReadAllText(Path.Combine(Target, "Docs", "a.txt")));
			Assert.Equal(Path.Combine("Sub", "b.txt"), File.ReadAllText(Path.Combine(Target, "Docs", "Sub", "b.txt")));
			Assert.Equal(BackupStatus.Clear, b.Status);
			// A clean run logs exactly a start entry and a finish entry, in that order.
			Assert.Equal(new[] { CobaltLogCode.BackupStartSuccess, CobaltLogCode.BackupFinishSuccess }, Engine.CobaltLog.Items.Select(i => i.Code).ToArray());

			// The second run is incremental and looks the target up by path alone.
			b.BackupTarget.UseVolumeSerial = false;
			DateTime Old = new DateTime(2001, 1, 1);
			// The unchanged file's target copy gets an old write time. The last assertion checks
			// that it still has that time, so the second run did not rewrite it.
			File.SetLastWriteTime(Path.Combine(Target, "Docs", "Sub", "b.txt"), Old);
			Write(Path.Combine(Folder, "Source", "Docs", "a.txt"), "changed");
			Assert.Equal(StartBackupResult.Success, Run(b));
			Assert.Equal("changed", File.ReadAllText(Path.Combine(Target, "Docs", "a.txt")));
			Assert.Equal(Old, File.GetLastWriteTime(Path.Combine(Target, "Docs", "Sub", "b.txt")));
		}

		[Fact]
		public void MissingTargetIsRefusedAndTheTimersPassAlertsAndLogsIt()
		{
			Backup b = NewBackup("Docs", "a.txt");
			// With this serial set, StartBackup returns MissingTarget at once instead of Success.
			b.BackupTarget.VolumeSerialNumber = 0x0BADF00D;
			Assert.Equal(StartBackupResult.MissingTarget, Engine.StartBackup(b));

			// Timeout.Infinite keeps the engine's own timer from firing, so the direct callback
			// call below is the only schedule check.
			Engine.ScheduleMonitorInterval = Timeout.Infinite;
			// Leaving edit mode and moving the schedule a minute into the past makes the backup
			// due, which the fixture's edit mode and next-day time otherwise prevent.
			b.IsEditing = false;
			b.ScheduledTime = DateTime.Now.AddMinutes(-1);
			Engine.ScheduleMonitorCallback(null);
			Assert.Equal(BackupStatus.MissingTarget, b.Status);
			Assert.Equal(AlertType.MissingTarget, Assert.Single(Engine.Alerts.AlertList).Type);
			Assert.Equal("Docs", Assert.Single(Engine.CobaltLog.Items, i => i.Code == CobaltLogCode.MissingBackupTarget).BackupName);
			// After the failed due run, the callback moves the schedule into the future.
			Assert.True(b.ScheduledTime > DateTime.Now);
		}

		[Fact]
		public void FiltersKeepAndDropFilesByExtensionAndOnlyFilesAreCounted()
		{
			Backup b = NewBackup("Docs", "a.txt", "b.doc", "c.bak", "README");
			// Listed holds file names only, in ordinal order, so README sorts before the lowercase
			// names ('R' is 82, 'a' is 97).
			Func<string[]> Listed = () => b.GetBackupFiles().Where(f => !f.IsFolder).Select(f => Path.GetFileName(f.File)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
			// With no filter, all four files are counted, and folder entries are not.
			Assert.Equal(4, b.GetBackupStatistics().FileCount);
			// A filter chosen before its text is typed has no types: Include keeps no file, Exclude drops none.
			b.Filter = BackupFilter.Include;
			Assert.Empty(Listed());
			// Include matching ignores case, so DOC keeps b.doc.
			b.FilterInclude = "txt DOC";
			Assert.Equal(new[] { "a.txt", "b.doc" }, Listed());
			b.Filter = BackupFilter.Exclude;
			// Exclude with its own text still empty drops nothing. The Include text plays no part.
			Assert.Equal(4, Listed().Length);
			b.FilterExclude = "txt doc";
			Assert.Equal(new[] { "README", "c.bak" }, Listed());
			// Doubled and trailing spaces list no empty extension.
			b.FilterExclude = "tmp  bak ";
			// tmp matches nothing, so only c.bak is dropped.
			Assert.Equal(new[] { "README", "a.txt", "b.doc" }, Listed());
		}

		[Fact]
		public void RunsThatCannotBeginLeaveTheEngineFree()
		{
			Write(Path.Combine(Folder, "File"), "not a folder");
			Backup Blocked = NewBackup("Blocked", "a.txt");
			// A target beneath a plain file can never be made as a folder. The run still starts
			// with Success and only then fails with MissingTarget.
			Blocked.BackupTarget.Path = Path.Combine(Folder, "File", "Target");
			Assert.Equal(StartBackupResult.Success, Run(Blocked));
			Assert.Equal(BackupStatus.MissingTarget, Blocked.Status);
			Assert.Equal(AlertType.MissingTarget, Assert.Single(Engine.Alerts.AlertList).Type);

			// A backup that was never initialised is given up on its own thread.
			ManualResetEvent Logged = new ManualResetEvent(false);
			Engine.CobaltLog.EventLogChange += Args => { if (Args.LogItem != null && Args.LogItem.Code == CobaltLogCode.BackupStartFailed) Logged.Set(); };
			Backup Loose = new Backup();
			Loose.BackupTarget.Path = Target;
			// The start reports Success and the failure comes later on the run's thread, so the
			// test waits for its log entry instead of using Run.
			Assert.Equal(StartBackupResult.Success, Engine.StartBackup(Loose));
			Assert.True(Logged.WaitOne(5000));
			Assert.False(Engine.IsBackupInProgress);

			// A normal backup still runs afterwards, which shows neither failure left the engine
			// busy.
			Assert.Equal(StartBackupResult.Success, Run(NewBackup("Docs", "a.txt")));
		}

		[Fact]
		public void FullTargetGivesNotEnoughFreeSpace()
		{
			Backup b = NewBackup("Big");
			// Sparse files larger than the whole target drive.
			foreach (string Name in new[] { "1.bin", "2.bin" })
				using (FileStream Stream = File.Create(Path.Combine(Folder, "Source", "Big", Name)))
					Stream.SetLength(b.BackupTarget.TotalSpace + 1);
			Assert.Equal(StartBackupResult.Success, Run(b));
			Assert.Equal(BackupStatus.NotEnoughFreeSpace, b.Status);
			Assert.Equal(AlertType.NotEnoughFreeSpace, Assert.Single(Engine.Alerts.AlertList).Type);
			Assert.Contains(Engine.CobaltLog.Items, i => i.Code == CobaltLogCode.BackupFinishFailed && i.ExtraInformation.Contains("free space"));
		}

		[Fact]
		public void ProgressCountsEachBlockAndACopyEndsWhenTheSourceShrinks()
		{
			Backup b = NewBackup("Docs");
			// With Incremental off, the second run copies data.bin again even though it is
			// unchanged.
			b.Incremental = false;
			string Source = Path.Combine(Folder, "Source", "Docs", "data.bin");
			File.WriteAllBytes(Source, new byte[40000]);
			var Events = new List<long[]>();
			var Speeds = new List<float>();
			Engine.EventBackupFileCopyProgress += Args => { Events.Add(new[] { Args.BackupPosition, Args.BytesCopiedSinceLastEvent }); Speeds.Add(Args.Speed); };
			Assert.Equal(StartBackupResult.Success, Run(b));
			// Copying goes in 16384-byte blocks. 40000 bytes give positions 16384, 32768 and
			// 40000, and the last block holds 40000 - 32768 = 7232 bytes.
			Assert.Equal(new[] { 16384L, 32768L, 40000L }, Events.Select(e => e[0]).ToArray());
			Assert.Equal(new[] { 16384L, 16384L, 7232L }, Events.Select(e => e[1]).ToArray());
			// The first block has no earlier one to be timed from; the others have a speed.
			Assert.Equal(0f, Speeds[0]);
			Assert.All(Speeds.Skip(1), s => Assert.True(s > 0 && !float.IsInfinity(s)));

			// The source loses its end once the first block is copied.
			Engine.EventBackupFileCopyProgress += Args =>
			{
				using (FileStream Stream = new FileStream(Source, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
					Stream.SetLength(Math.Min(Stream.Length, 16384));
			};
			Assert.Equal(StartBackupResult.Success, Run(b));
			Assert.False(Engine.IsBackupInProgress);
			// The copy ends at the length the source has left.
			Assert.Equal(16384, new FileInfo(Path.Combine(Target, "Docs", "data.bin")).Length);
		}

		[Fact]
		public void StoppedBackupIsIncomplete()
		{
			Backup b = NewBackup("Docs");
			// One megabyte is 64 blocks of 16384 bytes. The 20 ms pause in each progress event
			// keeps the copy running long enough for StopBackup to land mid-file.
			File.WriteAllBytes(Path.Combine(Folder, "Source", "Docs", "data.bin"), new byte[1 << 20]);
			ManualResetEvent Copying = new ManualResetEvent(false);
			Engine.EventBackupFileCopyProgress += Args => { Copying.Set(); Thread.Sleep(20); };
			Assert.Equal(StartBackupResult.Success, Engine.StartBackup(b));
			Assert.True(Copying.WaitOne(5000));
			Engine.StopBackup();
			// The status is checked straight after StopBackup returns, with no wait.
			Assert.Equal(BackupStatus.Incomplete, b.Status);
			// The partly copied file is not left in the target.
			Assert.False(File.Exists(Path.Combine(Target, "Docs", "data.bin")));
		}
	}
}
