/*
 * Three status states with implicit values zero, one and two.
 */
using System.Windows.Forms;


namespace X3ActivationLibrary.KeyCode.Types
{
    public enum StatusImageState
    {
        Waiting,
        Valid,
        NotValid,
    }
}
