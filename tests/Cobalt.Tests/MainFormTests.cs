/*
 * Drives the main window as a user would, with the trial started and test settings pointing the
 * configuration file and default backup folder into a temporary folder of its own. Each test
 * clicks a toolbar command, and Windows.Drive answers the modal editor, message box or file dialog
 * that the command opens. The test then checks three things: the engine's in-memory file, the
 * configuration as reread from disk by a fresh CobaltFile, and the rows of the backup list. The
 * constructor opens the window, and Dispose closes it, uninitializes the engine and deletes the
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CobaltLibrary;
using CobaltLibrary.Types;
using Xunit;

namespace Cobalt.Tests
{
	/// <summary>
	/// The main window started behind the trial check, with test settings whose configuration file
	/// and default backup folder are in a temporary folder; its commands are clicked as a user does.
	/// </summary>
	[Collection("Program")]
	public class MainFormTests : IDisposable
	{
		/// <summary>
		/// The "N" format gives 32 hex digits with no hyphens, so each test instance gets a folder
		/// no other instance uses.
		/// </summary>
		private readonly string Folder = Path.Combine(Path.GetTempPath(), "CobaltMainForm" + Guid.NewGuid().ToString("N"));
		private readonly CobaltMainForm Main;
		/// <summary>
		/// Read through the engine on every use rather than kept, so after an import it is whatever
		/// file the engine holds at that moment.
		/// </summary>
		private CobaltFile File { get { return Program.CobaltEngine.CobaltFile; } }

		public MainFormTests()
		{
			Windows.StartTrial();
			// Mono's file dialog, when the folder it remembers is gone, looks for the desktop folder and stops on a message box.
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
			// Test settings are switched on before Initialize, and both paths are set after it, so
			// the temporary paths are the ones in force when the window is made.
			Program.Settings.UseTestSettings = true;
			Program.Settings.Initialize();
			Program.Settings.ConfigurationFile = Path.Combine(Folder, "Configuration.XML");
			Program.Settings.DefaultBackupLocation = Path.Combine(Folder, "Backups");
			Main = new CobaltMainForm();
			Main.Show();
			// Lets queued window messages be handled before the engine and the title are checked.
			Application.DoEvents();
			Assert.True(Program.CobaltEngine.IsInitialized);
			Assert.Contains("Trial", Main.Text);
		}

		public void Dispose()
		{
			// The folder is deleted last, after the window and engine are done with the files in
			// it.
			Main.Close();
			Program.CobaltEngine.UnInitialize();
			Directory.Delete(Folder, true);
		}

		private void Click(string Command)
		{
			// The string indexer finds the item by Name; a wrong name gives null and so a
			// NullReferenceException.
			Windows.Find<ToolStrip>(Main, "toolMain").Items[Command].PerformClick();
		}

		/// <summary>A backup made and scheduled as New makes it, through the engine's file.</summary>
		private Backup Create(string Name)
		{
			// Save writes the configuration file, so both the list and Saved() see the backup
			// before a test acts on it.
			Backup Backup = File.CreateBackup(Name, string.Empty, true);
			Backup.ScheduledTime = Backup.DetermineNextSchedule();
			Backup.IsEditing = false;
			File.Save();
			return Backup;
		}

		private void Select(Backup Backup)
		{
			// Rows are matched by reference on Tag; First throws when no row shows this backup.
			Windows.Find<ListView>(Main, "listBackups").Items.Cast<ListViewItem>().First(Item => Item.Tag == Backup).Selected = true;
		}

		private string[] Rows()
		{
			// Item.Text is the first column, which the tests compare with backup names.
			return Windows.Find<ListView>(Main, "listBackups").Items.Cast<ListViewItem>().Select(Item => Item.Text).ToArray();
		}

		/// <summary>Names of the backups in a saved configuration file, read as the engine reads it.</summary>
		private static string[] Saved(string Path)
		{
			// A separate CobaltFile reads the file from disk, so the names show what was written,
			// not only what the engine holds.
			CobaltFile Opened = new CobaltFile();
			Assert.True(Opened.Open(Path));
			string[] Names = Opened.Backups.Select(Backup => Backup.Name).ToArray();
			Opened.Close(false);
			return Names;
		}

		private string[] Saved()
		{
			return Saved(Program.Settings.ConfigurationFile);
		}

		private static void Press(Form Window, string Button)
		{
			Windows.Find<Button>(Window, Button).PerformClick();
		}

		/// <summary>Types a path into a file dialog and accepts it.</summary>
		private static void Choose(Form Dialog, string Path)
		{
			// The focused control is taken to be the dialog's path box.
			Dialog.ActiveControl.Text = Path;
			((Button)Dialog.AcceptButton).PerformClick();
		}

		/// <summary>
		/// Polls every 20 ms for up to 20 seconds, pumping messages so work posted to the window's
		/// thread can land; the last Assert fails on a timeout.
		/// </summary>
		private static void Wait(Func<bool> Done)
		{
			Stopwatch Watch = Stopwatch.StartNew();
			while (!Done() && Watch.Elapsed < TimeSpan.FromSeconds(20))
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(Done());
		}

		[Fact]
		public void NewBackupIsKeptAndScheduledOnSaveAndRemovedOnCancel()
		{
			// The editor is saved untouched, so the one backup keeps the name the editor offers,
			// "My Backup".
			Windows.Drive<CobaltEditBackup>(() => Click("toolNewBackup"), Editor => Press(Editor, "buttonSave"));
			Backup Backup = Assert.Single(File.Backups);
			Assert.False(Backup.IsEditing);
			Assert.True(Backup.ScheduledTime > DateTime.Now);
			Assert.Equal(new[] { "My Backup" }, Saved());
			Assert.Equal(new[] { "My Backup" }, Rows());

			Windows.Drive<CobaltEditBackup>(() => Click("toolNewBackup"), Editor => Press(Editor, "buttonCancel"));
			// Cancelling a second new backup leaves the file holding only the first, the same
			// object.
			Assert.Equal(new[] { Backup }, File.Backups);
			Assert.Equal(new[] { "My Backup" }, Saved());
			Assert.Equal(new[] { "My Backup" }, Rows());
		}

		[Fact]
		public void EditBackupSaveSchedulesAndSavesAndCancelRestores()
		{
			Backup Backup = Create("Docs");
			Select(Backup);
			// A renamed but cancelled edit must leave the name, the editing flag and the saved
			// file as they were.
			Windows.Drive<CobaltEditBackup>(() => Click("toolEditBackup"), Editor =>
			{
				Windows.Find<TextBox>(Editor, "textName").Text = "Papers";
				Press(Editor, "buttonCancel");
			});
			Assert.Equal("Docs", Backup.Name);
			Assert.False(Backup.IsEditing);
			Assert.Equal(new[] { "Docs" }, Saved());

			DateTime Start = Backup.StartDate;
			Windows.Drive<CobaltEditBackup>(() => Click("toolEditBackup"), Editor =>
			{
				Windows.Find<TextBox>(Editor, "textName").Text = "Papers";
				// The cast relies on the combo's items being in the enum's order.
				Windows.Find<ComboBox>(Editor, "comboInterval").SelectedIndex = (int)BackupInterval.EveryDay;
				// Typing that is no hour or minute leaves the time chosen.
				Windows.Find<ComboBox>(Editor, "comboHour").Text = "ab";
				Windows.Find<ComboBox>(Editor, "comboMinute").Text = "75";
				Press(Editor, "buttonSave");
			});
			// The typed "ab" and "75" are rejected, so the start keeps its hour and minute.
			Assert.Equal(new[] { Start.Hour, Start.Minute }, new[] { Backup.StartDate.Hour, Backup.StartDate.Minute });
			Assert.False(Backup.IsEditing);
			// With EveryDay, the next run falls between now and one day ahead.
			Assert.InRange(Backup.ScheduledTime, DateTime.Now, DateTime.Now.AddDays(1));
			Assert.Equal(new[] { "Papers" }, Saved());
			Assert.Equal(new[] { "Papers" }, Rows());
		}

		[Fact]
		public void RemoveBackupAsksThenRemovesTheBackupAndItsAlerts()
		{
			Backup Backup = Create("Docs");
			Program.CobaltEngine.Alerts.NewAlert(Backup, AlertType.MissedSchedule);
			ToolStripItem Alerts = Windows.Find<ToolStrip>(Main, "toolMain").Items["toolAlerts"];
			// The toolbar shows the alert count in brackets, so it follows the engine's alerts.
			Assert.Equal("Alerts (1)", Alerts.Text);
			Select(Backup);

			// The confirmation box is any visible Form; setting its DialogResult closes it, and No
			// must keep both the backup and its alert.
			Windows.Drive<Form>(() => Click("toolRemoveBackup"), Box => Box.DialogResult = DialogResult.No);
			Assert.Equal(new[] { "Docs" }, Saved());
			Assert.Single(Program.CobaltEngine.Alerts.AlertList);

			Windows.Drive<Form>(() => Click("toolRemoveBackup"), Box => Box.DialogResult = DialogResult.Yes);
			Assert.Empty(File.Backups);
			Assert.Empty(Saved());
			Assert.Empty(Rows());
			Assert.Empty(Program.CobaltEngine.Alerts.AlertList);
			Assert.Equal("Alerts (0)", Alerts.Text);
		}

		[Fact]
		public void BackupNowCopiesTheItemsOrTellsWhyItDidNotStart()
		{
			string Source = Directory.CreateDirectory(Path.Combine(Folder, "Source")).FullName;
			System.IO.File.WriteAllText(Path.Combine(Source, "a.txt"), "data");
			Backup Backup = Create("Docs");
			Backup.CreateItem(Source);
			Select(Backup);

			// With the engine disabled, the command shows a box instead of running, so nothing
			// completes.
			Program.CobaltEngine.Disable = true;
			Windows.Drive<Form>(() => Click("toolBackupNow"), Box => Box.DialogResult = DialogResult.OK);
			Assert.Equal(DateTime.MinValue, Backup.LastCompleted);

			Program.CobaltEngine.Disable = false;
			Click("toolBackupNow");
			// Waits for the engine to finish and for the row's second column to read "Clear".
			Wait(() => !Program.CobaltEngine.IsBackupInProgress && Windows.Find<ListView>(Main, "listBackups").Items[0].SubItems[1].Text == "Clear");
			// The copy lands under the backup folder, then the backup's name, then the source
			// folder's name.
			Assert.Equal("data", System.IO.File.ReadAllText(Path.Combine(Folder, "Backups", "Docs", "Source", "a.txt")));
			Assert.True(Backup.LastCompleted > DateTime.MinValue);
		}

		[Fact]
		public void ExportWritesTheConfigurationAndImportReplacesIt()
		{
			Create("Docs");
			string Exported = Path.Combine(Folder, "Exported.xml");
			Windows.Drive<Form>(() => Click("toolExport"), Dialog => Choose(Dialog, Exported));
			Assert.Equal(new[] { "Docs" }, Saved(Exported));

			File.RemoveBackup("Docs");
			Create("Other");
			string Junk = Path.Combine(Folder, "Junk.xml");
			System.IO.File.WriteAllText(Junk, "not a configuration");
			// Importing a file that is not a configuration brings up a box, answered with OK, and
			// the rows stay as they were.
			Windows.Drive<Form>(() => Click("toolImport"), Dialog => Choose(Dialog, Junk), Box => Box.DialogResult = DialogResult.OK);
			Assert.Equal(new[] { "Other" }, Rows());

			// A valid import replaces the engine's backups, the saved file and the list with the
			// exported one.
			Windows.Drive<Form>(() => Click("toolImport"), Dialog => Choose(Dialog, Exported));
			Assert.Equal(new[] { "Docs" }, File.Backups.Select(Backup => Backup.Name));
			Assert.Equal(new[] { "Docs" }, Saved());
			Assert.Equal(new[] { "Docs" }, Rows());
		}
	}
}
