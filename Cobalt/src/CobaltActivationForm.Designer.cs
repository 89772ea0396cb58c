namespace Cobalt
{
    partial class CobaltActivationForm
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
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.labelHelpText = new System.Windows.Forms.Label();
            this.keyCodeControl = new X3ActivationLibrary.KeyCode.KeyCodeControl();
            this.labelTrial = new System.Windows.Forms.Label();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.buttonTrial = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLogo
            // 
            this.pictureLogo.Image = global::Cobalt.Properties.Resources.DIALOGLOGO;
            this.pictureLogo.Location = new System.Drawing.Point(12, 12);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(48, 48);
            this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureLogo.TabIndex = 0;
            this.pictureLogo.TabStop = false;
            // 
            // labelHelpText
            // 
            this.labelHelpText.Location = new System.Drawing.Point(72, 12);
            this.labelHelpText.Name = "labelHelpText";
            this.labelHelpText.Size = new System.Drawing.Size(400, 32);
            this.labelHelpText.TabIndex = 1;
            this.labelHelpText.Text = "Enter your product key and press Activate, or start or continue the trial.";
            // 
            // keyCodeControl
            // 
            this.keyCodeControl.Location = new System.Drawing.Point(72, 50);
            this.keyCodeControl.Name = "keyCodeControl";
            this.keyCodeControl.Size = new System.Drawing.Size(400, 26);
            this.keyCodeControl.TabIndex = 2;
            // 
            // labelTrial
            // 
            this.labelTrial.Location = new System.Drawing.Point(72, 86);
            this.labelTrial.Name = "labelTrial";
            this.labelTrial.Size = new System.Drawing.Size(400, 16);
            this.labelTrial.TabIndex = 3;
            // 
            // buttonActivate
            // 
            this.buttonActivate.Location = new System.Drawing.Point(235, 114);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(75, 23);
            this.buttonActivate.TabIndex = 4;
            this.buttonActivate.Text = "&Activate";
            this.buttonActivate.UseVisualStyleBackColor = true;
            this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
            // 
            // buttonTrial
            // 
            this.buttonTrial.Location = new System.Drawing.Point(316, 114);
            this.buttonTrial.Name = "buttonTrial";
            this.buttonTrial.Size = new System.Drawing.Size(75, 23);
            this.buttonTrial.TabIndex = 5;
            this.buttonTrial.Text = "&Trial";
            this.buttonTrial.UseVisualStyleBackColor = true;
            this.buttonTrial.Click += new System.EventHandler(this.buttonTrial_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(397, 114);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // CobaltActivationForm
            // 
            this.AcceptButton = this.buttonActivate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(484, 149);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonTrial);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.labelTrial);
            this.Controls.Add(this.keyCodeControl);
            this.Controls.Add(this.labelHelpText);
            this.Controls.Add(this.pictureLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CobaltActivationForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cobalt Backup: Activation";
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureLogo;
        private System.Windows.Forms.Label labelHelpText;
        private X3ActivationLibrary.KeyCode.KeyCodeControl keyCodeControl;
        private System.Windows.Forms.Label labelTrial;
        private System.Windows.Forms.Button buttonActivate;
        private System.Windows.Forms.Button buttonTrial;
        private System.Windows.Forms.Button buttonCancel;
    }
}
