using System;
using System.IO;
using System.Linq;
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
			Engine.Alerts.NewAlert(b, AlertType.NotEnoughFreeSpace, 2048);
			Assert.True(Engine.CobaltLog.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/y", "Could not write.")));
			Engine.UnInitialize();
			Engine.CobaltLog.Close();
			Assert.True(File.Exists(Path.Combine(Folder, "Settings", "Alerts.bin")));
			Assert.True(File.Exists(Path.Combine(Folder, "Settings", "Log.bin")));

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
			System.IO.File.WriteAllBytes(File, new byte[] { 3, 0, 0, 0, 9 });
			CobaltLog Log = new CobaltLog();
			Assert.True(Log.Load(File, false));
			Assert.Equal(CobaltLogCode.LogCorruption, Assert.Single(Log.Items).Code);

			Log.MaxLogByteSize = 400;
			CobaltLogControl View = new CobaltLogControl();
			View.CobaltLog = Log;
			ListView List = (ListView)View.Controls.Find("listView", true)[0];
			for (int i = 0; i < 20; i++)
			{
				Log.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/" + i, "Could not write."));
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
			Assert.True(Viewer.Load(Engine.CobaltLog.File, true));
			Assert.Equal("/x/y", Assert.Single(Viewer.Items).ProblemPath);
			Assert.False(Viewer.Add(new CobaltLogItem("Docs", CobaltLogCode.Write, "/x/z", "Could not write.")));
			Viewer.Close();
			Assert.False(Viewer.IsOpen);

			new CobaltLog().Close();
			string Short = Path.Combine(Folder, "Short.bin");
			System.IO.File.WriteAllBytes(Short, new byte[] { 1, 0 });
			CobaltLog Damaged = new CobaltLog();
			Assert.False(Damaged.Load(Short, false));
			Damaged.Close();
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
			Assert.Same(First, Reported);
			Assert.Equal(AlertType.MissedSchedule, Assert.Single(Engine.Alerts.AlertList).Type);
		}

		[Fact]
		public void LoadingAnotherAlertsFileLeavesTheLoadedOneAsItWas()
		{
			Backup b = NewBackup("Docs");
			string Other = Path.Combine(Folder, "Other.bin");
			Engine.Alerts.NewAlert(b, AlertType.Incomplete);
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
