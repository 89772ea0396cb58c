using System;
using System.Windows.Forms;

namespace Cobalt
{
    /// <summary>
    /// Asks for a product key, or starts or continues the trial. Program.ShowActivation acts on
    /// ActivationResult once the window closes.
    /// </summary>
    public partial class CobaltActivationForm : Form
    {
        public enum ActivationResultEnum
        {
            None,
            Activated,
            Canceled,
            Trial,
            Failed
        }

        private ActivationResultEnum mActivationResult = ActivationResultEnum.None;
        /// <summary>
        /// None until a button is pressed, so closing the window any other way stays None.
        /// </summary>
        public ActivationResultEnum ActivationResult
        {
            get { return mActivationResult; }
        }

        public CobaltActivationForm()
        {
            InitializeComponent();

            if (!Program.TrialActivation.IsTrialActivated)
            {
                labelTrial.Text = "The " + Program.TrialActivation.TrialLength + " day trial has not been started.";
            }
            else if (Program.TrialActivation.IsExpired)
            {
                labelTrial.Text = "The trial has expired.";
            }
            else
            {
                labelTrial.Text = "The trial has " + Program.TrialActivation.TrialRemaining + " days left.";
            }
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            mActivationResult = Program.Activation.Activate(keyCodeControl.KeyCode) ? ActivationResultEnum.Activated : ActivationResultEnum.Failed;
            this.Close();
        }

        private void buttonTrial_Click(object sender, EventArgs e)
        {
            // A trial already started is continued; Program.ShowActivation tells whether it expired.
            if (Program.TrialActivation.IsTrialActivated || Program.TrialActivation.Activate())
            {
                mActivationResult = ActivationResultEnum.Trial;
            }
            else
            {
                mActivationResult = ActivationResultEnum.Failed;
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            mActivationResult = ActivationResultEnum.Canceled;
            this.Close();
        }
    }
}
