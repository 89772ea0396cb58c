/*
 * Backing state for the editor form: the backup being edited and whether it is new.
 */
using System.Windows.Forms;

namespace Cobalt
{
    public partial class CobaltEditBackup : Form
    {
        /// <summary>
        /// Item adds and removals change this backup at once, even if the user then cancels.
        /// </summary>
        private CobaltLibrary.Backup mBackup;
        /// <summary>
        /// Only picks the title wording, "New Backup" or "Edit Backup".
        /// </summary>
        private bool mNewBackup;

    }
}
