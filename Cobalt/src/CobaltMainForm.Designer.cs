using System;
using System.Windows.Forms;
using CobaltLibrary.Events;
using CobaltLibrary.Types;
using X3ActivationLibrary.Activation.Events;

namespace Cobalt
{
    partial class CobaltMainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolMain = new System.Windows.Forms.ToolStrip();
            this.toolNewBackup = new System.Windows.Forms.ToolStripButton();
            this.toolEditBackup = new System.Windows.Forms.ToolStripButton();
            this.toolRemoveBackup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBackupNow = new System.Windows.Forms.ToolStripButton();
            this.toolStopBackup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolAlerts = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolImport = new System.Windows.Forms.ToolStripButton();
            this.toolExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolActivate = new System.Windows.Forms.ToolStripButton();
            this.toolExit = new System.Windows.Forms.ToolStripButton();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.listBackups = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnStatus = new System.Windows.Forms.ColumnHeader();
            this.columnNextBackup = new System.Windows.Forms.ColumnHeader();
            this.columnLastCompleted = new System.Windows.Forms.ColumnHeader();
            this.columnLocation = new System.Windows.Forms.ColumnHeader();
            this.logControl = new CobaltLibrary.Controls.CobaltLogControl();
            this.statusMain = new System.Windows.Forms.StatusStrip();
            this.statusFile = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.toolMain.SuspendLayout();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.statusMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolMain
            // 
            this.toolMain.BackgroundImage = global::Cobalt.Properties.Resources.GRADIENT_GRAY_VERTICLE;
            this.toolMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolNewBackup,
            this.toolEditBackup,
            this.toolRemoveBackup,
            this.toolStripSeparator1,
            this.toolBackupNow,
            this.toolStopBackup,
            this.toolStripSeparator2,
            this.toolAlerts,
            this.toolStripSeparator3,
            this.toolImport,
            this.toolExport,
            this.toolStripSeparator4,
            this.toolActivate,
            this.toolExit});
            this.toolMain.Location = new System.Drawing.Point(0, 0);
            this.toolMain.Name = "toolMain";
            this.toolMain.Size = new System.Drawing.Size(760, 25);
            this.toolMain.TabIndex = 0;
            // 
            // toolNewBackup
            // 
            this.toolNewBackup.Name = "toolNewBackup";
            this.toolNewBackup.Text = "New";
            this.toolNewBackup.Click += new System.EventHandler(this.toolNewBackup_Click);
            // 
            // toolEditBackup
            // 
            this.toolEditBackup.Name = "toolEditBackup";
            this.toolEditBackup.Text = "Edit";
            this.toolEditBackup.Click += new System.EventHandler(this.toolEditBackup_Click);
            // 
            // toolRemoveBackup
            // 
            this.toolRemoveBackup.Name = "toolRemoveBackup";
            this.toolRemoveBackup.Text = "Remove";
            this.toolRemoveBackup.Click += new System.EventHandler(this.toolRemoveBackup_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolBackupNow
            // 
            this.toolBackupNow.Name = "toolBackupNow";
            this.toolBackupNow.Text = "Backup Now";
            this.toolBackupNow.Click += new System.EventHandler(this.toolBackupNow_Click);
            // 
            // toolStopBackup
            // 
            this.toolStopBackup.Name = "toolStopBackup";
            this.toolStopBackup.Text = "Stop";
            this.toolStopBackup.Click += new System.EventHandler(this.toolStopBackup_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolAlerts
            // 
            this.toolAlerts.Name = "toolAlerts";
            this.toolAlerts.Text = "Alerts";
            this.toolAlerts.Click += new System.EventHandler(this.toolAlerts_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolImport
            // 
            this.toolImport.Name = "toolImport";
            this.toolImport.Text = "Import...";
            this.toolImport.Click += new System.EventHandler(this.toolImport_Click);
            // 
            // toolExport
            // 
            this.toolExport.Name = "toolExport";
            this.toolExport.Text = "Export...";
            this.toolExport.Click += new System.EventHandler(this.toolExport_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolActivate
            // 
            this.toolActivate.Name = "toolActivate";
            this.toolActivate.Text = "Activate";
            this.toolActivate.Click += new System.EventHandler(this.toolActivate_Click);
            // 
            // toolExit
            // 
            this.toolExit.Name = "toolExit";
            this.toolExit.Text = "Exit";
            this.toolExit.Click += new System.EventHandler(this.toolExit_Click);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 25);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.listBackups);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.logControl);
            this.splitMain.Size = new System.Drawing.Size(760, 513);
            this.splitMain.SplitterDistance = 200;
            this.splitMain.TabIndex = 1;
            // 
            // listBackups
            // 
            this.listBackups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnStatus,
            this.columnNextBackup,
            this.columnLastCompleted,
            this.columnLocation});
            this.listBackups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBackups.FullRowSelect = true;
            this.listBackups.HideSelection = false;
            this.listBackups.MultiSelect = false;
            this.listBackups.Name = "listBackups";
            this.listBackups.TabIndex = 0;
            this.listBackups.UseCompatibleStateImageBehavior = false;
            this.listBackups.View = System.Windows.Forms.View.Details;
            this.listBackups.DoubleClick += new System.EventHandler(this.toolEditBackup_Click);
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 140;
            // 
            // columnStatus
            // 
            this.columnStatus.Text = "Status";
            this.columnStatus.Width = 110;
            // 
            // columnNextBackup
            // 
            this.columnNextBackup.Text = "Next Backup";
            this.columnNextBackup.Width = 140;
            // 
            // columnLastCompleted
            // 
            this.columnLastCompleted.Text = "Last Completed";
            this.columnLastCompleted.Width = 140;
            // 
            // columnLocation
            // 
            this.columnLocation.Text = "Location";
            this.columnLocation.Width = 220;
            // 
            // logControl
            // 
            this.logControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl.Name = "logControl";
            this.logControl.TabIndex = 0;
            // 
            // statusMain
            // 
            this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusFile,
            this.statusProgress});
            this.statusMain.Location = new System.Drawing.Point(0, 538);
            this.statusMain.Name = "statusMain";
            this.statusMain.Size = new System.Drawing.Size(760, 22);
            this.statusMain.TabIndex = 2;
            // 
            // statusFile
            // 
            this.statusFile.Name = "statusFile";
            this.statusFile.Spring = true;
            this.statusFile.Text = "Ready";
            this.statusFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusProgress
            // 
            this.statusProgress.Name = "statusProgress";
            this.statusProgress.Size = new System.Drawing.Size(150, 16);
            // 
            // CobaltMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 560);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.statusMain);
            this.Controls.Add(this.toolMain);
            this.Name = "CobaltMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cobalt Backup";
            this.Load += new System.EventHandler(this.CobaltMainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CobaltMainForm_FormClosed);
            this.toolMain.ResumeLayout(false);
            this.toolMain.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.statusMain.ResumeLayout(false);
            this.statusMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton toolNewBackup;
        private System.Windows.Forms.ToolStripButton toolEditBackup;
        private System.Windows.Forms.ToolStripButton toolRemoveBackup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolBackupNow;
        private System.Windows.Forms.ToolStripButton toolStopBackup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolAlerts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolImport;
        private System.Windows.Forms.ToolStripButton toolExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolActivate;
        private System.Windows.Forms.ToolStripButton toolExit;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.ListView listBackups;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnStatus;
        private System.Windows.Forms.ColumnHeader columnNextBackup;
        private System.Windows.Forms.ColumnHeader columnLastCompleted;
        private System.Windows.Forms.ColumnHeader columnLocation;
        private CobaltLibrary.Controls.CobaltLogControl logControl;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel statusFile;
        private System.Windows.Forms.ToolStripProgressBar statusProgress;

        #region Events

        public CobaltMainForm()
        {
            InitializeComponent();
        }

        private void CobaltMainForm_Load(object sender, EventArgs e)
        {
            CobaltLibrary.CobaltSettings settings = Program.Settings;

            if (!this.mEngine.Initialize(this, settings.ConfigurationFile, settings.DefaultBackupLocation, settings.MinutesUntilRetryBackup, true))
            {
                MessageBox.Show(this, "Failed to open the configuration file \"" + settings.ConfigurationFile + "\".\nApplication will exit.",
                    Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            this.mEngine.BackupThreadPriority = settings.BackupThreadPriority;
            this.mEngine.CobaltFile.AddBackupNameToTarget = settings.AddBackupNameToTarget;
            settings.FirstStart = false;

            //  the engine's events come from its timer and backup threads.
            this.mEngine.CobaltFile.Modified += new EventHandler(this.MainFormRefreshBackupList);
            this.mEngine.EventBackupStarted += new EventBackupStartedDelegate(this.Engine_EventBackupStarted);
            this.mEngine.EventBackupEnded += new EventBackupEndedDelegate(this.Engine_EventBackupEnded);
            this.mEngine.EventBackupFailed += new EventBackupFailedDelegate(this.Engine_EventBackupFailed);
            this.mEngine.EventBackupFileCopyProgress += new EventBackupFileCopyProgressDelegate(this.Engine_EventBackupFileCopyProgress);
            this.mEngine.Alerts.EventNewAlert += new EventNewAlertDelegate(this.Alerts_EventNewAlert);
            this.mEngine.Alerts.EventRemoveAlert += new EventRemoveAlertDelegate(this.Alerts_EventRemoveAlert);
            Program.TrialActivation.EventTrialMonitor += new EventTrialMonitorDelegate(this.TrialActivation_EventTrialMonitor);

            this.logControl.CobaltLog = this.mEngine.CobaltLog;
            this.MainFormAutoTitle();
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
            this.MainFormRefreshAlertCount(this, EventArgs.Empty);
        }

        private void CobaltMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.TrialActivation.EventTrialMonitor -= new EventTrialMonitorDelegate(this.TrialActivation_EventTrialMonitor);
            if (!this.mEngine.IsInitialized)
            {
                return;
            }
            this.mEngine.CobaltFile.Modified -= new EventHandler(this.MainFormRefreshBackupList);
            this.mEngine.EventBackupStarted -= new EventBackupStartedDelegate(this.Engine_EventBackupStarted);
            this.mEngine.EventBackupEnded -= new EventBackupEndedDelegate(this.Engine_EventBackupEnded);
            this.mEngine.EventBackupFailed -= new EventBackupFailedDelegate(this.Engine_EventBackupFailed);
            this.mEngine.EventBackupFileCopyProgress -= new EventBackupFileCopyProgressDelegate(this.Engine_EventBackupFileCopyProgress);
            this.mEngine.Alerts.EventNewAlert -= new EventNewAlertDelegate(this.Alerts_EventNewAlert);
            this.mEngine.Alerts.EventRemoveAlert -= new EventRemoveAlertDelegate(this.Alerts_EventRemoveAlert);
        }

        private void MainFormAutoTitle()
        {
            this.Text = Cobalt.Properties.Resources.ApplicationName;
            if (Program.IsTrial)
            {
                this.Text += " - Trial, " + Program.TrialActivation.TrialRemaining.ToString() + " days left";
            }
            this.toolActivate.Visible = Program.IsTrial;
        }

        private CobaltLibrary.Backup MainFormSelectedBackup()
        {
            if (this.listBackups.SelectedItems.Count <= 0)
            {
                return null;
            }
            return (CobaltLibrary.Backup)this.listBackups.SelectedItems[0].Tag;
        }

        private void MainFormRefreshBackupList(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.MainFormRefreshBackupList), sender, e);
                return;
            }

            CobaltLibrary.Backup selected = this.MainFormSelectedBackup();
            this.listBackups.BeginUpdate();
            this.listBackups.Items.Clear();
            foreach (CobaltLibrary.Backup b in this.mEngine.CobaltFile.Backups)
            {
                ListViewItem li = new ListViewItem(b.Name);
                li.Tag = b;
                li.SubItems.Add(TalveRa.Tools.AddSpacesToEnum(b == this.mRunningBackup ? BackupStatus.InProgress : b.Status));
                li.SubItems.Add(b.Disable ? "Disabled" : b.ScheduledTime.ToString());
                li.SubItems.Add(b.LastCompleted > DateTime.MinValue ? b.LastCompleted.ToString() : "Never");
                li.SubItems.Add(b.BackupTarget.Path);
                li.Selected = (b == selected);
                this.listBackups.Items.Add(li);
            }
            this.listBackups.EndUpdate();
        }

        private void MainFormRefreshAlertCount(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(this.MainFormRefreshAlertCount), sender, e);
                return;
            }
            this.toolAlerts.Text = "Alerts (" + this.mEngine.Alerts.AlertList.Count.ToString() + ")";
        }

        private void Engine_EventBackupStarted(EventBackupStartedArgs Args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventBackupStartedDelegate(this.Engine_EventBackupStarted), Args);
                return;
            }
            this.mRunningBackup = Args.Backup;
            this.statusFile.Text = "Backing up " + Args.Backup.Name + "...";
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void Engine_EventBackupEnded(EventBackupEndedArgs Args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventBackupEndedDelegate(this.Engine_EventBackupEnded), Args);
                return;
            }
            this.mRunningBackup = null;
            this.statusFile.Text = "Ready";
            this.statusProgress.Value = 0;
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void Engine_EventBackupFailed(EventBackupFailedArgs Args)
        {
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void Engine_EventBackupFileCopyProgress(EventBackupFileCopyProgressArgs Args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventBackupFileCopyProgressDelegate(this.Engine_EventBackupFileCopyProgress), Args);
                return;
            }
            this.statusFile.Text = Args.File;
            if (Args.BackupTotal > 0)
            {
                this.statusProgress.Value = (int)Math.Min(100, Args.BackupPosition * 100 / Args.BackupTotal);
            }
        }

        private void Alerts_EventNewAlert(EventNewAlertArgs Args)
        {
            this.MainFormRefreshAlertCount(this, EventArgs.Empty);
        }

        private void Alerts_EventRemoveAlert(EventRemoveAlertArgs Args)
        {
            this.MainFormRefreshAlertCount(this, EventArgs.Empty);
        }

        private void TrialActivation_EventTrialMonitor(EventTrialMonitorArgs Args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventTrialMonitorDelegate(this.TrialActivation_EventTrialMonitor), Args);
                return;
            }
            this.MainFormAutoTitle();
            if (Args.FailedCheck)
            {
                this.toolActivate_Click(this, EventArgs.Empty);
            }
        }

        private void toolNewBackup_Click(object sender, EventArgs e)
        {
            CobaltLibrary.CobaltFile file = this.mEngine.CobaltFile;
            CobaltLibrary.Backup backup = file.CreateBackup(file.GenerateBackupName(), string.Empty, true);
            if (backup == null)
            {
                return;
            }

            CobaltEditBackup f = new CobaltEditBackup();
            f.Backup = backup;
            f.NewBackup = true;
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                backup.IsEditing = false;
                backup.ScheduledTime = backup.DetermineNextSchedule();
                file.Save();
            }
            else
            {
                file.RemoveBackup(backup);
            }
            f.Dispose();
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void toolEditBackup_Click(object sender, EventArgs e)
        {
            CobaltLibrary.Backup backup = this.MainFormSelectedBackup();
            if (backup == null)
            {
                return;
            }

            backup.IsEditing = true;
            backup.Push();
            CobaltEditBackup f = new CobaltEditBackup();
            f.Backup = backup;
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                backup.ScheduledTime = backup.DetermineNextSchedule();
                this.mEngine.CobaltFile.Save();
            }
            else
            {
                backup.Pop();
            }
            backup.IsEditing = false;
            f.Dispose();
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void toolRemoveBackup_Click(object sender, EventArgs e)
        {
            CobaltLibrary.Backup backup = this.MainFormSelectedBackup();
            if (backup == null)
            {
                return;
            }

            if (!Program.Settings.DisableRemoveBackupMessage)
            {
                if (MessageBox.Show(this, "Remove the backup \"" + backup.Name + "\"?\nFiles already backed up are not deleted.",
                    Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            this.mEngine.Alerts.RemoveAllAlerts(backup);
            this.mEngine.CobaltFile.RemoveBackup(backup);
            this.MainFormRefreshBackupList(this, EventArgs.Empty);
        }

        private void toolBackupNow_Click(object sender, EventArgs e)
        {
            CobaltLibrary.Backup backup = this.MainFormSelectedBackup();
            if (backup == null)
            {
                return;
            }

            StartBackupResult result = this.mEngine.StartBackup(backup);
            if (result != StartBackupResult.Success)
            {
                MessageBox.Show(this, "The backup \"" + backup.Name + "\" did not start: " + TalveRa.Tools.AddSpacesToEnum(result) + ".",
                    Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void toolStopBackup_Click(object sender, EventArgs e)
        {
            this.mEngine.StopBackup();
        }

        private void toolAlerts_Click(object sender, EventArgs e)
        {
            CobaltAlertsForm f = new CobaltAlertsForm();
            f.ShowDialog(this);
            f.Dispose();
        }

        private void toolImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog f = new OpenFileDialog();
            f.Title = "Import Cobalt Configuration";
            f.Filter = "Cobalt Configuration (*.xml)|*.xml|All Files (*.*)|*.*";
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                this.mEngine.Import(f.FileName);
                this.MainFormRefreshBackupList(this, EventArgs.Empty);
            }
            f.Dispose();
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog f = new SaveFileDialog();
            f.Title = "Export Cobalt Configuration";
            f.Filter = "Cobalt Configuration (*.xml)|*.xml|All Files (*.*)|*.*";
            if (f.ShowDialog(this) == DialogResult.OK && !this.mEngine.Export(f.FileName))
            {
                MessageBox.Show(this, "Failed to export the configuration to \"" + f.FileName + "\".",
                    Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            f.Dispose();
        }

        private void toolActivate_Click(object sender, EventArgs e)
        {
            //  no second activation window from the monitor while this one is open.
            Program.TrialActivation.EnableMonitoring = false;
            bool resume = Program.ShowActivation(this);
            Program.TrialActivation.EnableMonitoring = true;

            if (!resume)
            {
                this.Close();
                return;
            }
            this.MainFormAutoTitle();
        }

        private void toolExit_Click(object sender, EventArgs e)
        {
            if (Program.Settings.AskToExit)
            {
                if (MessageBox.Show(this, "Exit Cobalt Backup? Scheduled backups do not run while it is closed.",
                    Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }
            this.Close();
        }

        #endregion
    }
}
