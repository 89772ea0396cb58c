namespace Cobalt
{
    partial class CobaltDriveBrowser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CobaltDriveBrowser));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelHelpText = new System.Windows.Forms.Label();
            this.listDrives = new System.Windows.Forms.ListView();
            this.cmenuDriveBrowser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmenuDriveBrowserRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListLg = new System.Windows.Forms.ImageList(this.components);
            this.imageListSm = new System.Windows.Forms.ImageList(this.components);
            this.checkDisplayAllDrives = new System.Windows.Forms.CheckBox();
            this.labelVLabel = new System.Windows.Forms.Label();
            this.labelVType = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelVFormat = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.labelVCapacity = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.labelVFreeSpace = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.cmenuDriveBrowser.SuspendLayout();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(273, 382);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(197, 382);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelHelpText
            // 
            this.labelHelpText.Location = new System.Drawing.Point(47, 9);
            this.labelHelpText.Name = "labelHelpText";
            this.labelHelpText.Size = new System.Drawing.Size(300, 41);
            this.labelHelpText.TabIndex = 3;
            // 
            // listDrives
            // 
            this.listDrives.ContextMenuStrip = this.cmenuDriveBrowser;
            this.listDrives.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listDrives.HideSelection = false;
            this.listDrives.LargeImageList = this.imageListLg;
            this.listDrives.Location = new System.Drawing.Point(5, 53);
            this.listDrives.MultiSelect = false;
            this.listDrives.Name = "listDrives";
            this.listDrives.Size = new System.Drawing.Size(342, 268);
            this.listDrives.SmallImageList = this.imageListSm;
            this.listDrives.TabIndex = 4;
            this.listDrives.UseCompatibleStateImageBehavior = false;
            this.listDrives.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listDrives_AfterLabelEdit);
            this.listDrives.SelectedIndexChanged += new System.EventHandler(this.listDrives_SelectedIndexChanged);
            this.listDrives.DoubleClick += new System.EventHandler(this.listDrives_DoubleClick);
            // 
            // cmenuDriveBrowser
            // 
            this.cmenuDriveBrowser.BackColor = System.Drawing.Color.White;
            this.cmenuDriveBrowser.BackgroundImage = global::Cobalt.Properties.Resources.MENUBACKGROUND;
            this.cmenuDriveBrowser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmenuDriveBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmenuDriveBrowserRefresh});
            this.cmenuDriveBrowser.Name = "cmenuDriveBrowser";
            this.cmenuDriveBrowser.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmenuDriveBrowser.Size = new System.Drawing.Size(153, 48);
            // 
            // cmenuDriveBrowserRefresh
            // 
            this.cmenuDriveBrowserRefresh.Image = global::Cobalt.Properties.Resources.MENU_REFRESH_SM;
            this.cmenuDriveBrowserRefresh.Name = "cmenuDriveBrowserRefresh";
            this.cmenuDriveBrowserRefresh.Size = new System.Drawing.Size(164, 22);
            this.cmenuDriveBrowserRefresh.Text = "&Refresh";
            this.cmenuDriveBrowserRefresh.Click += new System.EventHandler(this.cmenuDriveBrowserRefresh_Click);
            // 
            // imageListLg
            // 
            this.imageListLg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLg.ImageStream")));
            this.imageListLg.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLg.Images.SetKeyName(0, "DRIVE");
            // 
            // imageListSm
            // 
            this.imageListSm.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSm.ImageStream")));
            this.imageListSm.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSm.Images.SetKeyName(0, "LISTIMG_DRIVE_SM.png");
            // 
            // checkDisplayAllDrives
            // 
            this.checkDisplayAllDrives.AutoSize = true;
            this.checkDisplayAllDrives.Location = new System.Drawing.Point(8, 386);
            this.checkDisplayAllDrives.Name = "checkDisplayAllDrives";
            this.checkDisplayAllDrives.Size = new System.Drawing.Size(107, 17);
            this.checkDisplayAllDrives.TabIndex = 5;
            this.checkDisplayAllDrives.Text = "&Display All Drives";
            this.checkDisplayAllDrives.UseVisualStyleBackColor = true;
            this.checkDisplayAllDrives.CheckedChanged += new System.EventHandler(this.checkDisplayAllDrives_CheckedChanged);
            // 
            // labelVLabel
            // 
            this.labelVLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVLabel.Location = new System.Drawing.Point(2, 2);
            this.labelVLabel.Name = "labelVLabel";
            this.labelVLabel.Size = new System.Drawing.Size(342, 13);
            this.labelVLabel.TabIndex = 7;
            this.labelVLabel.Text = "VOLUME LABEL";
            this.labelVLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelVType
            // 
            this.labelVType.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVType.Location = new System.Drawing.Point(72, 19);
            this.labelVType.Name = "labelVType";
            this.labelVType.Size = new System.Drawing.Size(89, 13);
            this.labelVType.TabIndex = 9;
            this.labelVType.Text = "VOLUME TYPE";
            this.labelVType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(3, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 11);
            this.label4.TabIndex = 8;
            this.label4.Text = "Drive Type:";
            // 
            // labelVFormat
            // 
            this.labelVFormat.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVFormat.Location = new System.Drawing.Point(72, 32);
            this.labelVFormat.Name = "labelVFormat";
            this.labelVFormat.Size = new System.Drawing.Size(89, 13);
            this.labelVFormat.TabIndex = 11;
            this.labelVFormat.Text = "VOLUME FORMAT";
            this.labelVFormat.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(3, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 11);
            this.label6.TabIndex = 10;
            this.label6.Text = "Format:";
            // 
            // labelVCapacity
            // 
            this.labelVCapacity.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVCapacity.Location = new System.Drawing.Point(262, 21);
            this.labelVCapacity.Name = "labelVCapacity";
            this.labelVCapacity.Size = new System.Drawing.Size(86, 11);
            this.labelVCapacity.TabIndex = 13;
            this.labelVCapacity.Text = "CAPACITY";
            this.labelVCapacity.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(167, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 11);
            this.label8.TabIndex = 12;
            this.label8.Text = "Total Size:";
            // 
            // labelVFreeSpace
            // 
            this.labelVFreeSpace.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVFreeSpace.Location = new System.Drawing.Point(262, 32);
            this.labelVFreeSpace.Name = "labelVFreeSpace";
            this.labelVFreeSpace.Size = new System.Drawing.Size(86, 11);
            this.labelVFreeSpace.TabIndex = 15;
            this.labelVFreeSpace.Text = "FREE SPACE";
            this.labelVFreeSpace.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(167, 32);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 11);
            this.label10.TabIndex = 14;
            this.label10.Text = "Available Space:";
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.label6);
            this.panelInfo.Controls.Add(this.labelVFormat);
            this.panelInfo.Controls.Add(this.labelVFreeSpace);
            this.panelInfo.Controls.Add(this.label8);
            this.panelInfo.Controls.Add(this.labelVType);
            this.panelInfo.Controls.Add(this.labelVLabel);
            this.panelInfo.Controls.Add(this.labelVCapacity);
            this.panelInfo.Controls.Add(this.label4);
            this.panelInfo.Controls.Add(this.label10);
            this.panelInfo.Location = new System.Drawing.Point(-1, 323);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(357, 50);
            this.panelInfo.TabIndex = 16;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Cobalt.Properties.Resources.DRIVES;
            this.pictureBox1.Location = new System.Drawing.Point(4, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(37, 23);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 17;
            this.pictureBox1.TabStop = false;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.buttonRefresh.Image = global::Cobalt.Properties.Resources.MENU_REFRESH_SM;
            this.buttonRefresh.Location = new System.Drawing.Point(165, 382);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(31, 23);
            this.buttonRefresh.TabIndex = 20;
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // CobaltDriveBrowser
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(353, 409);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.checkDisplayAllDrives);
            this.Controls.Add(this.listDrives);
            this.Controls.Add(this.labelHelpText);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CobaltDriveBrowser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Browse for Drive";
            this.Load += new System.EventHandler(this.CobaltDriveBrowser_Load);
            this.cmenuDriveBrowser.ResumeLayout(false);
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelHelpText;
        private System.Windows.Forms.ListView listDrives;
        private System.Windows.Forms.ImageList imageListLg;
        private System.Windows.Forms.ImageList imageListSm;
        private System.Windows.Forms.CheckBox checkDisplayAllDrives;
        private System.Windows.Forms.Label labelVLabel;
        private System.Windows.Forms.Label labelVType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelVFormat;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelVCapacity;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label labelVFreeSpace;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ContextMenuStrip cmenuDriveBrowser;
        private System.Windows.Forms.ToolStripMenuItem cmenuDriveBrowserRefresh;
        private System.Windows.Forms.Button buttonRefresh;
    }
}
