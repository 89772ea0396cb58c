/*
 * Checks how the log and the alert list persist, load, trim and report, and how the log view keeps
 * its rows in step with one log. Alerts and entries added through the engine are read back by a
 * fresh engine after shutdown. Standalone CobaltLog objects cover damaged, short and read-only
 * files. A CobaltLogControl is driven directly to see which log it follows and which thread
 * updates it. Two alert tests cover the removal event and loading one alerts file after another.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CobaltLibrary;
using CobaltLibrary.Controls;
using CobaltLibrary.Types;
using Xunit;

namespace CobaltLibrary.Tests
{
	public class LogAndAlertTests : EngineFixture
	{
		[Fact]
		public void AlertsAndLogAreKeptInTheirFilesBesideTheConfiguration()
		{
			Backup b = NewBackup("Docs");
			// The 2048 passed here comes back below as the alert's NeededFreeSpace.
			Engine.Alerts.NewAlert(b, AlertType.NotEnoughFreeSpace, 2048);
			Assert.True(Engine.CobaltLog.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/y", "Could not write.")));
			// Both files are checked only after the engine is shut down and the log is closed.
			Engine.UnInitialize();
			Engine.CobaltLog.Close();
			Assert.True(File.Exists(Path.Combine(Folder, "Settings", "Alerts.bin")));
			Assert.True(File.Exists(Path.Combine(Folder, "Settings", "Log.bin")));

			// A fresh engine on the same folder rebuilds the alert, linked to its backup by name,
			// and the log entry from the files alone.
			Engine = StartEngine();
			Alert Loaded = Assert.Single(Engine.Alerts.AlertList);
			Assert.Equal("Docs", Loaded.Backup.Name);
			Assert.Equal(AlertType.NotEnoughFreeSpace, Loaded.Type);
			Assert.Equal(2048UL, Loaded.NeededFreeSpace);
			CobaltLogItem Item = Assert.Single(Engine.CobaltLog.Items);
			Assert.Equal(new object[] { "Docs", CobaltLogCode.Write, "/x/y", "Could not write." }, new object[] { Item.BackupName, Item.Code, Item.ProblemPath, Item.ExtraInformation });
		}

		[Fact]
		public void DamagedLogKeepsItsNoticeAndAFullLogShowsEachEntryOnce()
		{
			string File = Path.Combine(Folder, "Damaged.bin");
			// These five bytes are not a readable log. Load still succeeds, and the log then holds
			// a single LogCorruption entry.
			System.IO.File.WriteAllBytes(File, new byte[] { 3, 0, 0, 0, 9 });
			CobaltLog Log = new CobaltLog();
			Assert.True(Log.Load(File, false));
			Assert.Equal(CobaltLogCode.LogCorruption, Assert.Single(Log.Items).Code);

			// A 400-byte cap is small enough that 20 entries overflow it, so older entries are
			// trimmed while the view is attached.
			Log.MaxLogByteSize = 400;
			CobaltLogControl View = new CobaltLogControl();
			View.CobaltLog = Log;
			ListView List = (ListView)View.Controls.Find("listView", true)[0];
			for (int i = 0; i < 20; i++)
			{
				Log.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/" + i, "Could not write."));
				// After every add, including those that trim, the row count matches the log, so
				// trimmed entries leave the list and none is shown twice.
				Assert.Equal(Log.Items.Count, List.Items.Count);
			}
			Assert.True(Log.Items.Count < 20);
			Log.Close();
		}

		[Fact]
		public void ReadOnlyLogLoadsAndAnUnloadedLogCloses()
		{
			Assert.True(Engine.CobaltLog.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/y", "Could not write.")));
			CobaltLog Viewer = new CobaltLog();
			// The file is opened read-only while the engine's log still has it open, so the Add
			// below returns false.
			Assert.True(Viewer.Load(Engine.CobaltLog.File, true));
			Assert.Equal("/x/y", Assert.Single(Viewer.Items).ProblemPath);
			Assert.False(Viewer.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/z", "Could not write.")));
			Viewer.Close();
			Assert.False(Viewer.IsOpen);

			// Closing a log that was never loaded does not throw.
			new CobaltLog().Close();
			string Short = Path.Combine(Folder, "Short.bin");
			System.IO.File.WriteAllBytes(Short, new byte[] { 1, 0 });
			CobaltLog Damaged = new CobaltLog();
			// A two-byte file is too short, so Load fails, and Close still works after the failed
			// load.
			Assert.False(Damaged.Load(Short, false));
			Damaged.Close();
		}

		[Fact]
		public void LogViewFollowsOnlyItsLogOnItsOwnThread()
		{
			CobaltLogControl View = new CobaltLogControl();
			// Reading Handle creates the view's window on this thread, which is the thread every
			// later text change must happen on.
			IntPtr Handle = View.Handle;
			ListView List = (ListView)View.Controls.Find("listView", true)[0];
			Label Header = (Label)View.Controls.Find("labelLogStatistics", true)[0];
			TextBox Details = (TextBox)View.Controls.Find("textExtraInformation", true)[0];
			System.Collections.Generic.List<Thread> Threads = new System.Collections.Generic.List<Thread>();
			// Each text change records the thread it ran on.
			Header.TextChanged += delegate { Threads.Add(Thread.CurrentThread); };
			Details.TextChanged += delegate { Threads.Add(Thread.CurrentThread); };

			// A log assigned before stays quiet in the view.
			CobaltLog Old = new CobaltLog();
			Assert.True(Old.Load(Path.Combine(Folder, "Old.bin"), false));
			View.CobaltLog = Old;
			// Replacing the log unhooks the old one, so the old log's later Add leaves the list
			// empty.
			View.CobaltLog = Engine.CobaltLog;
			Old.Add(new CobaltLogItem("Old", CobaltLogCode.Write, "/x/old", "Could not write."));
			Assert.Empty(List.Items);
			Old.Close();

			// The backup thread adds, trims, clears and reloads the log.
			Engine.CobaltLog.MaxLogByteSize = 400;
			Exception Failure = null;
			Thread Worker = new Thread(() =>
			{
				try
				{
					for (int i = 0; i < 6; i++)
						Engine.CobaltLog.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/" + i, "Could not write."));
					Engine.CobaltLog.Clear();
					Engine.CobaltLog.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/y", "Could not write."));
					Engine.CobaltLog.Refresh();
				}
				catch (Exception e) { Failure = e; }
			});
			// Threads is cleared so that only changes from here on are checked, including this one
			// made on the test thread.
			Threads.Clear();
			Details.Text = "Selected.";
			Worker.Start();
			Worker.Join();
			// Pumping messages lets any updates sent to the view's thread be applied before the
			// checks.
			for (int i = 0; i < 20; i++)
				Application.DoEvents();
			Assert.Null(Failure);
			Assert.NotEmpty(Threads);
			// Every recorded change, from the worker's adds through the reload, ran on the thread
			// that owns the view.
			Assert.DoesNotContain(Threads, t => t != Thread.CurrentThread);
			// After Clear, one Add and Refresh, the list shows only that last entry.
			Assert.Equal("/x/y", ((CobaltLogItem)Assert.Single(List.Items.Cast<ListViewItem>()).Tag).ProblemPath);
			View.Dispose();
		}

		[Fact]
		public void RemovingAnAlertReportsThatAlert()
		{
			Backup b = NewBackup("Docs");
			Alert First = Engine.Alerts.NewAlert(b, AlertType.Incomplete);
			Engine.Alerts.NewAlert(b, AlertType.MissedSchedule);
			Alert Reported = null;
			Engine.Alerts.EventRemoveAlert += Args => Reported = Args.Alert;
			Assert.True(Engine.Alerts.RemoveAlert(First));
			// The event carries the removed alert itself, and the other alert stays in the list.
			Assert.Same(First, Reported);
			Assert.Equal(AlertType.MissedSchedule, Assert.Single(Engine.Alerts.AlertList).Type);
		}

		[Fact]
		public void LoadingAnotherAlertsFileLeavesTheLoadedOneAsItWas()
		{
			Backup b = NewBackup("Docs");
			string Other = Path.Combine(Folder, "Other.bin");
			Engine.Alerts.NewAlert(b, AlertType.Incomplete);
			// Other.bin is saved while only the Incomplete alert exists, and the MissedSchedule
			// alert is added after it.
			Assert.True(Engine.Alerts.Save(Other));
			Engine.Alerts.NewAlert(b, AlertType.MissedSchedule);
			// Alerts.bin holds one alert and Other.bin, loaded now, holds two.
			Assert.Single(Engine.Alerts.AlertList, a => a.Type == AlertType.MissedSchedule);
			Assert.True(Engine.Alerts.Load(Path.Combine(Folder, "Settings", "Alerts.bin")));
			Assert.True(Engine.Alerts.Load(Other));
			Assert.Equal(2, Engine.Alerts.AlertList.Count);
		}
	}
}
