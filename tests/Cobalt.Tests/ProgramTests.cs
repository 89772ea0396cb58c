/*
 * Exercises the alerts, activation and drive windows, and Program.Main, each test first loading
 * and starting the trial. Windows.Drive runs one step per timer tick on the window's thread. That
 * spacing matters for the alerts test: the DataRepeater rebuilds its items through BeginInvoke
 * after each list change, so a step sees the changes of the step before it only on the next tick.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CobaltLibrary;
using CobaltLibrary.Types;
using Microsoft.VisualBasic.PowerPacks;
using Xunit;

namespace Cobalt.Tests
{
	/// <summary>
	/// Shares its collection with MainFormTests, so no two tests touch Program's static engine,
	/// settings or activation at once.
	/// </summary>
	[Collection("Program")]
	public class ProgramTests
	{
		[Fact]
		public void AlertsWindowListsTheEnginesAlertsAndActsOnTheChosenOne()
		{
			Windows.StartTrial();
			string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Engine Engine = Program.CobaltEngine;
			// The configuration lives in a new temporary folder, deleted in the finally block
			// after the engine is uninitialized.
			Assert.True(Engine.Initialize(null, Path.Combine(Folder, "Configuration.XML"), Folder, 5, false));
			try
			{
				Backup Missed = Engine.CobaltFile.CreateBackup("Missed", "", false);
				Backup Stopped = Engine.CobaltFile.CreateBackup("Stopped", "", false);
				// Disabling Missed lets the test see the Fix button turn it back on and drop its
				// alert.
				Missed.Disable = true;
				Alert MissedAlert = Engine.Alerts.NewAlert(Missed, AlertType.MissedSchedule);
				Alert StoppedAlert = Engine.Alerts.NewAlert(Stopped, AlertType.Incomplete);
				Engine.Alerts.NewAlert(null, AlertType.TestAlert);

				// Finds the item whose title label shows the alert's title; Single throws unless
				// exactly one matches, so the titles must differ.
				Func<CobaltAlertsForm, Alert, Control> ItemOf = (Window, Shown) =>
					Windows.Find<DataRepeater>(Window, "dataRepeater").Controls.Cast<Control>().Single(Item => Item.Controls["labelAlertTitle"].Text == Shown.Title);
				CobaltAlertsForm Alerts = new CobaltAlertsForm();
				Windows.Drive<CobaltAlertsForm>(() => Alerts.ShowDialog(),
					Window =>
					{
						Assert.Equal(3, Windows.Find<DataRepeater>(Window, "dataRepeater").ItemCount);
						Assert.Equal(StoppedAlert.Description, ItemOf(Window, StoppedAlert).Controls["labelAlertDescription"].Text);
						Windows.Find<Button>(ItemOf(Window, MissedAlert), "buttonFix").PerformClick();
					},
					Window =>
					{
						Assert.False(Missed.Disable);
						Assert.DoesNotContain(MissedAlert, Engine.Alerts.AlertList);
						Windows.Find<Button>(ItemOf(Window, StoppedAlert), "buttonRemove").PerformClick();
					},
					Window =>
					{
						// Only the test alert, which has no backup, is left after Fix and Remove.
						Assert.Equal(1, Windows.Find<DataRepeater>(Window, "dataRepeater").ItemCount);
						Assert.Equal(AlertType.TestAlert, Engine.Alerts.AlertList.Single().Type);
						// An alert the engine adds on its own thread shows as well.
						var Thread = new System.Threading.Thread(() => Engine.Alerts.NewAlert(Stopped, AlertType.MissingTarget));
						// Join makes sure the alert is added before the step ends; the item shows
						// only after the rebuild posted to the window's thread runs.
						Thread.Start();
						Thread.Join();
					},
					Window =>
					{
						Assert.Equal(2, Windows.Find<DataRepeater>(Window, "dataRepeater").ItemCount);
						Windows.Find<ToolStrip>(Window, "toolStripAlerts").Items["toolRemoveAll"].PerformClick();
						// The engine's list empties at once, while the repeater's items go only at
						// the next tick.
						Assert.Empty(Engine.Alerts.AlertList);
					},
					Window =>
					{
						Assert.Equal(0, Windows.Find<DataRepeater>(Window, "dataRepeater").ItemCount);
						// Closing ends ShowDialog, so Drive returns.
						Window.Close();
					});
			}
			finally
			{
				Engine.UnInitialize();
				Directory.Delete(Folder, true);
			}
		}

		[Fact]
		public void ActivationWindowContinuesTheTrialOnCancelAndOnTrial()
		{
			Windows.StartTrial();
			bool GoesOn = false;
			// ShowActivation returns whether the program goes on, and the test expects Cancel
			// during a trial to go on.
			Windows.Drive<CobaltActivationForm>(() => GoesOn = Program.ShowActivation(null),
				Window =>
				{
					Assert.Contains(Program.TrialActivation.TrialRemaining + " days left", Windows.Find<Label>(Window, "labelTrial").Text);
					Windows.Find<Button>(Window, "buttonCancel").PerformClick();
				});
			Assert.True(GoesOn);

			CobaltActivationForm Activation = new CobaltActivationForm();
			// The result is None until a button sets it.
			Assert.Equal(CobaltActivationForm.ActivationResultEnum.None, Activation.ActivationResult);
			Windows.Drive<CobaltActivationForm>(() => Activation.ShowDialog(),
				Window => Windows.Find<Button>(Window, "buttonTrial").PerformClick());
			Assert.Equal(CobaltActivationForm.ActivationResultEnum.Trial, Activation.ActivationResult);
		}

		[Fact]
		public void DriveBrowserKeepsItsSelectionAcrossRefresh()
		{
			Windows.StartTrial();
			CobaltDriveBrowser Browser = new CobaltDriveBrowser();
			DriveInfo Drive = CobaltLibrary.Tools.GetDriveList(false, true, true)[0];
			// A new DriveInfo made from the name is a different object, so the selection is
			// checked by drive name.
			Browser.SelectedDrive = new DriveInfo(Drive.Name);
			int Count = 0;
			Windows.Drive<CobaltDriveBrowser>(() => Browser.ShowDialog(),
				Window =>
				{
					ListView List = Windows.Find<ListView>(Window, "listDrives");
					Count = List.Items.Count;
					Assert.Equal(Drive.Name, ((DriveInfo)List.SelectedItems.Cast<ListViewItem>().Single().Tag).Name);
					Windows.Find<Button>(Window, "buttonRefresh").PerformClick();
					// Refresh refills the list with the same number of drives and keeps the
					// selection for OK.
					Assert.Equal(Count, List.Items.Count);
					Windows.Find<Button>(Window, "buttonOK").PerformClick();
				});
			Assert.Equal(DialogResult.OK, Browser.DialogResult);
			Assert.Equal(Drive.Name, Browser.SelectedDrive.Name);
		}

		[Fact]
		public void ParametersFileWithATrailingLineBreakTurnsTestModeOn()
		{
			Windows.StartTrial();
			string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(Folder);
			// Two spaces between the switches and a closing CRLF must still leave both switches
			// read.
			File.WriteAllText(Path.Combine(Folder, "parameters.txt"), "/TM  /UTS\r\n");
			string Current = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Folder;
			try
			{
				// Main is private and static, so it is invoked by reflection, with no arguments,
				// so that only the file supplies switches.
				Windows.Drive<CobaltMainForm>(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }),
					Window => Window.Close());
				Assert.True(Program.TestModeEnabled);
				Assert.True(Program.Settings.UseTestSettings);
			}
			finally
			{
				// Restores the static flag and the working directory so later tests in the
				// collection start as before.
				Program.TestModeEnabled = false;
				Environment.CurrentDirectory = Current;
				Directory.Delete(Folder, true);
			}
		}
	}
}
