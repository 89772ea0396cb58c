using System;
using System.Windows.Forms;

namespace Cobalt
{
    /// <summary>
    /// Shown while the program starts; closes itself after two seconds or on a click.
    /// </summary>
    public partial class CobaltSplashForm : Form
    {
        public CobaltSplashForm()
        {
            InitializeComponent();

            labelApplicationName.Text = Properties.Resources.ApplicationName;
            labelVersion.Text = "Version " + CobaltLibrary.Engine.Version;
        }

        private void CobaltSplashForm_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            timerClose.Enabled = false;
            this.Close();
        }
    }
}
