/*
 * Enumerates key-code file formats with fixed values zero through three.
 */
using System.Windows.Forms;


namespace X3ActivationLibrary.KeyCode.Types
{
    public enum FileFormat
    {
        CSV = 0,
        Binary = 1,
        All = 2,
        NewLineSeperated = 3,
    }
}
