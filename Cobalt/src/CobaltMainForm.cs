using System.Windows.Forms;

namespace Cobalt
{
    public partial class CobaltMainForm : Form
    {
        /// <summary>
        /// The engine Program runs; initialized when the window loads.
        /// </summary>
        private CobaltLibrary.Engine mEngine = Program.CobaltEngine;
        /// <summary>
        /// Set between the backup started and ended events, which reach the window in order.
        /// </summary>
        private CobaltLibrary.Backup mRunningBackup;

    }
}
