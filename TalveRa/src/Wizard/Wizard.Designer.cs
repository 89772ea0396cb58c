namespace TalveRa.Wizard
{
    partial class Wizard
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelInfoBox = new System.Windows.Forms.Panel();
            this.picboxPageImage = new System.Windows.Forms.PictureBox();
            this.labelDescriptionOfPage = new System.Windows.Forms.Label();
            this.labelNameOfPage = new System.Windows.Forms.Label();
            this.panelCommand = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.panelDesignInfo = new System.Windows.Forms.Panel();
            this.labelDesignPageStatus = new System.Windows.Forms.Label();
            this.buttonRemovePage = new System.Windows.Forms.Button();
            this.buttonAddPage = new System.Windows.Forms.Button();
            this.tableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.panelPageContainer = new System.Windows.Forms.Panel();
            this.panelInfoBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxPageImage)).BeginInit();
            this.panelCommand.SuspendLayout();
            this.panelDesignInfo.SuspendLayout();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelInfoBox
            // 
            this.panelInfoBox.BackColor = System.Drawing.Color.White;
            this.panelInfoBox.Controls.Add(this.picboxPageImage);
            this.panelInfoBox.Controls.Add(this.labelDescriptionOfPage);
            this.panelInfoBox.Controls.Add(this.labelNameOfPage);
            this.panelInfoBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfoBox.Location = new System.Drawing.Point(0, 0);
            this.panelInfoBox.Margin = new System.Windows.Forms.Padding(0);
            this.panelInfoBox.Name = "panelInfoBox";
            this.panelInfoBox.Size = new System.Drawing.Size(500, 69);
            this.panelInfoBox.TabIndex = 1;
            this.panelInfoBox.Paint += new System.Windows.Forms.PaintEventHandler(this.panelInfoBox_Paint);
            this.panelInfoBox.Resize += new System.EventHandler(this.panelInfoBox_Resize);
            // 
            // picboxPageImage
            // 
            this.picboxPageImage.BackColor = System.Drawing.Color.Transparent;
            this.picboxPageImage.Location = new System.Drawing.Point(437, 5);
            this.picboxPageImage.Name = "picboxPageImage";
            this.picboxPageImage.Size = new System.Drawing.Size(60, 60);
            this.picboxPageImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picboxPageImage.TabIndex = 2;
            this.picboxPageImage.TabStop = false;
            // 
            // labelDescriptionOfPage
            // 
            this.labelDescriptionOfPage.BackColor = System.Drawing.Color.Transparent;
            this.labelDescriptionOfPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDescriptionOfPage.Location = new System.Drawing.Point(12, 33);
            this.labelDescriptionOfPage.Name = "labelDescriptionOfPage";
            this.labelDescriptionOfPage.Size = new System.Drawing.Size(393, 16);
            this.labelDescriptionOfPage.TabIndex = 1;
            this.labelDescriptionOfPage.Text = "Description of Current Page";
            // 
            // labelNameOfPage
            // 
            this.labelNameOfPage.BackColor = System.Drawing.Color.Transparent;
            this.labelNameOfPage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNameOfPage.Location = new System.Drawing.Point(11, 20);
            this.labelNameOfPage.Name = "labelNameOfPage";
            this.labelNameOfPage.Size = new System.Drawing.Size(225, 13);
            this.labelNameOfPage.TabIndex = 0;
            this.labelNameOfPage.Text = "Name of Page";
            // 
            // panelCommand
            // 
            this.panelCommand.BackColor = System.Drawing.Color.Transparent;
            this.panelCommand.Controls.Add(this.buttonCancel);
            this.panelCommand.Controls.Add(this.buttonNext);
            this.panelCommand.Controls.Add(this.buttonPrevious);
            this.panelCommand.Controls.Add(this.panelDesignInfo);
            this.panelCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCommand.Location = new System.Drawing.Point(0, 314);
            this.panelCommand.Margin = new System.Windows.Forms.Padding(0);
            this.panelCommand.Name = "panelCommand";
            this.panelCommand.Size = new System.Drawing.Size(500, 43);
            this.panelCommand.TabIndex = 0;
            this.panelCommand.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCommand_Paint);
            this.panelCommand.Resize += new System.EventHandler(this.panelCommand_Resize);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(415, 10);
            this.buttonCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.AutoSize = true;
            this.buttonNext.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonNext.Location = new System.Drawing.Point(330, 10);
            this.buttonNext.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "&Next >";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.AutoSize = true;
            this.buttonPrevious.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonPrevious.Location = new System.Drawing.Point(251, 10);
            this.buttonPrevious.MinimumSize = new System.Drawing.Size(75, 23);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPrevious.TabIndex = 2;
            this.buttonPrevious.Text = "< &Previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // panelDesignInfo
            // 
            this.panelDesignInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelDesignInfo.Controls.Add(this.labelDesignPageStatus);
            this.panelDesignInfo.Controls.Add(this.buttonRemovePage);
            this.panelDesignInfo.Controls.Add(this.buttonAddPage);
            this.panelDesignInfo.Location = new System.Drawing.Point(3, 10);
            this.panelDesignInfo.Margin = new System.Windows.Forms.Padding(0);
            this.panelDesignInfo.Name = "panelDesignInfo";
            this.panelDesignInfo.Size = new System.Drawing.Size(245, 30);
            this.panelDesignInfo.TabIndex = 9;
            // 
            // labelDesignPageStatus
            // 
            this.labelDesignPageStatus.AutoEllipsis = true;
            this.labelDesignPageStatus.AutoSize = true;
            this.labelDesignPageStatus.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDesignPageStatus.Location = new System.Drawing.Point(50, 13);
            this.labelDesignPageStatus.Name = "labelDesignPageStatus";
            this.labelDesignPageStatus.Size = new System.Drawing.Size(95, 11);
            this.labelDesignPageStatus.TabIndex = 11;
            this.labelDesignPageStatus.Text = "Design Page Status...";
            // 
            // buttonRemovePage
            // 
            this.buttonRemovePage.Image = global::TalveRa.Properties.Resources.WIZARD_REMOVEPAGE;
            this.buttonRemovePage.Location = new System.Drawing.Point(23, 5);
            this.buttonRemovePage.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRemovePage.Name = "buttonRemovePage";
            this.buttonRemovePage.Size = new System.Drawing.Size(24, 24);
            this.buttonRemovePage.TabIndex = 10;
            this.buttonRemovePage.UseVisualStyleBackColor = true;
            this.buttonRemovePage.Click += new System.EventHandler(this.buttonRemovePage_Click);
            // 
            // buttonAddPage
            // 
            this.buttonAddPage.Image = global::TalveRa.Properties.Resources.WIZARD_ADDPAGE;
            this.buttonAddPage.Location = new System.Drawing.Point(0, 5);
            this.buttonAddPage.Margin = new System.Windows.Forms.Padding(0);
            this.buttonAddPage.Name = "buttonAddPage";
            this.buttonAddPage.Size = new System.Drawing.Size(24, 24);
            this.buttonAddPage.TabIndex = 9;
            this.buttonAddPage.UseVisualStyleBackColor = true;
            this.buttonAddPage.Click += new System.EventHandler(this.buttonAddPage_Click);
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 1;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.Controls.Add(this.panelCommand, 0, 1);
            this.tableLayout.Controls.Add(this.panelPageContainer, 0, 0);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 69);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 2;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout.Size = new System.Drawing.Size(500, 357);
            this.tableLayout.TabIndex = 0;
            // 
            // panelPageContainer
            // 
            this.panelPageContainer.BackColor = System.Drawing.Color.Transparent;
            this.panelPageContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPageContainer.Location = new System.Drawing.Point(0, 0);
            this.panelPageContainer.Margin = new System.Windows.Forms.Padding(0);
            this.panelPageContainer.Name = "panelPageContainer";
            this.panelPageContainer.Size = new System.Drawing.Size(500, 314);
            this.panelPageContainer.TabIndex = 2;
            this.panelPageContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPageContainerPaint);
            // 
            // Wizard
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tableLayout);
            this.Controls.Add(this.panelInfoBox);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Wizard";
            this.Size = new System.Drawing.Size(500, 426);
            this.Load += new System.EventHandler(this.WizardLoad);
            this.panelInfoBox.ResumeLayout(false);
            this.panelInfoBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picboxPageImage)).EndInit();
            this.panelCommand.ResumeLayout(false);
            this.panelCommand.PerformLayout();
            this.panelDesignInfo.ResumeLayout(false);
            this.panelDesignInfo.PerformLayout();
            this.tableLayout.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        public System.Windows.Forms.Panel panelInfoBox;
        private System.Windows.Forms.Label labelDescriptionOfPage;
        private System.Windows.Forms.Label labelNameOfPage;
        private System.Windows.Forms.Panel panelCommand;
        private System.Windows.Forms.Button buttonCancel;
        protected internal System.Windows.Forms.Button buttonNext;
        protected internal System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.TableLayoutPanel tableLayout;
        public System.Windows.Forms.Panel panelPageContainer;
        private System.Windows.Forms.Panel panelDesignInfo;
        protected internal System.Windows.Forms.Button buttonAddPage;
        protected internal System.Windows.Forms.Button buttonRemovePage;
        protected internal System.Windows.Forms.Label labelDesignPageStatus;
        private System.Windows.Forms.PictureBox picboxPageImage;
    }
}
