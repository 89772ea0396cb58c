using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cobalt;
using CobaltLibrary;

namespace Cobalt
{
	public class CobaltAlertsForm : Form
	{
		CobaltLibrary.Engine Engine = Program.CobaltEngine;
		Alerts Alerts = Program.CobaltEngine.Alerts;

	#region "Windows Form Designer generated code "
		private IContainer components;

		public CobaltAlertsForm()
		{
			InitializeComponent();

			// Let's see if we're in test mode, and make test controls visible
			 if (Program.TestModeEnabled) {
			 	toolAddTestAlert.Visible = true;
				toolTestSeparator.Visible = true;
			 } else {
			 	toolAddTestAlert.Visible = false;
				toolTestSeparator.Visible = false;
			 }

			 // Add the databound list of alerts
			alertBindingSource.DataSource = Alerts.AlertList;
			dataRepeater.DataSource = alertBindingSource;

		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()] private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CobaltAlertsForm));
			this.toolStripAlerts = new System.Windows.Forms.ToolStrip();
			this.toolRemoveAll = new System.Windows.Forms.ToolStripButton();
			this.toolTestSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.toolAddTestAlert = new System.Windows.Forms.ToolStripButton();
			this.dataRepeater = new Microsoft.VisualBasic.PowerPacks.DataRepeater();
			this.cmenuAlerts = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmenuAlertsFix = new System.Windows.Forms.ToolStripMenuItem();
			this.cmenuAlertsRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.cmenuAlertsRemoveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.labelAlertTitle = new System.Windows.Forms.Label();
			this.alertBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tableRight = new System.Windows.Forms.TableLayoutPanel();
			this.labelTimeStamp = new System.Windows.Forms.Label();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonFix = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.pictureAlertIcon = new System.Windows.Forms.PictureBox();
			this.labelAlertDescription = new System.Windows.Forms.Label();
			this.toolClose = new System.Windows.Forms.ToolStripButton();
			this.toolStripAlerts.SuspendLayout();
			this.dataRepeater.ItemTemplate.SuspendLayout();
			this.dataRepeater.SuspendLayout();
			this.cmenuAlerts.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this.alertBindingSource).BeginInit();
			this.tableRight.SuspendLayout();
			this.panelButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) this.pictureAlertIcon).BeginInit();
			this.SuspendLayout();
			//
			//toolStripAlerts
			//
			this.toolStripAlerts.BackgroundImage = Cobalt.Properties.Resources.GRADIENT_GRAY_VERTICLE;
			this.toolStripAlerts.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.toolStripAlerts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolRemoveAll,
				this.toolClose,
				this.toolTestSeparator,
				this.toolAddTestAlert
			});
			this.toolStripAlerts.Location = new System.Drawing.Point(0, 0);
			this.toolStripAlerts.Name = "toolStripAlerts";
			this.toolStripAlerts.Size = new System.Drawing.Size(599, 54);
			this.toolStripAlerts.TabIndex = 22;
			this.toolStripAlerts.Text = "toolstripAlerts";
			//
			//toolRemoveAll
			//
			this.toolRemoveAll.AutoSize = false;
			this.toolRemoveAll.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.toolRemoveAll.Image = Cobalt.Properties.Resources.TOOL_BACKUPDELETE;
			this.toolRemoveAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolRemoveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolRemoveAll.Name = "toolRemoveAll";
			this.toolRemoveAll.Size = new System.Drawing.Size(58, 51);
			this.toolRemoveAll.Text = "&Remove All";
			this.toolRemoveAll.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
			this.toolRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolRemoveAll.ToolTipText = "Remove All Alerts from List...";
			this.toolRemoveAll.Click += new System.EventHandler(this.toolRemoveAll_Click);
			//
			//toolTestSeperator
			//
			this.toolTestSeparator.Name = "toolTestSeperator";
			this.toolTestSeparator.Size = new System.Drawing.Size(6, 54);
			//
			//toolAddTestAlert
			//
			this.toolAddTestAlert.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.toolAddTestAlert.Image = Cobalt.Properties.Resources.TOOL_ADDFOLDER;
			this.toolAddTestAlert.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolAddTestAlert.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolAddTestAlert.Name = "toolAddTestAlert";
			this.toolAddTestAlert.Size = new System.Drawing.Size(70, 51);
			this.toolAddTestAlert.Text = "Add Test Alert";
			this.toolAddTestAlert.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolAddTestAlert.Click += new System.EventHandler(this.toolAddTestAlert_Click);
			//
			//dataRepeater
			//
			this.dataRepeater.ContextMenuStrip = this.cmenuAlerts;
			this.dataRepeater.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataRepeater.ItemHeaderVisible = false;
			//
			//dataRepeater_Container
			//
			this.dataRepeater.ItemTemplate.Controls.Add(this.labelAlertTitle);
			this.dataRepeater.ItemTemplate.Controls.Add(this.tableRight);
			this.dataRepeater.ItemTemplate.Controls.Add(this.pictureAlertIcon);
			this.dataRepeater.ItemTemplate.Controls.Add(this.labelAlertDescription);
			this.dataRepeater.ItemTemplate.DataBindings.Add(new Binding("Tag", alertBindingSource, "Backup", true));
			this.dataRepeater.ItemTemplate.Size = new System.Drawing.Size(591, 64);
			this.dataRepeater.Location = new System.Drawing.Point(0, 54);
			this.dataRepeater.Name = "dataRepeater";
			this.dataRepeater.Size = new System.Drawing.Size(599, 313);
			this.dataRepeater.TabIndex = 23;
			this.dataRepeater.Text = "dataRepeater";
			this.dataRepeater.DrawItem += new Microsoft.VisualBasic.PowerPacks.DataRepeaterItemEventHandler(this.dataRepeater_DrawItem);
			//
			//cmenuAlerts
			//
			this.cmenuAlerts.BackColor = System.Drawing.Color.White;
			this.cmenuAlerts.BackgroundImage = Cobalt.Properties.Resources.MENUBACKGROUND;
			this.cmenuAlerts.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cmenuAlerts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmenuAlertsFix,
				this.cmenuAlertsRemove,
				this.toolStripSeparator2,
				this.cmenuAlertsRemoveAll
			});
			this.cmenuAlerts.Name = "cmenuAlerts";
			this.cmenuAlerts.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.cmenuAlerts.ShowCheckMargin = true;
			this.cmenuAlerts.Size = new System.Drawing.Size(208, 76);
			this.cmenuAlerts.Opening += new System.ComponentModel.CancelEventHandler(this.cmenuAlerts_Opening);
			//
			//cmenuAlertsFix
			//
			this.cmenuAlertsFix.Image = Cobalt.Properties.Resources.MENU_EDIT;
			this.cmenuAlertsFix.Name = "cmenuAlertsFix";
			this.cmenuAlertsFix.ShortcutKeys = ((Keys) (Keys.Control | Keys.F));
			this.cmenuAlertsFix.Size = new System.Drawing.Size(207, 22);
			this.cmenuAlertsFix.Text = "&Fix";
			this.cmenuAlertsFix.Click += new System.EventHandler(this.buttonFix_Click);
			//
			//cmenuAlertsRemove
			//
			this.cmenuAlertsRemove.Image = Cobalt.Properties.Resources.TOOL_DELETE_SM;
			this.cmenuAlertsRemove.Name = "cmenuAlertsRemove";
			this.cmenuAlertsRemove.ShortcutKeys = Keys.Delete;
			this.cmenuAlertsRemove.Size = new System.Drawing.Size(207, 22);
			this.cmenuAlertsRemove.Text = "&Remove";
			this.cmenuAlertsRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			//
			//toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(204, 6);
			//
			//cmenuAlertsRemoveAll
			//
			this.cmenuAlertsRemoveAll.Image = Cobalt.Properties.Resources.TOOL_BACKUPDELETE;
			this.cmenuAlertsRemoveAll.Name = "cmenuAlertsRemoveAll";
			this.cmenuAlertsRemoveAll.ShortcutKeys = ((Keys) (Keys.Control | Keys.Delete));
			this.cmenuAlertsRemoveAll.Size = new System.Drawing.Size(207, 22);
			this.cmenuAlertsRemoveAll.Text = "Remove &All";
			this.cmenuAlertsRemoveAll.Click += new System.EventHandler(this.toolRemoveAll_Click);
			//
			//labelAlertTitle
			//
			this.labelAlertTitle.AutoSize = true;
			this.labelAlertTitle.BackColor = System.Drawing.Color.Transparent;
			this.labelAlertTitle.DataBindings.Add(new Binding("Text", alertBindingSource, "Title", true));
			this.labelAlertTitle.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.labelAlertTitle.ForeColor = System.Drawing.Color.MediumPurple;
			this.labelAlertTitle.Location = new System.Drawing.Point(37, 8);
			this.labelAlertTitle.Name = "labelAlertTitle";
			this.labelAlertTitle.Size = new System.Drawing.Size(57, 11);
			this.labelAlertTitle.TabIndex = 5;
			this.labelAlertTitle.Text = "Alert Title";
			//
			//alertBindingSource
			//
			this.alertBindingSource.DataSource = typeof(CobaltLibrary.Types.Alert);
			//
			//tableRight
			//
			this.tableRight.ColumnCount = 1;
			this.tableRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			this.tableRight.Controls.Add(this.labelTimeStamp, 0, 0);
			this.tableRight.Controls.Add(this.panelButtons, 0, 1);
			this.tableRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.tableRight.Location = new System.Drawing.Point(322, 0);
			this.tableRight.Name = "tableRight";
			this.tableRight.RowCount = 2;
			this.tableRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.0f));
			this.tableRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40.0f));
			this.tableRight.Size = new System.Drawing.Size(265, 59);
			this.tableRight.TabIndex = 4;
			//
			//labelTimeStamp
			//
			this.labelTimeStamp.DataBindings.Add(new Binding("Text", alertBindingSource, "TimeString", true));
			this.labelTimeStamp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelTimeStamp.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.labelTimeStamp.ForeColor = System.Drawing.Color.Gray;
			this.labelTimeStamp.Location = new System.Drawing.Point(3, 0);
			this.labelTimeStamp.Name = "labelTimeStamp";
			this.labelTimeStamp.Size = new System.Drawing.Size(259, 19);
			this.labelTimeStamp.TabIndex = 3;
			this.labelTimeStamp.Text = "XX:XX:XX AM";
			this.labelTimeStamp.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			//panelButtons
			//
			this.panelButtons.Controls.Add(this.buttonFix);
			this.panelButtons.Controls.Add(this.buttonRemove);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelButtons.Location = new System.Drawing.Point(0, 19);
			this.panelButtons.Margin = new System.Windows.Forms.Padding(0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(265, 40);
			this.panelButtons.TabIndex = 4;
			//
			//buttonFix
			//
			this.buttonFix.DataBindings.Add(new Binding("Enabled", alertBindingSource, "Fixable", true, DataSourceUpdateMode.OnPropertyChanged));
			this.buttonFix.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFix.Location = new System.Drawing.Point(120, 17);
			this.buttonFix.Name = "buttonFix";
			this.buttonFix.Size = new System.Drawing.Size(72, 23);
			this.buttonFix.TabIndex = 3;
			this.buttonFix.Text = "&Fix";
			this.buttonFix.UseVisualStyleBackColor = true;
			this.buttonFix.Click += new System.EventHandler(this.buttonFix_Click);
			//
			//buttonRemove
			//
			this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonRemove.Location = new System.Drawing.Point(193, 17);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(72, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			//
			//pictureAlertIcon
			//
			this.pictureAlertIcon.Image = Cobalt.Properties.Resources.TOOL_ALERTS;
			this.pictureAlertIcon.Location = new System.Drawing.Point(-2, 8);
			this.pictureAlertIcon.Name = "pictureAlertIcon";
			this.pictureAlertIcon.Size = new System.Drawing.Size(32, 32);
			this.pictureAlertIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureAlertIcon.TabIndex = 3;
			this.pictureAlertIcon.TabStop = false;
			//
			//labelAlertDescription
			//
			this.labelAlertDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelAlertDescription.DataBindings.Add(new Binding("Text", alertBindingSource, "Description", true));
			this.labelAlertDescription.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.labelAlertDescription.Location = new System.Drawing.Point(36, 19);
			this.labelAlertDescription.Name = "labelAlertDescription";
			this.labelAlertDescription.Size = new System.Drawing.Size(280, 43);
			this.labelAlertDescription.TabIndex = 1;
			this.labelAlertDescription.Text = "Description of Alert and how to fix problems associated with this alert.";
			//
			//toolClose
			//
			this.toolClose.AutoSize = false;
			this.toolClose.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(0));
			this.toolClose.Image = Cobalt.Properties.Resources.TOOL_DELETE;
			this.toolClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolClose.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolClose.Name = "toolClose";
			this.toolClose.Size = new System.Drawing.Size(58, 51);
			this.toolClose.Text = "&Close";
			this.toolClose.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
			this.toolClose.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolClose.ToolTipText = "Close Alerts";
			this.toolClose.Click += new System.EventHandler(this.toolClose_Click);
			//
			//CobaltAlertsForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(599, 367);
			this.Controls.Add(this.dataRepeater);
			this.Controls.Add(this.toolStripAlerts);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(614, 247);
			this.Name = "CobaltAlertsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Cobalt Alerts";
			this.Load += new System.EventHandler(this.CobaltAlertsForm_Load);
			this.toolStripAlerts.ResumeLayout(false);
			this.toolStripAlerts.PerformLayout();
			this.dataRepeater.ItemTemplate.ResumeLayout(false);
			this.dataRepeater.ItemTemplate.PerformLayout();
			this.dataRepeater.ResumeLayout(false);
			this.cmenuAlerts.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) this.alertBindingSource).EndInit();
			this.tableRight.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) this.pictureAlertIcon).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.ToolStrip toolStripAlerts;
		private System.Windows.Forms.ToolStripButton toolRemoveAll;
		private Microsoft.VisualBasic.PowerPacks.DataRepeater dataRepeater;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Label labelAlertDescription;
		private System.Windows.Forms.PictureBox pictureAlertIcon;
		private System.Windows.Forms.ToolStripSeparator toolTestSeparator;
		private System.Windows.Forms.ToolStripButton toolAddTestAlert;
		private System.Windows.Forms.BindingSource alertBindingSource;
		private System.Windows.Forms.Label labelTimeStamp;
		private System.Windows.Forms.TableLayoutPanel tableRight;
		private System.Windows.Forms.Label labelAlertTitle;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button buttonFix;
		private System.Windows.Forms.ContextMenuStrip cmenuAlerts;
		private System.Windows.Forms.ToolStripMenuItem cmenuAlertsFix;
		private System.Windows.Forms.ToolStripMenuItem cmenuAlertsRemove;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem cmenuAlertsRemoveAll;
		private System.Windows.Forms.ToolStripButton toolClose;
	#endregion

		#region " Control Events "

			private void toolRemoveAll_Click(System.Object sender, System.EventArgs e)
			{
				Alerts.RemoveAllAlerts();
			}

			private void buttonRemove_Click(System.Object sender, System.EventArgs e)
			{
			if (dataRepeater.CurrentItem != null) {
					Alerts.RemoveAlert(Engine.Alerts.AlertList[dataRepeater.CurrentItemIndex]);
				}
			}

			private void dataRepeater_DrawItem(System.Object sender, Microsoft.VisualBasic.PowerPacks.DataRepeaterItemEventArgs e)
			{
				if (object.ReferenceEquals(e.DataRepeaterItem, dataRepeater.CurrentItem)) {
					e.DataRepeaterItem.BackColor = Color.GhostWhite;
				} else {
					e.DataRepeaterItem.BackColor = Color.White;
				}

				if ((e.DataRepeaterItem.Tag == null)) {
					e.DataRepeaterItem.Controls["tableRight"].Controls["panelButtons"].Controls["buttonFix"].Enabled = false;
				}
				
			}

			private void toolAddTestAlert_Click(System.Object sender, System.EventArgs e)
			{
				Alerts.NewAlert(null, CobaltLibrary.Types.AlertType.TestAlert);
			}

			private void buttonFix_Click(System.Object sender, System.EventArgs e)
			{
				if ((dataRepeater.CurrentItem != null)) {
					Backup backup = (Backup)dataRepeater.CurrentItem.Tag;
					if ((backup != null)) {
						backup.ScheduledTime = System.DateTime.Now;
						if (backup.Disable) {
							backup.Disable = false;
						}
						Alerts.RemoveAlert(Engine.Alerts.AlertList[dataRepeater.CurrentItemIndex]);
					}
				}
			}

			private void cmenuAlerts_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e)
			{
				if ((dataRepeater.CurrentItem == null)) {
					cmenuAlertsFix.Enabled = false;
					cmenuAlertsRemove.Enabled = false;
				} else {
					cmenuAlertsFix.Enabled = true;
					cmenuAlertsRemove.Enabled = true;
				}

				if (dataRepeater.ItemCount > 0) {
					cmenuAlertsRemoveAll.Enabled = true;
				} else {
					cmenuAlertsRemoveAll.Enabled = false;
				}
			}

			private void CobaltAlertsForm_Load(System.Object sender, System.EventArgs e)
			{

			}

			private void toolClose_Click(System.Object sender, System.EventArgs e)
			{
				this.Close();
			}
		#endregion
	}

}
