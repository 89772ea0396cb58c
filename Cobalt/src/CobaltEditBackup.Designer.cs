using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace Cobalt
{
    partial class CobaltEditBackup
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CobaltEditBackup));
            this.splitEdit = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tabEdit = new System.Windows.Forms.TabControl();
            this.tabSetup = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkAutoUpdatePathUsingSerial = new System.Windows.Forms.CheckBox();
            this.textBackupLocation = new System.Windows.Forms.TextBox();
            this.checkIncrementalBackup = new System.Windows.Forms.CheckBox();
            this.linkBrowseFolder = new System.Windows.Forms.LinkLabel();
            this.label14 = new System.Windows.Forms.Label();
            this.linkBrowseDrive = new System.Windows.Forms.LinkLabel();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.checkExcludeFiles = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkIncludeFiles = new System.Windows.Forms.CheckBox();
            this.textExcludeFiles = new System.Windows.Forms.TextBox();
            this.textIncludeFiles = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.datepickerStart = new System.Windows.Forms.DateTimePicker();
            this.checkFriday = new System.Windows.Forms.CheckBox();
            this.checkSaturday = new System.Windows.Forms.CheckBox();
            this.checkSunday = new System.Windows.Forms.CheckBox();
            this.checkTuesday = new System.Windows.Forms.CheckBox();
            this.checkWednesday = new System.Windows.Forms.CheckBox();
            this.checkThursday = new System.Windows.Forms.CheckBox();
            this.checkMonday = new System.Windows.Forms.CheckBox();
            this.comboInterval = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboTimeSuffix = new System.Windows.Forms.ComboBox();
            this.comboMinute = new System.Windows.Forms.ComboBox();
            this.comboHour = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.tabItems = new System.Windows.Forms.TabPage();
            this.toolcontainerItems = new System.Windows.Forms.ToolStripContainer();
            this.listBackupItems = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnType = new System.Windows.Forms.ColumnHeader();
            this.columnLocation = new System.Windows.Forms.ColumnHeader();
            this.cmenustripItems = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmenuAddFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cmenuAddDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddPictures = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddMusic = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddVideos = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddFavorites = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddDesktop = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuAddOutlook = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cmenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.cmenuUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmenuDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolMain = new System.Windows.Forms.ToolStrip();
            this.toolAddFolder = new System.Windows.Forms.ToolStripButton();
            this.toolRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolAddDocuments = new System.Windows.Forms.ToolStripButton();
            this.toolAddPictures = new System.Windows.Forms.ToolStripButton();
            this.toolAddMusic = new System.Windows.Forms.ToolStripButton();
            this.toolAddVideo = new System.Windows.Forms.ToolStripButton();
            this.toolAddFavorites = new System.Windows.Forms.ToolStripButton();
            this.toolAddDesktop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolAddOutlook = new System.Windows.Forms.ToolStripButton();
            this.toolAddOutlookExpress = new System.Windows.Forms.ToolStripButton();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.checkDisableBackup = new System.Windows.Forms.CheckBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.PictureBox pictureBox2 = new System.Windows.Forms.PictureBox();
            System.Windows.Forms.PictureBox pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            this.splitEdit.Panel1.SuspendLayout();
            this.splitEdit.Panel2.SuspendLayout();
            this.splitEdit.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabEdit.SuspendLayout();
            this.tabSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabItems.SuspendLayout();
            this.toolcontainerItems.ContentPanel.SuspendLayout();
            this.toolcontainerItems.TopToolStripPanel.SuspendLayout();
            this.toolcontainerItems.SuspendLayout();
            this.cmenustripItems.SuspendLayout();
            this.toolMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            pictureBox2.BackColor = System.Drawing.Color.Transparent;
            pictureBox2.Image = global::Cobalt.Properties.Resources.CLOCK;
            pictureBox2.Location = new System.Drawing.Point(658, 123);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(70, 69);
            pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox2.TabIndex = 54;
            pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            pictureBox3.BackColor = System.Drawing.Color.Transparent;
            pictureBox3.Image = global::Cobalt.Properties.Resources.TOOL_BACKUPEDIT;
            pictureBox3.Location = new System.Drawing.Point(683, 16);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(32, 32);
            pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox3.TabIndex = 3;
            pictureBox3.TabStop = false;
            // 
            // splitEdit
            // 
            this.splitEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitEdit.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitEdit.IsSplitterFixed = true;
            this.splitEdit.Location = new System.Drawing.Point(0, 0);
            this.splitEdit.Margin = new System.Windows.Forms.Padding(0);
            this.splitEdit.Name = "splitEdit";
            this.splitEdit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitEdit.Panel1
            // 
            this.splitEdit.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitEdit.Panel2
            // 
            this.splitEdit.Panel2.BackgroundImage = global::Cobalt.Properties.Resources.GRADIENT_GRAY_VERTICLE;
            this.splitEdit.Panel2.Controls.Add(this.buttonCancel);
            this.splitEdit.Panel2.Controls.Add(this.buttonSave);
            this.splitEdit.Panel2.Controls.Add(this.checkDisableBackup);
            this.splitEdit.Size = new System.Drawing.Size(738, 558);
            this.splitEdit.SplitterDistance = 532;
            this.splitEdit.SplitterWidth = 1;
            this.splitEdit.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(pictureBox3);
            this.splitContainer1.Panel1.Controls.Add(this.label9);
            this.splitContainer1.Panel1.Controls.Add(this.label8);
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabEdit);
            this.splitContainer1.Size = new System.Drawing.Size(738, 532);
            this.splitContainer1.SplitterDistance = 70;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(508, 35);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(164, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Select Folders && Scheduling";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(564, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(108, 16);
            this.label8.TabIndex = 1;
            this.label8.Text = "Backup Editor";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::Cobalt.Properties.Resources.DIALOGLOGO;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(777, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // tabEdit
            // 
            this.tabEdit.Controls.Add(this.tabSetup);
            this.tabEdit.Controls.Add(this.tabItems);
            this.tabEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabEdit.ImageList = this.imageList;
            this.tabEdit.Location = new System.Drawing.Point(0, 0);
            this.tabEdit.Margin = new System.Windows.Forms.Padding(0);
            this.tabEdit.Name = "tabEdit";
            this.tabEdit.Padding = new System.Drawing.Point(20, 3);
            this.tabEdit.SelectedIndex = 0;
            this.tabEdit.Size = new System.Drawing.Size(738, 461);
            this.tabEdit.TabIndex = 0;
            // 
            // tabSetup
            // 
            this.tabSetup.BackColor = System.Drawing.Color.White;
            this.tabSetup.Controls.Add(this.label16);
            this.tabSetup.Controls.Add(pictureBox2);
            this.tabSetup.Controls.Add(this.label4);
            this.tabSetup.Controls.Add(this.checkAutoUpdatePathUsingSerial);
            this.tabSetup.Controls.Add(this.textBackupLocation);
            this.tabSetup.Controls.Add(this.checkIncrementalBackup);
            this.tabSetup.Controls.Add(this.linkBrowseFolder);
            this.tabSetup.Controls.Add(this.label14);
            this.tabSetup.Controls.Add(this.linkBrowseDrive);
            this.tabSetup.Controls.Add(this.label15);
            this.tabSetup.Controls.Add(this.label13);
            this.tabSetup.Controls.Add(this.label12);
            this.tabSetup.Controls.Add(this.label10);
            this.tabSetup.Controls.Add(this.checkExcludeFiles);
            this.tabSetup.Controls.Add(this.label6);
            this.tabSetup.Controls.Add(this.checkIncludeFiles);
            this.tabSetup.Controls.Add(this.textExcludeFiles);
            this.tabSetup.Controls.Add(this.textIncludeFiles);
            this.tabSetup.Controls.Add(this.label11);
            this.tabSetup.Controls.Add(this.datepickerStart);
            this.tabSetup.Controls.Add(this.checkFriday);
            this.tabSetup.Controls.Add(this.checkSaturday);
            this.tabSetup.Controls.Add(this.checkSunday);
            this.tabSetup.Controls.Add(this.checkTuesday);
            this.tabSetup.Controls.Add(this.checkWednesday);
            this.tabSetup.Controls.Add(this.checkThursday);
            this.tabSetup.Controls.Add(this.checkMonday);
            this.tabSetup.Controls.Add(this.comboInterval);
            this.tabSetup.Controls.Add(this.label7);
            this.tabSetup.Controls.Add(this.label5);
            this.tabSetup.Controls.Add(this.textDescription);
            this.tabSetup.Controls.Add(this.label3);
            this.tabSetup.Controls.Add(this.textName);
            this.tabSetup.Controls.Add(this.label2);
            this.tabSetup.Controls.Add(this.comboTimeSuffix);
            this.tabSetup.Controls.Add(this.comboMinute);
            this.tabSetup.Controls.Add(this.comboHour);
            this.tabSetup.Controls.Add(this.label1);
            this.tabSetup.Controls.Add(this.pictureBox4);
            this.tabSetup.ImageKey = "TOOL";
            this.tabSetup.Location = new System.Drawing.Point(4, 23);
            this.tabSetup.Margin = new System.Windows.Forms.Padding(0);
            this.tabSetup.Name = "tabSetup";
            this.tabSetup.Size = new System.Drawing.Size(730, 434);
            this.tabSetup.TabIndex = 0;
            this.tabSetup.Text = "Backup Configuration";
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(385, 370);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(249, 57);
            this.label16.TabIndex = 55;
            this.label16.Text = "Note: The location for your backup cannot be a CD or DVD drive. Optical disc burn" +
    "ing is not supported by this application. Flash Drives may be one of the most r" +
    "eliable means to save your data.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(385, 291);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(91, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "Backup Location:";
            // 
            // checkAutoUpdatePathUsingSerial
            // 
            this.checkAutoUpdatePathUsingSerial.AutoSize = true;
            this.checkAutoUpdatePathUsingSerial.BackColor = System.Drawing.Color.Transparent;
            this.checkAutoUpdatePathUsingSerial.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkAutoUpdatePathUsingSerial.ForeColor = System.Drawing.Color.Black;
            this.checkAutoUpdatePathUsingSerial.Location = new System.Drawing.Point(387, 329);
            this.checkAutoUpdatePathUsingSerial.Name = "checkAutoUpdatePathUsingSerial";
            this.checkAutoUpdatePathUsingSerial.Size = new System.Drawing.Size(258, 17);
            this.checkAutoUpdatePathUsingSerial.TabIndex = 53;
            this.checkAutoUpdatePathUsingSerial.Text = "&Use This Drive Even if The Drive Letter changes.";
            this.checkAutoUpdatePathUsingSerial.UseVisualStyleBackColor = false;
            // 
            // textBackupLocation
            // 
            this.textBackupLocation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBackupLocation.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystemDirectories;
            this.textBackupLocation.BackColor = System.Drawing.Color.MediumSlateBlue;
            this.textBackupLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBackupLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBackupLocation.ForeColor = System.Drawing.Color.White;
            this.textBackupLocation.Location = new System.Drawing.Point(387, 305);
            this.textBackupLocation.Name = "textBackupLocation";
            this.textBackupLocation.Size = new System.Drawing.Size(323, 20);
            this.textBackupLocation.TabIndex = 18;
            this.textBackupLocation.Text = "C:\\Cobalt Backup\\Test";
            // 
            // checkIncrementalBackup
            // 
            this.checkIncrementalBackup.AutoSize = true;
            this.checkIncrementalBackup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkIncrementalBackup.Location = new System.Drawing.Point(11, 410);
            this.checkIncrementalBackup.Name = "checkIncrementalBackup";
            this.checkIncrementalBackup.Size = new System.Drawing.Size(155, 17);
            this.checkIncrementalBackup.TabIndex = 52;
            this.checkIncrementalBackup.Text = "Enable &Incremental Backup";
            this.checkIncrementalBackup.UseVisualStyleBackColor = true;
            // 
            // linkBrowseFolder
            // 
            this.linkBrowseFolder.ActiveLinkColor = System.Drawing.Color.SlateBlue;
            this.linkBrowseFolder.AutoSize = true;
            this.linkBrowseFolder.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkBrowseFolder.LinkColor = System.Drawing.Color.MediumSlateBlue;
            this.linkBrowseFolder.Location = new System.Drawing.Point(385, 349);
            this.linkBrowseFolder.Name = "linkBrowseFolder";
            this.linkBrowseFolder.Size = new System.Drawing.Size(79, 11);
            this.linkBrowseFolder.TabIndex = 46;
            this.linkBrowseFolder.TabStop = true;
            this.linkBrowseFolder.Text = "Browse for Folder";
            this.linkBrowseFolder.VisitedLinkColor = System.Drawing.Color.MediumSlateBlue;
            this.linkBrowseFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBrowseFolder_LinkClicked);
            // 
            // label14
            // 
            this.label14.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(9, 384);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(341, 23);
            this.label14.TabIndex = 51;
            this.label14.Text = "Only files that have changed since last backup will be copied. Any files that hav" +
    "e not changed are ignored. This will result in much faster backups.";
            // 
            // linkBrowseDrive
            // 
            this.linkBrowseDrive.ActiveLinkColor = System.Drawing.Color.SlateBlue;
            this.linkBrowseDrive.AutoSize = true;
            this.linkBrowseDrive.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkBrowseDrive.LinkColor = System.Drawing.Color.MediumSlateBlue;
            this.linkBrowseDrive.Location = new System.Drawing.Point(470, 349);
            this.linkBrowseDrive.Name = "linkBrowseDrive";
            this.linkBrowseDrive.Size = new System.Drawing.Size(101, 11);
            this.linkBrowseDrive.TabIndex = 49;
            this.linkBrowseDrive.TabStop = true;
            this.linkBrowseDrive.Text = "Browse for Flash Drive";
            this.linkBrowseDrive.VisitedLinkColor = System.Drawing.Color.MediumSlateBlue;
            this.linkBrowseDrive.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBrowseDrive_LinkClicked);
            // 
            // label15
            // 
            this.label15.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(9, 370);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(300, 12);
            this.label15.TabIndex = 50;
            this.label15.Text = "Incremental Backup:";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(385, 85);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(300, 12);
            this.label13.TabIndex = 48;
            this.label13.Text = "Days of the week for a weekly backup:";
            // 
            // label12
            // 
            this.label12.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(386, 202);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(341, 23);
            this.label12.TabIndex = 47;
            this.label12.Text = "Backup will start for the first time on this date && time. The day of the month, " +
    "hour, and minute will also relate to the interval of this backup as selected abo" +
    "ve.";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(9, 292);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(254, 11);
            this.label10.TabIndex = 45;
            this.label10.Text = "File extensions seperated by spaces that should be excluded.";
            // 
            // checkExcludeFiles
            // 
            this.checkExcludeFiles.AutoSize = true;
            this.checkExcludeFiles.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkExcludeFiles.Location = new System.Drawing.Point(11, 278);
            this.checkExcludeFiles.Name = "checkExcludeFiles";
            this.checkExcludeFiles.Size = new System.Drawing.Size(119, 16);
            this.checkExcludeFiles.TabIndex = 44;
            this.checkExcludeFiles.Text = "Exclude File Types:";
            this.checkExcludeFiles.UseVisualStyleBackColor = true;
            this.checkExcludeFiles.CheckedChanged += new System.EventHandler(this.checkExcludeFiles_CheckedChanged);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(9, 202);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(341, 23);
            this.label6.TabIndex = 43;
            this.label6.Text = "File extensions seperated by spaces that should be included. All other files will" +
    " be ignored.";
            // 
            // checkIncludeFiles
            // 
            this.checkIncludeFiles.AutoSize = true;
            this.checkIncludeFiles.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkIncludeFiles.Location = new System.Drawing.Point(10, 188);
            this.checkIncludeFiles.Name = "checkIncludeFiles";
            this.checkIncludeFiles.Size = new System.Drawing.Size(118, 16);
            this.checkIncludeFiles.TabIndex = 42;
            this.checkIncludeFiles.Text = "Include File Types:";
            this.checkIncludeFiles.UseVisualStyleBackColor = true;
            this.checkIncludeFiles.CheckedChanged += new System.EventHandler(this.checkIncludeFiles_CheckedChanged);
            // 
            // textExcludeFiles
            // 
            this.textExcludeFiles.Location = new System.Drawing.Point(11, 306);
            this.textExcludeFiles.Multiline = true;
            this.textExcludeFiles.Name = "textExcludeFiles";
            this.textExcludeFiles.Size = new System.Drawing.Size(356, 48);
            this.textExcludeFiles.TabIndex = 41;
            // 
            // textIncludeFiles
            // 
            this.textIncludeFiles.Location = new System.Drawing.Point(10, 226);
            this.textIncludeFiles.Multiline = true;
            this.textIncludeFiles.Name = "textIncludeFiles";
            this.textIncludeFiles.Size = new System.Drawing.Size(356, 48);
            this.textIncludeFiles.TabIndex = 40;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(386, 188);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(248, 12);
            this.label11.TabIndex = 39;
            this.label11.Text = "Start Date:";
            // 
            // datepickerStart
            // 
            this.datepickerStart.Location = new System.Drawing.Point(388, 226);
            this.datepickerStart.Name = "datepickerStart";
            this.datepickerStart.Size = new System.Drawing.Size(323, 20);
            this.datepickerStart.TabIndex = 38;
            // 
            // checkFriday
            // 
            this.checkFriday.AutoSize = true;
            this.checkFriday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkFriday.Location = new System.Drawing.Point(387, 123);
            this.checkFriday.Name = "checkFriday";
            this.checkFriday.Size = new System.Drawing.Size(56, 17);
            this.checkFriday.TabIndex = 37;
            this.checkFriday.Text = "Friday";
            this.checkFriday.UseVisualStyleBackColor = true;
            // 
            // checkSaturday
            // 
            this.checkSaturday.AutoSize = true;
            this.checkSaturday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkSaturday.Location = new System.Drawing.Point(473, 123);
            this.checkSaturday.Name = "checkSaturday";
            this.checkSaturday.Size = new System.Drawing.Size(70, 17);
            this.checkSaturday.TabIndex = 36;
            this.checkSaturday.Text = "Saturday";
            this.checkSaturday.UseVisualStyleBackColor = true;
            // 
            // checkSunday
            // 
            this.checkSunday.AutoSize = true;
            this.checkSunday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkSunday.Location = new System.Drawing.Point(557, 123);
            this.checkSunday.Name = "checkSunday";
            this.checkSunday.Size = new System.Drawing.Size(62, 17);
            this.checkSunday.TabIndex = 35;
            this.checkSunday.Text = "Sunday";
            this.checkSunday.UseVisualStyleBackColor = true;
            // 
            // checkTuesday
            // 
            this.checkTuesday.AutoSize = true;
            this.checkTuesday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkTuesday.Location = new System.Drawing.Point(473, 100);
            this.checkTuesday.Name = "checkTuesday";
            this.checkTuesday.Size = new System.Drawing.Size(67, 17);
            this.checkTuesday.TabIndex = 34;
            this.checkTuesday.Text = "Tuesday";
            this.checkTuesday.UseVisualStyleBackColor = true;
            // 
            // checkWednesday
            // 
            this.checkWednesday.AutoSize = true;
            this.checkWednesday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkWednesday.Location = new System.Drawing.Point(557, 100);
            this.checkWednesday.Name = "checkWednesday";
            this.checkWednesday.Size = new System.Drawing.Size(83, 17);
            this.checkWednesday.TabIndex = 33;
            this.checkWednesday.Text = "Wednesday";
            this.checkWednesday.UseVisualStyleBackColor = true;
            // 
            // checkThursday
            // 
            this.checkThursday.AutoSize = true;
            this.checkThursday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkThursday.Location = new System.Drawing.Point(640, 100);
            this.checkThursday.Name = "checkThursday";
            this.checkThursday.Size = new System.Drawing.Size(71, 17);
            this.checkThursday.TabIndex = 32;
            this.checkThursday.Text = "Thursday";
            this.checkThursday.UseVisualStyleBackColor = true;
            // 
            // checkMonday
            // 
            this.checkMonday.AutoSize = true;
            this.checkMonday.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkMonday.Location = new System.Drawing.Point(387, 100);
            this.checkMonday.Name = "checkMonday";
            this.checkMonday.Size = new System.Drawing.Size(64, 17);
            this.checkMonday.TabIndex = 31;
            this.checkMonday.Text = "Monday";
            this.checkMonday.UseVisualStyleBackColor = true;
            // 
            // comboInterval
            // 
            this.comboInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInterval.FormattingEnabled = true;
            this.comboInterval.Location = new System.Drawing.Point(387, 59);
            this.comboInterval.Name = "comboInterval";
            this.comboInterval.Size = new System.Drawing.Size(323, 21);
            this.comboInterval.TabIndex = 30;
            this.comboInterval.SelectedIndexChanged += new System.EventHandler(this.comboInterval_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(435, 256);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(10, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = ":";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(8, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(698, 27);
            this.label5.TabIndex = 20;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // textDescription
            // 
            this.textDescription.Location = new System.Drawing.Point(10, 100);
            this.textDescription.Multiline = true;
            this.textDescription.Name = "textDescription";
            this.textDescription.Size = new System.Drawing.Size(356, 69);
            this.textDescription.TabIndex = 16;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(7, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "Description / Comments:";
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(10, 60);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(356, 20);
            this.textName.TabIndex = 14;
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "Name of Backup:";
            // 
            // comboTimeSuffix
            // 
            this.comboTimeSuffix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTimeSuffix.FormattingEnabled = true;
            this.comboTimeSuffix.Location = new System.Drawing.Point(494, 253);
            this.comboTimeSuffix.Name = "comboTimeSuffix";
            this.comboTimeSuffix.Size = new System.Drawing.Size(48, 21);
            this.comboTimeSuffix.TabIndex = 12;
            this.comboTimeSuffix.SelectedIndexChanged += new System.EventHandler(this.comboTimeSuffix_SelectedIndexChanged);
            // 
            // comboMinute
            // 
            this.comboMinute.DropDownHeight = 100;
            this.comboMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMinute.FormattingEnabled = true;
            this.comboMinute.IntegralHeight = false;
            this.comboMinute.Location = new System.Drawing.Point(445, 253);
            this.comboMinute.Name = "comboMinute";
            this.comboMinute.Size = new System.Drawing.Size(46, 21);
            this.comboMinute.TabIndex = 11;
            this.comboMinute.SelectedIndexChanged += new System.EventHandler(this.comboMinute_SelectedIndexChanged);
            // 
            // comboHour
            // 
            this.comboHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboHour.FormattingEnabled = true;
            this.comboHour.Location = new System.Drawing.Point(388, 253);
            this.comboHour.Name = "comboHour";
            this.comboHour.Size = new System.Drawing.Size(46, 21);
            this.comboHour.TabIndex = 10;
            this.comboHour.SelectedIndexChanged += new System.EventHandler(this.comboHour_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(385, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(300, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "How often should this backup be performed?";
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::Cobalt.Properties.Resources.FLASHDRIVE;
            this.pictureBox4.Location = new System.Drawing.Point(634, 338);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(96, 96);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 56;
            this.pictureBox4.TabStop = false;
            // 
            // tabItems
            // 
            this.tabItems.Controls.Add(this.toolcontainerItems);
            this.tabItems.ImageIndex = 2;
            this.tabItems.Location = new System.Drawing.Point(4, 23);
            this.tabItems.Margin = new System.Windows.Forms.Padding(0);
            this.tabItems.Name = "tabItems";
            this.tabItems.Size = new System.Drawing.Size(730, 434);
            this.tabItems.TabIndex = 1;
            this.tabItems.Text = "Folders \\ Files";
            this.tabItems.UseVisualStyleBackColor = true;
            // 
            // toolcontainerItems
            // 
            // 
            // toolcontainerItems.ContentPanel
            // 
            this.toolcontainerItems.ContentPanel.Controls.Add(this.listBackupItems);
            this.toolcontainerItems.ContentPanel.Size = new System.Drawing.Size(730, 383);
            this.toolcontainerItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolcontainerItems.Location = new System.Drawing.Point(0, 0);
            this.toolcontainerItems.Name = "toolcontainerItems";
            this.toolcontainerItems.Size = new System.Drawing.Size(730, 434);
            this.toolcontainerItems.TabIndex = 1;
            this.toolcontainerItems.Text = "toolStripContainer2";
            // 
            // toolcontainerItems.TopToolStripPanel
            // 
            this.toolcontainerItems.TopToolStripPanel.Controls.Add(this.toolMain);
            // 
            // listBackupItems
            // 
            this.listBackupItems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBackupItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnType,
            this.columnLocation});
            this.listBackupItems.ContextMenuStrip = this.cmenustripItems;
            this.listBackupItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBackupItems.FullRowSelect = true;
            this.listBackupItems.GridLines = true;
            this.listBackupItems.HideSelection = false;
            this.listBackupItems.LargeImageList = this.imageList;
            this.listBackupItems.Location = new System.Drawing.Point(0, 0);
            this.listBackupItems.Margin = new System.Windows.Forms.Padding(0);
            this.listBackupItems.Name = "listBackupItems";
            this.listBackupItems.Size = new System.Drawing.Size(730, 383);
            this.listBackupItems.SmallImageList = this.imageList;
            this.listBackupItems.TabIndex = 0;
            this.listBackupItems.UseCompatibleStateImageBehavior = false;
            this.listBackupItems.View = System.Windows.Forms.View.Details;
            this.listBackupItems.SelectedIndexChanged += new System.EventHandler(this.listBackupItems_SelectedIndexChanged);
            this.listBackupItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBackupItems_KeyDown);
            // 
            // columnName
            // 
            this.columnName.Text = "Name";
            this.columnName.Width = 144;
            // 
            // columnType
            // 
            this.columnType.Text = "Type";
            // 
            // columnLocation
            // 
            this.columnLocation.Text = "Location";
            this.columnLocation.Width = 396;
            // 
            // cmenustripItems
            // 
            this.cmenustripItems.BackColor = System.Drawing.Color.White;
            this.cmenustripItems.BackgroundImage = global::Cobalt.Properties.Resources.MENUBACKGROUND;
            this.cmenustripItems.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmenustripItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmenuAddFolder,
            this.toolStripSeparator4,
            this.cmenuAddDocuments,
            this.cmenuAddPictures,
            this.cmenuAddMusic,
            this.cmenuAddVideos,
            this.cmenuAddFavorites,
            this.cmenuAddDesktop,
            this.cmenuAddOutlook,
            this.toolStripSeparator3,
            this.cmenuSelectAll,
            this.cmenuUnselectAll,
            this.toolStripSeparator5,
            this.cmenuDelete});
            this.cmenustripItems.Name = "cmenuItems";
            this.cmenustripItems.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmenustripItems.Size = new System.Drawing.Size(161, 264);
            this.cmenustripItems.Opened += new System.EventHandler(this.cmenustripItems_Opened);
            // 
            // cmenuAddFolder
            // 
            this.cmenuAddFolder.Image = global::Cobalt.Properties.Resources.TOOL_ADDFOLDER;
            this.cmenuAddFolder.Name = "cmenuAddFolder";
            this.cmenuAddFolder.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddFolder.Text = "Add Folder...";
            this.cmenuAddFolder.Click += new System.EventHandler(this.toolAddFolder_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(157, 6);
            // 
            // cmenuAddDocuments
            // 
            this.cmenuAddDocuments.Image = global::Cobalt.Properties.Resources.TOOL_ADD_DOCUMENTS;
            this.cmenuAddDocuments.Name = "cmenuAddDocuments";
            this.cmenuAddDocuments.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddDocuments.Text = "Add Documents";
            this.cmenuAddDocuments.Click += new System.EventHandler(this.toolAddDocuments_Click);
            // 
            // cmenuAddPictures
            // 
            this.cmenuAddPictures.Image = global::Cobalt.Properties.Resources.TOOL_ADD_PICTURES;
            this.cmenuAddPictures.Name = "cmenuAddPictures";
            this.cmenuAddPictures.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddPictures.Text = "Add Pictures";
            this.cmenuAddPictures.Click += new System.EventHandler(this.toolAddPictures_Click);
            // 
            // cmenuAddMusic
            // 
            this.cmenuAddMusic.Image = global::Cobalt.Properties.Resources.TOOL_ADD_MUSIC;
            this.cmenuAddMusic.Name = "cmenuAddMusic";
            this.cmenuAddMusic.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddMusic.Text = "Add Music";
            this.cmenuAddMusic.Click += new System.EventHandler(this.toolAddMusic_Click);
            // 
            // cmenuAddVideos
            // 
            this.cmenuAddVideos.Image = global::Cobalt.Properties.Resources.TOOL_ADD_VIDEOS;
            this.cmenuAddVideos.Name = "cmenuAddVideos";
            this.cmenuAddVideos.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddVideos.Text = "Add Videos";
            this.cmenuAddVideos.Click += new System.EventHandler(this.toolAddVideo_Click);
            // 
            // cmenuAddFavorites
            // 
            this.cmenuAddFavorites.Image = global::Cobalt.Properties.Resources.TOOL_ADD_FAVORITES;
            this.cmenuAddFavorites.Name = "cmenuAddFavorites";
            this.cmenuAddFavorites.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddFavorites.Text = "Add Favorites";
            this.cmenuAddFavorites.Click += new System.EventHandler(this.toolAddFavorites_Click);
            // 
            // cmenuAddDesktop
            // 
            this.cmenuAddDesktop.Image = global::Cobalt.Properties.Resources.TOOL_ADD_DESKTOP;
            this.cmenuAddDesktop.Name = "cmenuAddDesktop";
            this.cmenuAddDesktop.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddDesktop.Text = "Add Desktop";
            this.cmenuAddDesktop.Click += new System.EventHandler(this.toolAddDesktop_Click);
            // 
            // cmenuAddOutlook
            // 
            this.cmenuAddOutlook.Image = global::Cobalt.Properties.Resources.OUTLOOK;
            this.cmenuAddOutlook.Name = "cmenuAddOutlook";
            this.cmenuAddOutlook.Size = new System.Drawing.Size(160, 22);
            this.cmenuAddOutlook.Text = "Add Outlook";
            this.cmenuAddOutlook.Click += new System.EventHandler(this.toolAddOutlook_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(157, 6);
            // 
            // cmenuSelectAll
            // 
            this.cmenuSelectAll.Image = global::Cobalt.Properties.Resources.LISTIMG_ARROW;
            this.cmenuSelectAll.Name = "cmenuSelectAll";
            this.cmenuSelectAll.Size = new System.Drawing.Size(160, 22);
            this.cmenuSelectAll.Text = "&Select All";
            this.cmenuSelectAll.Click += new System.EventHandler(this.cmenuSelectAll_Click);
            // 
            // cmenuUnselectAll
            // 
            this.cmenuUnselectAll.Image = global::Cobalt.Properties.Resources.LISTIMG_ARROW;
            this.cmenuUnselectAll.Name = "cmenuUnselectAll";
            this.cmenuUnselectAll.Size = new System.Drawing.Size(160, 22);
            this.cmenuUnselectAll.Text = "&Unselect All";
            this.cmenuUnselectAll.Click += new System.EventHandler(this.cmenuUnselectAll_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(157, 6);
            // 
            // cmenuDelete
            // 
            this.cmenuDelete.Image = global::Cobalt.Properties.Resources.TOOL_BACKUPDELETE;
            this.cmenuDelete.Name = "cmenuDelete";
            this.cmenuDelete.Size = new System.Drawing.Size(160, 22);
            this.cmenuDelete.Text = "&Delete Selection";
            this.cmenuDelete.Click += new System.EventHandler(this.toolRemove_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "TOOL");
            this.imageList.Images.SetKeyName(1, "FOLDEROPEN");
            this.imageList.Images.SetKeyName(2, "FILE");
            // 
            // toolMain
            // 
            this.toolMain.AutoSize = false;
            this.toolMain.BackgroundImage = global::Cobalt.Properties.Resources.GRADIENT_GRAY_VERTICLE;
            this.toolMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolMain.Dock = System.Windows.Forms.DockStyle.None;
            this.toolMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolAddFolder,
            this.toolRemove,
            this.toolStripSeparator2,
            this.toolAddDocuments,
            this.toolAddPictures,
            this.toolAddMusic,
            this.toolAddVideo,
            this.toolAddFavorites,
            this.toolAddDesktop,
            this.toolStripSeparator1,
            this.toolAddOutlook,
            this.toolAddOutlookExpress});
            this.toolMain.Location = new System.Drawing.Point(0, 0);
            this.toolMain.Name = "toolMain";
            this.toolMain.Padding = new System.Windows.Forms.Padding(0);
            this.toolMain.Size = new System.Drawing.Size(730, 51);
            this.toolMain.Stretch = true;
            this.toolMain.TabIndex = 0;
            // 
            // toolAddFolder
            // 
            this.toolAddFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddFolder.Image = global::Cobalt.Properties.Resources.TOOL_ADDFOLDER;
            this.toolAddFolder.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddFolder.Name = "toolAddFolder";
            this.toolAddFolder.Size = new System.Drawing.Size(54, 48);
            this.toolAddFolder.Text = "Add Folder";
            this.toolAddFolder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddFolder.Click += new System.EventHandler(this.toolAddFolder_Click);
            // 
            // toolRemove
            // 
            this.toolRemove.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolRemove.Image = global::Cobalt.Properties.Resources.TOOL_BACKUPDELETE;
            this.toolRemove.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRemove.Name = "toolRemove";
            this.toolRemove.Size = new System.Drawing.Size(36, 48);
            this.toolRemove.Text = "Delete";
            this.toolRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolRemove.ToolTipText = "Delete Current Selection.";
            this.toolRemove.Click += new System.EventHandler(this.toolRemove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.BackColor = System.Drawing.Color.SlateBlue;
            this.toolStripSeparator2.ForeColor = System.Drawing.Color.DarkSlateBlue;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 51);
            // 
            // toolAddDocuments
            // 
            this.toolAddDocuments.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddDocuments.Image = global::Cobalt.Properties.Resources.TOOL_ADD_DOCUMENTS;
            this.toolAddDocuments.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddDocuments.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddDocuments.Name = "toolAddDocuments";
            this.toolAddDocuments.Size = new System.Drawing.Size(57, 48);
            this.toolAddDocuments.Text = "Documents";
            this.toolAddDocuments.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddDocuments.ToolTipText = "Documents Folder for Current User.";
            this.toolAddDocuments.Click += new System.EventHandler(this.toolAddDocuments_Click);
            // 
            // toolAddPictures
            // 
            this.toolAddPictures.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddPictures.Image = global::Cobalt.Properties.Resources.TOOL_ADD_PICTURES;
            this.toolAddPictures.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddPictures.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddPictures.Name = "toolAddPictures";
            this.toolAddPictures.Size = new System.Drawing.Size(43, 48);
            this.toolAddPictures.Text = "Pictures";
            this.toolAddPictures.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddPictures.ToolTipText = "Pictures Folder for Current User.";
            this.toolAddPictures.Click += new System.EventHandler(this.toolAddPictures_Click);
            // 
            // toolAddMusic
            // 
            this.toolAddMusic.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddMusic.Image = global::Cobalt.Properties.Resources.TOOL_ADD_MUSIC;
            this.toolAddMusic.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddMusic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddMusic.Name = "toolAddMusic";
            this.toolAddMusic.Size = new System.Drawing.Size(36, 48);
            this.toolAddMusic.Text = "Music";
            this.toolAddMusic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddMusic.ToolTipText = "Music Folder for Current User.";
            this.toolAddMusic.Click += new System.EventHandler(this.toolAddMusic_Click);
            // 
            // toolAddVideo
            // 
            this.toolAddVideo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddVideo.Image = global::Cobalt.Properties.Resources.TOOL_ADD_VIDEOS;
            this.toolAddVideo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddVideo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddVideo.Name = "toolAddVideo";
            this.toolAddVideo.Size = new System.Drawing.Size(38, 48);
            this.toolAddVideo.Text = "Videos";
            this.toolAddVideo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddVideo.ToolTipText = "Videos Folder for Current User.";
            this.toolAddVideo.Click += new System.EventHandler(this.toolAddVideo_Click);
            // 
            // toolAddFavorites
            // 
            this.toolAddFavorites.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddFavorites.Image = global::Cobalt.Properties.Resources.TOOL_ADD_FAVORITES;
            this.toolAddFavorites.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddFavorites.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddFavorites.Name = "toolAddFavorites";
            this.toolAddFavorites.Size = new System.Drawing.Size(49, 48);
            this.toolAddFavorites.Text = "Favorites";
            this.toolAddFavorites.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddFavorites.ToolTipText = "Favorites Folder for Current User.";
            this.toolAddFavorites.Click += new System.EventHandler(this.toolAddFavorites_Click);
            // 
            // toolAddDesktop
            // 
            this.toolAddDesktop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolAddDesktop.Image = global::Cobalt.Properties.Resources.TOOL_ADD_DESKTOP;
            this.toolAddDesktop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddDesktop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddDesktop.Name = "toolAddDesktop";
            this.toolAddDesktop.Size = new System.Drawing.Size(44, 48);
            this.toolAddDesktop.Text = "Desktop";
            this.toolAddDesktop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddDesktop.ToolTipText = "Desktop Folder for Current User.";
            this.toolAddDesktop.Click += new System.EventHandler(this.toolAddDesktop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 51);
            // 
            // toolAddOutlook
            // 
            this.toolAddOutlook.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.toolAddOutlook.Image = global::Cobalt.Properties.Resources.OUTLOOK;
            this.toolAddOutlook.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddOutlook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddOutlook.Name = "toolAddOutlook";
            this.toolAddOutlook.Size = new System.Drawing.Size(41, 48);
            this.toolAddOutlook.Text = "Outlook";
            this.toolAddOutlook.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddOutlook.ToolTipText = "Data folder for Microsoft Outlook 2000, 2003, or 2007.";
            this.toolAddOutlook.Click += new System.EventHandler(this.toolAddOutlook_Click);
            // 
            // toolAddOutlookExpress
            // 
            this.toolAddOutlookExpress.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.toolAddOutlookExpress.Image = global::Cobalt.Properties.Resources.OUTLOOK_EXPRESS;
            this.toolAddOutlookExpress.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolAddOutlookExpress.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAddOutlookExpress.Name = "toolAddOutlookExpress";
            this.toolAddOutlookExpress.Size = new System.Drawing.Size(77, 48);
            this.toolAddOutlookExpress.Text = "Outlook Express";
            this.toolAddOutlookExpress.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAddOutlookExpress.ToolTipText = "Outlook Express 5 and 6 Identities";
            this.toolAddOutlookExpress.Click += new System.EventHandler(this.toolAddOutlookExpress_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(529, 1);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 23);
            this.buttonCancel.TabIndex = 27;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.Transparent;
            this.buttonSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSave.Location = new System.Drawing.Point(615, 1);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(122, 23);
            this.buttonSave.TabIndex = 26;
            this.buttonSave.Text = "&Save Backup";
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // checkDisableBackup
            // 
            this.checkDisableBackup.AutoSize = true;
            this.checkDisableBackup.BackColor = System.Drawing.Color.Transparent;
            this.checkDisableBackup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkDisableBackup.Location = new System.Drawing.Point(426, 5);
            this.checkDisableBackup.Name = "checkDisableBackup";
            this.checkDisableBackup.Size = new System.Drawing.Size(97, 17);
            this.checkDisableBackup.TabIndex = 23;
            this.checkDisableBackup.Text = "&Disable Backup";
            this.checkDisableBackup.UseVisualStyleBackColor = false;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // CobaltEditBackup
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(738, 558);
            this.Controls.Add(this.splitEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CobaltEditBackup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cobalt: Edit Backup";
            this.Load += new System.EventHandler(this.CobaltEditBackup_Load);
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            this.splitEdit.Panel1.ResumeLayout(false);
            this.splitEdit.Panel2.ResumeLayout(false);
            this.splitEdit.Panel2.PerformLayout();
            this.splitEdit.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabEdit.ResumeLayout(false);
            this.tabSetup.ResumeLayout(false);
            this.tabSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabItems.ResumeLayout(false);
            this.toolcontainerItems.ContentPanel.ResumeLayout(false);
            this.toolcontainerItems.TopToolStripPanel.ResumeLayout(false);
            this.toolcontainerItems.ResumeLayout(false);
            this.toolcontainerItems.PerformLayout();
            this.cmenustripItems.ResumeLayout(false);
            this.toolMain.ResumeLayout(false);
            this.toolMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitEdit;
        private System.Windows.Forms.TabControl tabEdit;
        private System.Windows.Forms.TabPage tabSetup;
        private System.Windows.Forms.TabPage tabItems;
        private System.Windows.Forms.ListView listBackupItems;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboTimeSuffix;
        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBackupLocation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnLocation;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolStrip toolMain;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.CheckBox checkDisableBackup;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader columnType;
        private System.Windows.Forms.ComboBox comboMinute;
        private System.Windows.Forms.ComboBox comboHour;
        private System.Windows.Forms.ToolStripButton toolAddFolder;
        private System.Windows.Forms.ToolStripButton toolRemove;
        private System.Windows.Forms.ToolStripContainer toolcontainerItems;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.ComboBox comboInterval;
        private System.Windows.Forms.CheckBox checkFriday;
        private System.Windows.Forms.CheckBox checkSaturday;
        private System.Windows.Forms.CheckBox checkSunday;
        private System.Windows.Forms.CheckBox checkTuesday;
        private System.Windows.Forms.CheckBox checkWednesday;
        private System.Windows.Forms.CheckBox checkThursday;
        private System.Windows.Forms.CheckBox checkMonday;
        private System.Windows.Forms.DateTimePicker datepickerStart;
        private System.Windows.Forms.TextBox textIncludeFiles;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkExcludeFiles;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkIncludeFiles;
        private System.Windows.Forms.TextBox textExcludeFiles;
        private System.Windows.Forms.LinkLabel linkBrowseFolder;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.LinkLabel linkBrowseDrive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolAddDocuments;
        private System.Windows.Forms.ToolStripButton toolAddPictures;
        private System.Windows.Forms.ToolStripButton toolAddMusic;
        private System.Windows.Forms.ToolStripButton toolAddFavorites;
        private System.Windows.Forms.ToolStripButton toolAddVideo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolAddDesktop;
        private System.Windows.Forms.ContextMenuStrip cmenustripItems;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddFolder;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddDocuments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddPictures;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddMusic;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddFavorites;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddVideos;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddDesktop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cmenuSelectAll;
        private System.Windows.Forms.ToolStripMenuItem cmenuDelete;
        private System.Windows.Forms.ToolStripMenuItem cmenuUnselectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.CheckBox checkIncrementalBackup;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ToolStripButton toolAddOutlook;
        private System.Windows.Forms.ToolStripMenuItem cmenuAddOutlook;
        private System.Windows.Forms.ToolStripButton toolAddOutlookExpress;
        private System.Windows.Forms.CheckBox checkAutoUpdatePathUsingSerial;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.PictureBox pictureBox4;

        public CobaltLibrary.Backup Backup
        {
            get
            {
                return this.mBackup;
            }
            set
            {
                this.mBackup = value;
            }
        }

        public bool NewBackup
        {
            get
            {
                return this.mNewBackup;
            }
            set
            {
                this.mNewBackup = value;
            }
        }

        private string mTitleTemplate = "Cobalt";
        public string TitleTemplate
        {
            get
            {
                return this.mTitleTemplate;
            }
            set
            {
                this.mTitleTemplate = value;
            }
        }

        #region Events

        public CobaltEditBackup()
        {
            InitializeComponent();
        }

        private void CobaltEditBackup_Load(object sender, EventArgs e)
        {
            this.BackupEditorAutoTitle(Backup.Name);
            this.BackupEditorInitializeComboBoxes();
            this.BackupEditorInitializeControls();
        }

        private void BackupEditorInitializeComboBoxes()
        {
            int i = 0;

            this.comboTimeSuffix.Items.Add("AM");
            this.comboTimeSuffix.Items.Add("PM");

            for (i = 1; i < 13; i++)
            {
                this.comboHour.Items.Add(i.ToString("D2"));
            }

            for (i = 0; i < 60; i++)
            {
                this.comboMinute.Items.Add(i.ToString("D2"));
            }

            string[] sIntervals = Enum.GetNames(typeof(CobaltLibrary.Types.BackupInterval));
            foreach (string s in sIntervals)
            {
                string display = s;
                if (string.Compare(display, "EveryDay") == 0)
                { display = "Every Day"; }
                else if (string.Compare(display, "EveryHour") == 0)
                { display = "Every Hour"; }

                this.comboInterval.Items.Add(display);
            }
            this.comboInterval.SelectedIndex = 0;
        }

        private void BackupEditorInitializeControls()
        {
            this.textName.Text = Backup.Name;
            this.textDescription.Text = Backup.Description;

            this.textBackupLocation.Text = Backup.BackupTarget.Path;
            this.checkAutoUpdatePathUsingSerial.Checked = Backup.BackupTarget.UseVolumeSerial;

            this.checkIncrementalBackup.Checked = Backup.Incremental;
            this.checkDisableBackup.Checked = Backup.Disable;

            this.comboInterval.SelectedIndex = (int)Backup.Interval;
            this.checkSunday.Checked = Backup.WeekSunday;
            this.checkMonday.Checked = Backup.WeekMonday;
            this.checkTuesday.Checked = Backup.WeekTuesday;
            this.checkWednesday.Checked = Backup.WeekWednesday;
            this.checkThursday.Checked = Backup.WeekThursday;
            this.checkFriday.Checked = Backup.WeekFriday;
            this.checkSaturday.Checked = Backup.WeekSaturday;
            this.BackupEditorIntervalAutoDisable(Backup.Interval);

            this.BackupEditorFilterAutoDisable(null);
            this.comboHour.SelectedItem = Backup.Hour12HTime.ToString("D2");
            this.comboMinute.SelectedItem = Backup.Minute.ToString("D2");
            this.comboTimeSuffix.SelectedItem = Backup.TimeSuffix;
            datepickerStart.Value = Backup.StartDate;

            this.textIncludeFiles.Text = Backup.FilterInclude;
            this.textExcludeFiles.Text = Backup.FilterExclude;
            switch (Backup.Filter)
            {
                case CobaltLibrary.Types.BackupFilter.None:
                    this.checkIncludeFiles.Checked = false;
                    this.checkExcludeFiles.Checked = false;
                    break;

                case CobaltLibrary.Types.BackupFilter.Include:
                    this.checkIncludeFiles.Checked = true;
                    this.checkExcludeFiles.Checked = false;
                    break;

                case CobaltLibrary.Types.BackupFilter.Exclude:
                    this.checkIncludeFiles.Checked = false;
                    this.checkExcludeFiles.Checked = true;
                    break;
            }

            this.BackupEditorRefreshItemList();

            if (TalveRa.Tools.GetOperatingSystem() >= TalveRa.Types.OS.WindowsVista)
            {
                this.toolAddOutlookExpress.ToolTipText = "Outlook Express is a part of " + TalveRa.Tools.GetOperatingSystemString() +
                    ". You may have Windows Live Mail / Windows Mail.";
                this.toolAddOutlookExpress.Enabled = false;
            }
            else
            {
                this.toolAddOutlookExpress.Enabled = true;
            }

            if (TalveRa.Tools.GetOperatingSystem() < TalveRa.Types.OS.WindowsVista)
            {
                this.toolAddVideo.ToolTipText = "There is not a Videos folder in " + TalveRa.Tools.GetOperatingSystemString();
                this.toolAddVideo.Enabled = false;
                this.cmenuAddVideos.Enabled = false;
            }
            else
            {
                this.toolAddVideo.Enabled = true;
                this.cmenuAddVideos.Enabled = true;
            }

            if (TalveRa.Tools.GetOperatingSystem() < TalveRa.Types.OS.WindowsVista)
            {
                this.toolAddDocuments.ToolTipText = "In " + TalveRa.Tools.GetOperatingSystemString() +
                    " the \"My Documents\" folder contains most other user folders.";
                this.cmenuAddDocuments.ToolTipText = this.toolAddDocuments.ToolTipText;
            }
            
            this.CheckForMyDocumentsOnPreVista();

            this.toolRemove.Enabled = false;
        }

        private void CheckForMyDocumentsOnPreVista()
        {
            if (TalveRa.Tools.GetOperatingSystem() < TalveRa.Types.OS.WindowsVista && Backup.IsMyDocumentsListed)
            {
                //  the backup config should not allow Pictures and Music.

                this.toolAddPictures.Enabled = false;
                this.toolAddPictures.ToolTipText = "You have added \"My Documents\" to your backup. That already includes this item.";
                this.toolAddMusic.Enabled = false;
                this.toolAddMusic.ToolTipText = "You have added \"My Documents\" to your backup. That already includes this item.";
                this.cmenuAddPictures.Enabled = false;
                this.cmenuAddMusic.Enabled = false;
            }
            else
            {
                this.toolAddPictures.Enabled = true;
                this.toolAddPictures.ToolTipText = "Pictures Folder for Current User.";
                this.toolAddMusic.Enabled = true;
                this.toolAddMusic.ToolTipText = "Music Folder for Current User.";
                this.cmenuAddPictures.Enabled = true;
                this.cmenuAddMusic.Enabled = true;
            }
        }

        private ListViewItem BackupEditorGetListItem(CobaltLibrary.Item i)
        {
            foreach (ListViewItem li in this.listBackupItems.Items)
            {
                if (li.Tag == i)
                {
                    return li;
                }
            }
            return null;
        }

        private void BackupEditorRefreshItemList()
        {
            foreach (CobaltLibrary.Item i in Backup.Items)
            {
                bool isnew = false;
                ListViewItem li = this.BackupEditorGetListItem(i);
                if (li == null)
                {
                    isnew = true;
                    li = new ListViewItem();
                    li.Tag = i;
                    li.UseItemStyleForSubItems = false;
                    for (int x = 0; x < this.listBackupItems.Columns.Count; x++)
                    {
                        li.SubItems.Add("");
                    }
                }

                li.Text = i.Name;
                li.Name = i.Name;
                li.ToolTipText = i.Name;

                if (i.IsFolder)
                { li.ImageKey = "FOLDEROPEN"; }
                else
                { li.ImageKey = "FILE"; }

                if (i.IsFolder)
                    li.SubItems[this.columnType.Index].Text = "Folder";
                else
                    li.SubItems[this.columnType.Index].Text = "File";

                li.SubItems[this.columnLocation.Index].Text = i.Source;

                if (isnew)
                { this.listBackupItems.Items.Add(li); }
            }

            foreach (ListViewItem li in this.listBackupItems.Items)
            {
                //  first make sure the item still exists.
                CobaltLibrary.Item i = (CobaltLibrary.Item)li.Tag;
                if (!Backup.ContainsItem(i))
                {
                    this.listBackupItems.Items.Remove(li);
                }
            }

            this.CheckForMyDocumentsOnPreVista();
        }

        private void BackupEditorInitializeBackup()
        {
            CobaltLibrary.Backup cb = this.BackupEditorInitializeAsNewBackup();
            this.mBackup.Set(cb);
            cb.Clear();
            cb = null;
        }

        private CobaltLibrary.Backup BackupEditorInitializeAsNewBackup()
        {
            CobaltLibrary.Backup cb = CobaltLibrary.Backup.Clone(Backup);

            cb.Name = this.textName.Text;
            cb.Description = this.textDescription.Text;

            cb.BackupTarget.UseVolumeSerial = this.checkAutoUpdatePathUsingSerial.Checked;
            cb.BackupTarget.Path = this.textBackupLocation.Text;

            cb.Incremental = this.checkIncrementalBackup.Checked;

            cb.Disable = this.checkDisableBackup.Checked;

            cb.WeekSunday = this.checkSunday.Checked;
            cb.WeekMonday = this.checkMonday.Checked;
            cb.WeekTuesday = this.checkTuesday.Checked;
            cb.WeekWednesday = this.checkWednesday.Checked;
            cb.WeekThursday = this.checkThursday.Checked;
            cb.WeekFriday = this.checkFriday.Checked;
            cb.WeekSaturday = this.checkSaturday.Checked;
            cb.Interval = (CobaltLibrary.Types.BackupInterval)this.comboInterval.SelectedIndex;

            bool isam = string.Compare(this.comboTimeSuffix.Text, "AM", true) == 0;

            int hour24 = 0;
            if (this.comboHour.Text.Length > 0)
            {
                hour24 = CobaltLibrary.Tools.ConvertTo24HourTime(int.Parse(this.comboHour.Text), isam);
            }

            int minute = 0;
            if (this.comboMinute.Text.Length > 0)
            {
                minute = int.Parse(this.comboMinute.Text);
            }

            DateTime date = this.datepickerStart.Value;
            cb.StartDate = new DateTime(date.Year, date.Month, date.Day, hour24, minute, 0);

            if (this.checkIncludeFiles.Checked)
            { cb.Filter = CobaltLibrary.Types.BackupFilter.Include; }
            else if (this.checkExcludeFiles.Checked)
            { cb.Filter = CobaltLibrary.Types.BackupFilter.Exclude; }
            else
            { cb.Filter = CobaltLibrary.Types.BackupFilter.None; }
            cb.FilterInclude = this.textIncludeFiles.Text;
            cb.FilterExclude = this.textExcludeFiles.Text;

            return cb;
        }

        private void BackupEditorFilterAutoDisable(CheckBox SelectedCheckBox)
        {
            if (SelectedCheckBox == this.checkExcludeFiles)
            {
                this.textIncludeFiles.ReadOnly = true;
                this.textExcludeFiles.ReadOnly = false;
                this.checkIncludeFiles.Checked = false;
            }
            else if (SelectedCheckBox == this.checkIncludeFiles)
            {
                this.textIncludeFiles.ReadOnly = false;
                this.textExcludeFiles.ReadOnly = true;
                this.checkExcludeFiles.Checked = false;
            }
            else
            {
                this.textIncludeFiles.ReadOnly = true;
                this.textExcludeFiles.ReadOnly = true;
                this.checkExcludeFiles.Checked = false;
                this.checkIncludeFiles.Checked = false;
            }
        }

        private void BackupEditorIntervalAutoDisable(CobaltLibrary.Types.BackupInterval Interval)
        {
            this.checkSunday.Enabled = false;
            this.checkMonday.Enabled = false;
            this.checkTuesday.Enabled = false;
            this.checkWednesday.Enabled = false;
            this.checkThursday.Enabled = false;
            this.checkFriday.Enabled = false;
            this.checkSaturday.Enabled = false;

            switch (Interval)
            {
                //  keep the week days checked in case they change the interval back to Weekly.
                case CobaltLibrary.Types.BackupInterval.Weekly:
                    this.checkSunday.Enabled = true;
                    this.checkMonday.Enabled = true;
                    this.checkTuesday.Enabled = true;
                    this.checkWednesday.Enabled = true;
                    this.checkThursday.Enabled = true;
                    this.checkFriday.Enabled = true;
                    this.checkSaturday.Enabled = true;
                    break;
            }
        }

        private void BackupEditorAutoTitle(string BackupName)
        {
            string title = this.TitleTemplate;
            if (this.TitleTemplate.Length > 0)
            {
                title += " ";
            }

            if (this.NewBackup)
            {
                title += "New Backup - ";
            }
            else
            {
                title += "Edit Backup - ";
            }

            if (BackupName == null ||BackupName.Length <= 0)
            {
                title += "UnNamed Backup";
            }
            else
            {
                title += BackupName;
            }

            this.Text = title;
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            Backup.Name = this.textName.Text;
            this.BackupEditorAutoTitle(Backup.Name);
        }

        private void comboDayOfWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboHour_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboMinute_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboTimeSuffix_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void toolAddFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Browse for a folder to add to backup. All files in folder will be apart of backup whether they exist now or later.";
            f.RootFolder = Environment.SpecialFolder.MyComputer;
            f.ShowNewFolderButton = true;
            DialogResult result = f.ShowDialog();

            if (result == DialogResult.Cancel || result == DialogResult.Abort)
            {
                f.Dispose();
                f = null;
                return;
            }

            CobaltLibrary.Item item = this.mBackup.CreateItem(f.SelectedPath);
            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + f.SelectedPath + "\" into backup." +
                    "\nYou might have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            this.BackupEditorRefreshItemList();

            f.Dispose();
            f = null;
        }

        private void toolRemove_Click(object sender, EventArgs e)
        {
            if (this.listBackupItems.SelectedItems.Count <= 0)
            {
                return;
            }

            foreach (ListViewItem li in this.listBackupItems.SelectedItems)
            {
                CobaltLibrary.Item i = (CobaltLibrary.Item)li.Tag;
                if (i != null)
                {
                    this.Backup.Remove(i);
                    i = null;
                }
            }

            this.BackupEditorRefreshItemList();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.BackupEditorInitializeBackup();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void linkBrowseFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FolderBrowserDialog f = new FolderBrowserDialog();
            f.Description = "Browse for a target folder. This is where all the files && folders in this backup will be copied into.";
            f.RootFolder = Environment.SpecialFolder.MyComputer;
            f.ShowNewFolderButton = true;
            DialogResult result = f.ShowDialog();

            if (result == DialogResult.Cancel || result == DialogResult.Abort)
            {
                f.Dispose();
                f = null;
                return;
            }

            this.textBackupLocation.Text = f.SelectedPath;

            f.Dispose();
            f = null;
            GC.Collect();
        }

        private void comboInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            CobaltLibrary.Types.BackupInterval interval = (CobaltLibrary.Types.BackupInterval)this.comboInterval.SelectedIndex;

            if (!this.Backup.WeekSunday && !this.Backup.WeekMonday && !this.Backup.WeekTuesday && !this.Backup.WeekWednesday && !this.Backup.WeekThursday && !this.Backup.WeekFriday && !this.Backup.WeekSaturday)
            {
                //  if no days are selected, auto select todays day of the week.
                DateTime dt = DateTime.Now;
                switch (dt.DayOfWeek)
                {
                    case DayOfWeek.Sunday: this.checkSunday.Checked = this.Backup.WeekSunday = true; break;
                    case DayOfWeek.Monday: this.checkMonday.Checked = this.Backup.WeekMonday = true; break;
                    case DayOfWeek.Tuesday: this.checkTuesday.Checked = this.Backup.WeekTuesday = true; break;
                    case DayOfWeek.Wednesday: this.checkWednesday.Checked = this.Backup.WeekWednesday = true; break;
                    case DayOfWeek.Thursday: this.checkThursday.Checked = this.Backup.WeekThursday = true; break;
                    case DayOfWeek.Friday: this.checkFriday.Checked = this.Backup.WeekFriday = true; break;
                    case DayOfWeek.Saturday: this.checkSaturday.Checked = this.Backup.WeekSaturday = true; break;
                }
            }

            this.BackupEditorIntervalAutoDisable(interval);
        }

        private void checkIncludeFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkIncludeFiles.Checked)
            {
                this.BackupEditorFilterAutoDisable((CheckBox)sender);
            }
            if (!this.checkIncludeFiles.Checked && !this.checkExcludeFiles.Checked)
            {
                this.BackupEditorFilterAutoDisable(null);
            }
        }

        private void checkExcludeFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkExcludeFiles.Checked)
            {
                this.BackupEditorFilterAutoDisable((CheckBox)sender);
            }
            if (!this.checkIncludeFiles.Checked && !this.checkExcludeFiles.Checked)
            {
                this.BackupEditorFilterAutoDisable(null);
            }
        }

        private void linkBrowseDrive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CobaltDriveBrowser f = new CobaltDriveBrowser();
            f.Title = "Browse for Flash Drive";
            f.HelpText = "Browse for a target external drive. All files for this backup will be copied here.";
            f.OnlyRemovableDrives = true;

            if (f.ShowDialog() == DialogResult.Cancel)
            {
                f.Dispose();
                return;
            }

            this.textBackupLocation.Text = f.SelectedDrive.RootDirectory.FullName;
            f.Dispose();
        }

        private void toolAddDocuments_Click(object sender, EventArgs e)
        {
            string s = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            CobaltLibrary.Item item = this.mBackup.CreateItem(s);
            if (item == null)
            { MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.BackupEditorRefreshItemList();
        }

        private void toolAddPictures_Click(object sender, EventArgs e)
        {
            string s = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            CobaltLibrary.Item item = this.mBackup.CreateItem(s);
            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.BackupEditorRefreshItemList();
        }

        private void toolAddMusic_Click(object sender, EventArgs e)
        {
            string s = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            CobaltLibrary.Item item = this.mBackup.CreateItem(s);
            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.BackupEditorRefreshItemList();
        }

        private void toolAddFavorites_Click(object sender, EventArgs e)
        {
            string s = Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
            CobaltLibrary.Item item = this.mBackup.CreateItem(s);
            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.BackupEditorRefreshItemList();
        }

        private void toolAddVideo_Click(object sender, EventArgs e)
        {
            if (TalveRa.Tools.GetOperatingSystem() >= TalveRa.Types.OS.WindowsVista)
            {
                System.Text.StringBuilder ss = new System.Text.StringBuilder(260);
                string s = "";
                if (TalveRa.Win32.Native.SHGetFolderPath(IntPtr.Zero, (int)Environment.SpecialFolder.MyVideos, IntPtr.Zero, 0, ss) == 0)
                {
                    s = ss.ToString();
                }

                CobaltLibrary.Item item = this.mBackup.CreateItem(s);
                if (item == null)
                {
                    MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                    "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                this.BackupEditorRefreshItemList();
            }
            else
            {
                MessageBox.Show("Your Windows Version must be Windows Vista or better to use this feature.",
                    "Cobalt Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void toolAddDesktop_Click(object sender, EventArgs e)
        {
            string s = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            CobaltLibrary.Item item = this.mBackup.CreateItem(s);
            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup." +
                "\nYou may have already added it.", "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.BackupEditorRefreshItemList();
        }

        private void cmenuSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in this.listBackupItems.Items)
            {
                li.Selected = true;
            }
        }

        private void cmenuUnselectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in this.listBackupItems.Items)
            {
                li.Selected = false;
            }
        }

        private void toolAddOutlook_Click(object sender, EventArgs e)
        {
            bool isMissing = true;
            string s = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            s = System.IO.Path.Combine(s, "Microsoft\\Outlook");
            isMissing = !System.IO.File.Exists(System.IO.Path.Combine(s, "outlook.pst"));

            if (isMissing)
            {
                MessageBox.Show("No Outlook Data File Found." +
                    "\nMicrosoft Office Outlook might not be installed on this PC.",
                    "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CobaltLibrary.Item item = this.mBackup.CreateItem(s);

            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup.\nYou may have already added it.",
                    "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show("The Outlook Data File (Contacts, E-mails, Calender, Etc.) was added to the backup, " +
                "but e-mail account settings will have to be configured manually if Outlook is reinstalled." +
                "\n\nWhen restoring Outlook files, use the \"Import\" feature within Outlook.",
                "Cobalt Backup: Outlook Information",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            this.BackupEditorRefreshItemList();
        }

        private void listBackupItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.toolRemove.PerformClick();
            }
        }

        private void cmenustripItems_Opened(object sender, EventArgs e)
        {
            if (this.listBackupItems.SelectedItems.Count <= 0)
            {
                this.cmenuDelete.Enabled = false;
                this.cmenuUnselectAll.Enabled = false;
            }
            else
            {
                this.cmenuDelete.Enabled = true;
                this.cmenuUnselectAll.Enabled = true;
            }

            if (this.listBackupItems.Items.Count <= 0)
            {
                this.cmenuSelectAll.Enabled = false;
            }
            else
            {
                this.cmenuSelectAll.Enabled = true;
            }
        }

        private void listBackupItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBackupItems.SelectedItems.Count <= 0)
            {
                this.toolRemove.Enabled = false;
            }
            else
            {
                this.toolRemove.Enabled = true;
            }
        }

        private void toolAddOutlookExpress_Click(object sender, EventArgs e)
        {
            bool isMissing = true;
            string s = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            s = System.IO.Path.Combine(s, "Identities");
            isMissing = !System.IO.Directory.Exists(s);

            if (isMissing)
            {
                MessageBox.Show("No Outlook Express Identities Found." +
                    "\nMicrosoft Office Outlook might not be installed on this PC or you are using an older version.",
                    "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            CobaltLibrary.Item item = this.mBackup.CreateItem(s);

            if (item == null)
            {
                MessageBox.Show("Failed to add \"" + s + "\" into backup.\nYou may have already added it.",
                    "Cobalt Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            MessageBox.Show("The Outlook Express Identity Folder was added to the backup, " +
                "but e-mail account settings will have to be configured manually if Outlook Express is reinstalled." +
                "\n\nWhen restoring Outlook Express files, use the \"Import\" feature within Outlook Express." +
                "\nThere could possibly be multiple identities to import if you have Outlook Express configured with multiple profiles.",
                "Cobalt Backup: Outlook Express Information",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            this.BackupEditorRefreshItemList();
        }

        #endregion
    }
}
