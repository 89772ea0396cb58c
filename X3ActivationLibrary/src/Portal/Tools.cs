using System.Windows.Forms;


namespace X3ActivationLibrary.Portal
{
}
